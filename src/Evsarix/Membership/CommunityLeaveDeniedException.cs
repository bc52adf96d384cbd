/*
 * Raised when the current user is not a member and so cannot leave. It is built from a message or
 * from a native exception's object id.
 */
using System;
using Evsarix.Bridge;


namespace Evsarix.Membership
{
	/// <summary>
	///  Exception indicating that the user is not a community member thus cannot leave this community .
	/// </summary>
	[BridgeObjectInfo(NativeClass="evsarix.android.membership.CommunityLeaveDeniedException")]
	public class CommunityLeaveDeniedException : EvsarixException
	{
		public CommunityLeaveDeniedException(String msg) : base(msg) {}
		protected CommunityLeaveDeniedException(ObjectId objectId) : base(objectId) {}
	}
}
