/*
 * Instance returns the cached T, searching loaded scene objects for one only while the cache is
 * null.
 */
using UnityEngine;

public abstract class SceneInstance<T> : MonoBehaviour where T: MonoBehaviour {

    protected static T instance;

    public static T Instance {
        get {
            if (instance == null) {
                instance = (T)FindObjectOfType(typeof(T));
            }
            return instance;
        }
    }
}
