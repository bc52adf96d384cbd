/*
 * Base for lockable UI parts. Setting IsLock calls the subclass's Lock or UnLock before storing
 * the flag, even when the value has not changed.
 */
using UnityEngine;

public abstract class Locker : MonoBehaviour {
    public abstract void Lock();

    public abstract void UnLock();

    
    [SerializeField]
    protected bool isLock = true;


    public bool IsLock {
        get {
            return isLock;
        }
        set {
            if(value)
                Lock();
            else
                UnLock();

            isLock = value;
        }
    }
}
