/*
 * EvsarixException subtype linked by its attribute to a native class; the public constructor takes
 * a message, the protected one an existing ObjectId.
 */
using Evsarix.Bridge;
using Evsarix.Unity;





namespace Evsarix.Membership
{
    /// <summary>
    /// CurrentMemberNotFoundException
    /// </summary>
    [BridgeObjectInfo(NativeClass = "evsarix.android.membership.CurrentMemberNotFoundException")]
    public class CurrentMemberNotFoundException : EvsarixException
    {
        public CurrentMemberNotFoundException(string msg): base(msg) {}
        protected CurrentMemberNotFoundException(ObjectId objectId) : base(objectId) {}
    }
}
