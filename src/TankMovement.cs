/*
 * Character movement that also offers the TankUI on the same GameObject, looked up and cached the
 * first time it is read.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TankMovement : CharacterMovement
{
    protected TankUI mTankUI;

    public TankUI TankUI
    {
        get
        {
            if (mTankUI == null)
            {
                mTankUI = GetComponent<TankUI>();
            }
            return mTankUI;
        }
    }
}
