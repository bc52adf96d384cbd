/*
 * Loading overlay whose back action only logs, so pressing back never closes it.
 */
using UnityEngine;
using CalviNor;

public class LoadingPopup : SimplePopup
{
    public override void BackAction()
    {
        // Loading popup cant be back normally except having cancel function
        Debug.Log("Loading popup cant be back execpt having cancel function");
    }
}
