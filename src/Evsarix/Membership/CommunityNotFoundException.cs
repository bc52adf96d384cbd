/*
 * Raised when the requested community does not exist. It is built from a message or bound to a
 * native exception id.
 */
using System;
using Evsarix.Bridge;


namespace Evsarix.Membership
{
	/// <summary>
	///  Exception indicating that the community has not existed.
	/// </summary>
	[BridgeObjectInfo(NativeClass="evsarix.android.membership.CommunityNotFoundException")]
	public class CommunityNotFoundException : EvsarixException
	{
		public CommunityNotFoundException(String msg) : base(msg) {}
		protected CommunityNotFoundException(ObjectId objectId) : base(objectId) {}
	}
}
