// Stand-in for the Evsarix messaging SDK's callback interfaces on the community activity and friend request messages.
// Those message classes live in src/Evsarix/Messaging, so these are compiled with the game (Game.csproj includes
// stubs/Evsarix/GameSide), not into the Stubs library, which does not see src.
using System.Collections.Generic;

namespace Evsarix.Messaging
{
    public interface IFindCommunityActivityMessagesCallback
    {
        void onFindCommunityActivityMessages(List<CommunityActivityMessage> messages, CallbackContext callbackContext, EvsarixException exception);
    }

    public interface IFindFriendRequestMessagesCallback
    {
        void onFindFriendRequestMessage(List<FriendRequestMessage> messages, CallbackContext callbackContext, EvsarixException exception);
    }

    public interface IReceiveCommunityActivityMessageCallback
    {
        void onReceiveCommunityActivityMessage(CommunityActivityMessage message);
    }

    public interface IReceiveCommunityActivityAcknowledgmentCallback
    {
        void onReceiveCommunityActivityAcknowledgment(CommunityActivityAcknowledgment acknowledgment);
    }

    public interface IReceiveFriendRequestMessageCallback
    {
        void onReceiveFriendRequestMessage(FriendRequestMessage message);
    }

    public interface IReceiveFriendRequestAcknowledgmentCallback
    {
        void onReceiveFriendRequestAcknowledgment(FriendRequestAcknowledgment acknowledgment);
    }

    public interface ISendCommunityActivityMessageCallback
    {
        void onSendCommunityActivityMessage(CommunityActivityMessage message, CommunityActivityMessage outboxMessage, CallbackContext callbackContext, EvsarixException exception);
    }

    public interface ISendCommunityActivityAcknowledgmentCallback
    {
        void onSendCommunityActivityAcknowledgment(CommunityActivityAcknowledgment acknowledgment, CommunityActivityAcknowledgment outboxAcknowledgment, CallbackContext callbackContext, EvsarixException exception);
    }

    public interface ISendFriendRequestMessageCallback
    {
        void onSendFriendRequestMessage(FriendRequestMessage message, FriendRequestMessage outboxMessage, CallbackContext callbackContext, EvsarixException exception);
    }

    public interface ISendFriendRequestAcknowledgmentCallback
    {
        void onSendFriendRequestAcknowledgment(FriendRequestAcknowledgment acknowledgment, FriendRequestAcknowledgment outboxAcknowledgment, CallbackContext callbackContext, EvsarixException exception);
    }
}
