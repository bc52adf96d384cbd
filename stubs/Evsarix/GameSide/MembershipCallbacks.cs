// Stand-in for the Evsarix membership SDK's callback interfaces (one method each, as the src delegates forward). They
// name SDK classes that live in src/Evsarix/Membership (Member, Community, the commands), so they are compiled with the
// game (Game.csproj includes stubs/Evsarix/GameSide), not into the Stubs library, which does not see src.
using System.Collections.Generic;

namespace Evsarix.Membership
{
    public interface IAddCommunityMembersCallback
    {
        void onAddCommunityMembers(CallbackContext callbackContext, EvsarixException exception);
    }

    public interface IChangeCommunityManagerCallback
    {
        void onChangeCommunityManager(Community community, CallbackContext callbackContext, EvsarixException exception);
    }

    public interface IChangeCurrentMemberCallback
    {
        void onChangeCurrentMember(Member member, CallbackContext callbackContext, EvsarixException exception);
    }

    public interface ICreateCommunityCallback
    {
        void onCreateCommunity(Community community, CallbackContext callbackContext, EvsarixException exception);
    }

    public interface ICreateMemberCallback
    {
        void onCreateMember(Member member, CallbackContext callbackContext, EvsarixException exception);
    }

    public interface IFindCommunitiesCallback
    {
        void onFindCommunities(List<Community> communities, FindCommunitiesCommand more, CallbackContext callbackContext, EvsarixException exception);
    }

    public interface IFindCommunityMembersCallback
    {
        void onFindCommunityMembers(List<Member> members, FindCommunityMembersCommand more, CallbackContext callbackContext, EvsarixException exception);
    }

    public interface IFindFriendsCallback
    {
        void onFindFriends(List<Member> friendMembers, FindFriendsCommand more, CallbackContext callbackContext, EvsarixException exception);
    }

    public interface IFindInstalledAppsCallback
    {
        void onFindInstalledApps(List<IApp> apps, FindInstalledAppsCommand more, CallbackContext callbackContext, EvsarixException exception);
    }

    public interface IFindMemberCommunitiesCallback
    {
        void onFindMemberCommunities(List<Community> communities, FindMemberCommunitiesCommand more, CallbackContext callbackContext, EvsarixException exception);
    }

    public interface IFindMembersCallback
    {
        void onFindMembers(List<Member> members, FindMembersCommand more, CallbackContext callbackContext, EvsarixException exception);
    }

    public interface IFindOrCreateMemberCallback
    {
        void onFindOrCreateMember(Member member, bool isCreated, CallbackContext callbackContext, EvsarixException exception);
    }

    public interface ILeaveCommunityCallback
    {
        void onLeaveCommunity(CallbackContext callbackContext, EvsarixException exception);
    }

    public interface ILinkIdentityCallback
    {
        void onLinkIdentity(CallbackContext callbackContext, EvsarixException exception);
    }

    public interface IRemoveCommunityCallback
    {
        void onRemoveCommunity(CallbackContext callbackContext, EvsarixException exception);
    }

    public interface IRemoveCommunityMembersCallback
    {
        void onRemoveCommunityMembers(CallbackContext callbackContext, EvsarixException exception);
    }

    public interface IRemoveFriendsCallback
    {
        void onRemoveFriends(CallbackContext callbackContext, EvsarixException exception);
    }

    public interface IUnlinkIdentityCallback
    {
        void onUnlinkIdentity(CallbackContext callbackContext, EvsarixException exception);
    }

    public interface IUpdateCommunityProfileCallback
    {
        void onUpdateCommunityProfile(Community community, CallbackContext callbackContext, EvsarixException exception);
    }

    public interface IUpdateMemberProfileCallback
    {
        void onUpdateMemberProfile(CallbackContext callbackContext, EvsarixException exception);
    }
}
