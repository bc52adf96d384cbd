/*
 * EvsarixException subtype linked by its attribute to a native class; callers build it from a
 * message, derived types from an ObjectId.
 */
using Evsarix.Bridge;
using Evsarix.Unity;





namespace Evsarix.Membership
{
    /// <summary>
    /// EmptyProfileException
    /// </summary>
    [BridgeObjectInfo(NativeClass = "evsarix.android.membership.EmptyProfileException")]
    public class EmptyProfileException : EvsarixException
    {
        public EmptyProfileException(string msg): base(msg) {}
        protected EmptyProfileException(ObjectId objectId) : base(objectId) {}
    }
}
