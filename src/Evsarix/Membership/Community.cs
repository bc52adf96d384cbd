/*
 * Wraps a native community object and acts as the factory for every command that changes it:
 * changing the manager, adding, removing or finding members, removing the community, leaving it,
 * and updating its profile. Each factory method serializes its argument to JSON, sends it with
 * this community's object id to the static CommunityBridge over JNI, and wraps the native command
 * that comes back. The community is not changed until that command is executed. The read methods
 * fetch values from the native object on every call, since this wrapper keeps nothing but the id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evsarix.Bridge;


namespace Evsarix.Membership
{
	/// <summary>
	///  Representation of a community in Evsarix. Communities are private group of users with their own profile and membership. You can create communities and manage their profiles as well as community members.
	/// </summary>
	[BridgeObjectInfo(NativeClass="evsarix.android.membership.Community")]
	public class Community : BridgeObject
	{
		protected Community(ObjectId objectId) : base(objectId) {}

		static String _bridgeClassName = "evsarix.bridge.membership.CommunityBridge";
		/// <summary>
		///  Get the unique community identifier.
		/// </summary>
		public System.String getCommunityId()
		{
			// The id comes back as a raw string, with no JSON decoding.
			var returnedJson = Evsarix.Bridge.JniHelper.CallStatic<String>(_bridgeClassName,
				"getCommunityId___String",
				GetObjectId()
				);
			System.String returnedValue = returnedJson;
			return (returnedValue);
		}



		/// <summary>
		///  Get the creation date of this community.
		/// </summary>
		public DateTime getCreationDate()
		{
			// The native date arrives as a 64-bit integer, and SerializationHelper converts it
			// into a DateTime.
			var returnedJson = Evsarix.Bridge.JniHelper.CallStatic<System.Int64>(_bridgeClassName,
				"getCreationDate___Date",
				GetObjectId()
				);
			System.DateTime returnedValue = Evsarix.Bridge.SerializationHelper.Deserialize<System.DateTime>(returnedJson);
			return (returnedValue);
		}



		/// <summary>
		///  Get the community profile.
		/// </summary>
		public CommunityProfile getProfile()
		{
			var returnedJson = Evsarix.Bridge.JniHelper.CallStatic<String>(_bridgeClassName,
				"getProfile___CommunityProfile",
				GetObjectId()
				);
			CommunityProfile returnedValue = Evsarix.Bridge.JsonHelper.Deserialize<CommunityProfile>(returnedJson);
			return (returnedValue);
		}



		/// <summary>
		///  Get the unique manager id.
		/// </summary>
		public String getManagerId()
		{
			// Unlike the other getters here, this reply is a BridgeResult envelope. A native
			// failure is rethrown as its exception instead of returning a value.
			var returnedJson = Evsarix.Bridge.JniHelper.CallStatic<String>(_bridgeClassName,
				"getManagerId___String",
				GetObjectId()
				);
			BridgeResult<System.String> bridgeResult = Evsarix.Bridge.JsonHelper.DeserializeBridgeResult<System.String>(returnedJson);
			if (bridgeResult.Kind == BridgeResult<System.String>.Type.Exception) { throw bridgeResult.Exception; }

			return bridgeResult.Value;
		}



		/// <summary>
		///  Create a Command to change the community manager.
		/// </summary>
		/// <param name="member">
		///  a member to become the new manager
		/// </param>
		public ChangeCommunityManagerCommand changeManager(Member member)
		{
			// This only builds the command; the manager stays the same until the returned command
			// is executed.
			String memberJson = Evsarix.Bridge.JsonHelper.Serialize(member);
			var returnedJson = Evsarix.Bridge.JniHelper.CallStatic<String>(_bridgeClassName,
				"changeManager___ChangeCommunityManagerCommand_Member",
				GetObjectId(), memberJson
				);
			ChangeCommunityManagerCommand returnedValue = Evsarix.Bridge.JsonHelper.Deserialize<ChangeCommunityManagerCommand>(returnedJson);
			return (returnedValue);
		}



		/// <summary>
		///  Create a Command to add one or more community members.
		/// </summary>
		/// <param name="members">
		///  members to be added
		/// </param>
		public AddCommunityMembersCommand addMembers(List<Member> members)
		{
			// Uses the same method key as AddCommunityMembersCommand.addMembers, but on
			// CommunityBridge, where it returns a new command bound to this community.
			String membersJson = Evsarix.Bridge.JsonHelper.Serialize(members);
			var returnedJson = Evsarix.Bridge.JniHelper.CallStatic<String>(_bridgeClassName,
				"addMembers___AddCommunityMembersCommand_Member",
				GetObjectId(), membersJson
				);
			AddCommunityMembersCommand returnedValue = Evsarix.Bridge.JsonHelper.Deserialize<AddCommunityMembersCommand>(returnedJson);
			return (returnedValue);
		}



		/// <summary>
		///  Create a Command to remove community members.
		/// </summary>
		/// <param name="members">
		///  members to be removed
		/// </param>
		public RemoveCommunityMembersCommand removeMembers(List<Member> members)
		{
			// Builds a removal command for this community from the listed members. Nothing is
			// removed until the command is executed.
			String membersJson = Evsarix.Bridge.JsonHelper.Serialize(members);
			var returnedJson = Evsarix.Bridge.JniHelper.CallStatic<String>(_bridgeClassName,
				"removeMembers___RemoveCommunityMembersCommand_Member",
				GetObjectId(), membersJson
				);
			RemoveCommunityMembersCommand returnedValue = Evsarix.Bridge.JsonHelper.Deserialize<RemoveCommunityMembersCommand>(returnedJson);
			return (returnedValue);
		}



		/// <summary>
		///  Create a Command to find all community members.
		/// </summary>
		public FindCommunityMembersCommand findMembers()
		{
			// No arguments are needed, because the search is bound to this community through its
			// object id.
			var returnedJson = Evsarix.Bridge.JniHelper.CallStatic<String>(_bridgeClassName,
				"findMembers___FindCommunityMembersCommand",
				GetObjectId()
				);
			FindCommunityMembersCommand returnedValue = Evsarix.Bridge.JsonHelper.Deserialize<FindCommunityMembersCommand>(returnedJson);
			return (returnedValue);
		}



		/// <summary>
		///  Create a Command to remove this community.
		/// </summary>
		public RemoveCommunityCommand remove()
		{
			var returnedJson = Evsarix.Bridge.JniHelper.CallStatic<String>(_bridgeClassName,
				"remove___RemoveCommunityCommand",
				GetObjectId()
				);
			RemoveCommunityCommand returnedValue = Evsarix.Bridge.JsonHelper.Deserialize<RemoveCommunityCommand>(returnedJson);
			return (returnedValue);
		}



		/// <summary>
		///  Leave the community. The current user will be removed from this community.
		/// </summary>
		public LeaveCommunityCommand leave()
		{
			// No member is passed, because the one leaving is the current user rather than a
			// member chosen by the caller.
			var returnedJson = Evsarix.Bridge.JniHelper.CallStatic<String>(_bridgeClassName,
				"leave___LeaveCommunityCommand",
				GetObjectId()
				);
			LeaveCommunityCommand returnedValue = Evsarix.Bridge.JsonHelper.Deserialize<LeaveCommunityCommand>(returnedJson);
			return (returnedValue);
		}



		/// <summary>
		///  Create a Command to update this community's profile
		/// </summary>
		public UpdateCommunityProfileCommand updateProfile(CommunityProfile profile)
		{
			// The new profile is sent as JSON together with this community's id. The stored
			// profile does not change until the returned command is executed.
			String profileJson = Evsarix.Bridge.JsonHelper.Serialize(profile);
			var returnedJson = Evsarix.Bridge.JniHelper.CallStatic<String>(_bridgeClassName,
				"updateProfile___UpdateCommunityProfileCommand_CommunityProfile",
				GetObjectId(), profileJson
				);
			UpdateCommunityProfileCommand returnedValue = Evsarix.Bridge.JsonHelper.Deserialize<UpdateCommunityProfileCommand>(returnedJson);
			return (returnedValue);
		}



	}
}
