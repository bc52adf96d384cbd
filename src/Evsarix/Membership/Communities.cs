/*
 * Static entry point for building community commands. Each method serializes its arguments to
 * JSON, calls the static CommunitiesBridge over JNI without any object id, and wraps the native
 * command that comes back. Nothing happens until the caller configures and executes that command.
 */
using System;
using System.Collections.Generic;
using Evsarix.Bridge;


namespace Evsarix.Membership
{
	/// <summary>
	///  Gateway to find or create community
	/// </summary>
	[BridgeObjectInfo(NativeClass="evsarix.android.membership.Communities")]
	public class Communities : BridgeObject
	{
		protected Communities(ObjectId objectId) : base(objectId) {}


		static String _bridgeClassName = "evsarix.bridge.membership.CommunitiesBridge";				
		/// <summary>
		///  Create a new community.
		/// </summary>
		/// <param name="profile">
		///  community profile
		/// </param>
		/// <param name="members">
		///  initial members who first join the community. The first member of this list will become community manager.
		/// </param>
		public static CreateCommunityCommand create(CommunityProfile profile, List<Member> members)
		{
			// The members go over as an ordered JSON array. Order matters because the first entry
			// becomes the manager.
			String profileJson = Evsarix.Bridge.JsonHelper.Serialize(profile);
			String membersJson = Evsarix.Bridge.JsonHelper.Serialize(members);
			var returnedJson = Evsarix.Bridge.JniHelper.CallStatic<String>(_bridgeClassName,
				"create___CreateCommunityCommand_CommunityProfile_Member",
				profileJson, membersJson
				);
			CreateCommunityCommand returnedValue = Evsarix.Bridge.JsonHelper.Deserialize<CreateCommunityCommand>(returnedJson);
			return (returnedValue);
		}



		/// <summary>
		///  Create command to find all communities specified in communityIds
		/// </summary>
		/// <param name="communityIds">
		///  a list of community ID to find
		/// </param>
		public static FindCommunitiesCommand find(List<String> communityIds)
		{
			// All the ids travel in one JSON array and produce a single find command, not one
			// command per id.
			String communityIdsJson = Evsarix.Bridge.JsonHelper.Serialize(communityIds);
			var returnedJson = Evsarix.Bridge.JniHelper.CallStatic<String>(_bridgeClassName,
				"find___FindCommunitiesCommand_String",
				communityIdsJson
				);
			FindCommunitiesCommand returnedValue = Evsarix.Bridge.JsonHelper.Deserialize<FindCommunitiesCommand>(returnedJson);
			return (returnedValue);
		}



	}
}
