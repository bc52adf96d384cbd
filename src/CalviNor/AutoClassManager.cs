using System;
using System.Collections.Generic;
using UnityEngine;

namespace CalviNor
{
    /// <summary>
    /// In some scenario, the mock class will change the std class without any code changes from client
    /// Then this class provides the possiblity that creating a object without changing client's code.
    /// </summary>
    public class AutoClassManager : MonoBehaviour
    {

        // Make sure after scene load, this object won't be destroy.
        protected void Awake()
        {
            DontDestroyOnLoad(this);
        }

        /// <summary>
        /// Static map from a base type to the type that should be created in its place; it is
        /// shared across scenes and never cleared here.
        /// </summary>
        private static Dictionary<Type, Type> autoClassMap = new Dictionary<Type, Type>();

        /// <summary>
        /// Get the auto class type based on the base class type.
        /// This must be called somewhere in the engine code,
        /// otherwise when mock occur the client's can't create the correct object.
        /// </summary>
        /// <param name="baseClassType">Base class type.</param>
        /// <returns>The auto class type to generate auto class object </returns>
        public static Type GetAutoClass(Type baseClassType)
        {
            Type autoClassType;

            // Unregistered types map to themselves, so callers can always create whatever this
            // returns.
            if (autoClassMap.TryGetValue(baseClassType, out autoClassType))
            {
                return autoClassType;
            }
            return baseClassType;
        }

        public static void RegisterAutoClass(Type baseClassType, Type autoClassType)
        {            
            // Registering the same base type again replaces the earlier substitute.
            autoClassMap[baseClassType] = autoClassType;
        }

    }

}
