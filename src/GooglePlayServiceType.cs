namespace Cache
{
    /// <summary>
    /// Game service requests that are not a GPGSAction. Authentication only signs in: its value is
    /// outside GPGSAction, so GPGSController.LoginInWithAction runs no action after it.
    /// </summary>
    public enum GooglePlayServiceType
    {
        Authentication = -1
    }
}
