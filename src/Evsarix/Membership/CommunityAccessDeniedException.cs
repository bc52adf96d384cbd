/*
 * Raised when the current user may not access a community. It is built either from a message or
 * bound to a native exception object by id.
 */
using System;
using Evsarix.Bridge;


namespace Evsarix.Membership
{
	/// <summary>
	///  Exception indicating that the user has no permission to access a specific community.
	/// </summary>
	[BridgeObjectInfo(NativeClass="evsarix.android.membership.CommunityAccessDeniedException")]
	public class CommunityAccessDeniedException : EvsarixException
	{
		public CommunityAccessDeniedException(String msg) : base(msg) {}
		protected CommunityAccessDeniedException(ObjectId objectId) : base(objectId) {}
	}
}
