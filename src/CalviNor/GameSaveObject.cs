using System.Collections.Generic;
using UnityEngine;

namespace CalviNor
{
    public abstract class GameSaveObject : MonoBehaviour, GameSaveInterface
    {
        /// <summary>
        /// Registers before loading, so the object is already in the save list by the time Load
        /// runs; subclasses that override Awake must call base to keep both steps.
        /// </summary>
        protected virtual void Awake()
        {
            PushToGameSave();
            Load();
        }
        /// <summary>
        /// Objects that automatically add themself to SaveObject List
        /// Therefore they need to call the following code:
        /// </summary>
        public virtual void PushToGameSave()
        {
            // The Contains check keeps a repeated call from adding the same object twice, so it is
            // never saved twice per pass.
            if (!GameSave.SaveObjectList.Contains(this))
            {
                GameSave.SaveObjectList.Add(this);
            }
        }
        
        /// <summary>
        /// Removes the object from the save list so a later save pass never reaches a destroyed
        /// object.
        /// </summary>
        public virtual void OnDestroy()
        {
            GameSave.SaveObjectList.Remove(this);
        }
        /// <summary>
        /// Saves the object
        /// </summary>
        public abstract void Save();
        /// <summary>
        /// Load the object to the game
        /// </summary>
        public abstract void Load();
        
        
    }

}
