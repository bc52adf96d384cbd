// Stand-in for Evsarix.Bridge.Singleton<T>: one lazily built instance of T, whose constructor may be private.
using System;

namespace Evsarix.Bridge
{
    public abstract class Singleton<T> where T : class
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = (T)Activator.CreateInstance(typeof(T), true);
                }
                return instance;
            }
        }
    }
}
