/*
 * Raised when the current user cannot manage the community. It is built from a message or bound to
 * a native exception by id.
 */
using System;
using Evsarix.Bridge;


namespace Evsarix.Membership
{
	/// <summary>
	///  Exception indicating that the community cannot be managed by current user.
	/// </summary>
	[BridgeObjectInfo(NativeClass="evsarix.android.membership.CommunityManageDeniedException")]
	public class CommunityManageDeniedException : EvsarixException
	{
		public CommunityManageDeniedException(String msg) : base(msg) {}
		protected CommunityManageDeniedException(ObjectId objectId) : base(objectId) {}
	}
}
