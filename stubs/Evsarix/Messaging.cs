// Stand-in for the Evsarix messaging SDK's missing C# parts: addresses, the message and acknowledgment bases, the
// descriptors and channel types, the message kinds MessagingContract names, and the callback interfaces on those.
using System.Collections.Generic;
using Evsarix.Bridge;

namespace Evsarix.Messaging
{
    /// <summary>The kind of a message address; it crosses the bridge as an int.</summary>
    public enum AddressType
    {
        Member,
        Community
    }

    public interface IAddress
    {
    }

    public interface ISourceAddress
    {
    }

    public interface ITargetAddress
    {
    }

    public interface ISendableAddress
    {
    }

    /// <summary>A message's source that is a system of the service (not a member), e.g. "iap" for purchases.</summary>
    public class SystemSource : IAddress, ISourceAddress
    {
        readonly string systemId;

        internal SystemSource(string systemId)
        {
            this.systemId = systemId;
        }

        public string getSystemId()
        {
            return systemId;
        }
    }

    public class SortDescriptor
    {
    }

    public class GroupDescriptor
    {
    }

    public class Message : BridgeObject
    {
        protected Message(ObjectId objectId) : base(objectId)
        {
        }
    }

    public class Acknowledgment : BridgeObject
    {
        protected Acknowledgment(long objectId) : base(objectId)
        {
        }

        protected Acknowledgment(ObjectId objectId) : base(objectId)
        {
        }
    }

    [BridgeObjectInfo(NativeClass = "evsarix.android.messaging.FindChannelsCommand")]
    public class FindChannelsCommand : BridgeObject
    {
        protected FindChannelsCommand(ObjectId objectId) : base(objectId)
        {
        }
    }

    public class Channel : BridgeObject
    {
        protected Channel(ObjectId objectId) : base(objectId)
        {
        }
    }

    public class AlertMessage : Message
    {
        protected AlertMessage(ObjectId objectId) : base(objectId)
        {
        }
    }

    public class AlertAcknowledgment : Acknowledgment
    {
        protected AlertAcknowledgment(ObjectId objectId) : base(objectId)
        {
        }
    }

    public class ChatMessage : Message
    {
        protected ChatMessage(ObjectId objectId) : base(objectId)
        {
        }
    }

    public class ChatAcknowledgment : Acknowledgment
    {
        protected ChatAcknowledgment(ObjectId objectId) : base(objectId)
        {
        }
    }

    public class CustomMessage : Message
    {
        protected CustomMessage(ObjectId objectId) : base(objectId)
        {
        }
    }

    public class CustomAcknowledgment : Acknowledgment
    {
        protected CustomAcknowledgment(ObjectId objectId) : base(objectId)
        {
        }
    }

    public class CustomRequestMessage : Message
    {
        protected CustomRequestMessage(ObjectId objectId) : base(objectId)
        {
        }
    }

    public class CustomRequestAcknowledgment : Acknowledgment
    {
        protected CustomRequestAcknowledgment(ObjectId objectId) : base(objectId)
        {
        }
    }

    public class CustomResponseMessage : Message
    {
        protected CustomResponseMessage(ObjectId objectId) : base(objectId)
        {
        }
    }

    public class CustomResponseAcknowledgment : Acknowledgment
    {
        protected CustomResponseAcknowledgment(ObjectId objectId) : base(objectId)
        {
        }
    }

    public class StatusMessage : Message
    {
        protected StatusMessage(ObjectId objectId) : base(objectId)
        {
        }
    }

    public class StatusAcknowledgment : Acknowledgment
    {
        protected StatusAcknowledgment(ObjectId objectId) : base(objectId)
        {
        }
    }

    public interface IFindAlertMessagesCallback
    {
        void onFindAlertMessages(List<AlertMessage> messages, CallbackContext callbackContext, EvsarixException exception);
    }

    public interface IFindChatMessagesCallback
    {
        void onFindChatMessages(List<ChatMessage> messages, CallbackContext callbackContext, EvsarixException exception);
    }

    public interface IFindCustomMessagesCallback
    {
        void onFindCustomMessages(List<CustomMessage> messages, CallbackContext callbackContext, EvsarixException exception);
    }

    public interface IFindCustomRequestMessagesCallback
    {
        void onFindCustomRequestMessages(List<CustomRequestMessage> messages, CallbackContext callbackContext, EvsarixException exception);
    }

    public interface IFindCustomResponseMessagesCallback
    {
        void onFindCustomResponseMessages(List<CustomResponseMessage> messages, CallbackContext callbackContext, EvsarixException exception);
    }

    public interface IFindStatusMessagesCallback
    {
        void onFindStatusMessages(List<StatusMessage> messages, CallbackContext callbackContext, EvsarixException exception);
    }

    public interface IFindMessagesCallback
    {
        void onFindMessages(List<Message> messages, CallbackContext callbackContext, EvsarixException exception);
    }

    public interface IFindChannelsCallback
    {
        void onFindChannels(List<Channel> channels, CallbackContext callbackContext, EvsarixException exception);
    }

    public interface IReceiveAlertMessageCallback
    {
        void onReceiveAlertMessage(AlertMessage message);
    }

    public interface IReceiveAlertAcknowledgmentCallback
    {
        void onReceiveAlertAcknowledgment(AlertAcknowledgment acknowledgment);
    }

    public interface IReceiveChatMessageCallback
    {
        void onReceiveChatMessage(ChatMessage message);
    }

    public interface IReceiveChatAcknowledgmentCallback
    {
        void onReceiveChatAcknowledgment(ChatAcknowledgment acknowledgment);
    }

    public interface IReceiveCustomMessageCallback
    {
        void onReceiveCustomMessage(CustomMessage message);
    }

    public interface IReceiveCustomAcknowledgmentCallback
    {
        void onReceiveCustomAcknowledgment(CustomAcknowledgment acknowledgment);
    }

    public interface IReceiveCustomRequestMessageCallback
    {
        void onReceiveCustomRequestMessage(CustomRequestMessage message);
    }

    public interface IReceiveCustomRequestAcknowledgmentCallback
    {
        void onReceiveCustomRequestAcknowledgment(CustomRequestAcknowledgment acknowledgment);
    }

    public interface IReceiveCustomResponseMessageCallback
    {
        void onReceiveCustomResponseMessage(CustomResponseMessage message);
    }

    public interface IReceiveCustomResponseAcknowledgmentCallback
    {
        void onReceiveCustomResponseAcknowledgment(CustomResponseAcknowledgment acknowledgment);
    }

    public interface IReceiveStatusMessageCallback
    {
        void onReceiveStatusMessage(StatusMessage message);
    }

    public interface IReceiveStatusAcknowledgmentCallback
    {
        void onReceiveStatusAcknowledgment(StatusAcknowledgment acknowledgment);
    }
}
