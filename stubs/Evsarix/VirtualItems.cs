// Stand-in for the Evsarix virtual items service (namespace Evsarix.Virtualitem): gifts the service sends the player.
// The pending gifts are gifts.json in the data folder, e.g.
//   [{"id": "g1", "source": "support", "text": "Sorry for the trouble", "items": {"Gems": 100}}]
// (none when absent). Each is delivered as a bundle message to the registered receive callback; acknowledging it
// removes it from the file and answers through the acknowledgment callbacks.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Evsarix.Messaging;
using Evsarix.Unity;

namespace Evsarix.Virtualitem
{
    public class VirtualItem
    {
        readonly string name;

        internal VirtualItem(string name)
        {
            this.name = name;
        }

        public string getName()
        {
            return name;
        }
    }

    public class VirtualItemAndQuantity
    {
        readonly VirtualItem virtualItem;
        readonly int quantity;

        internal VirtualItemAndQuantity(VirtualItem virtualItem, int quantity)
        {
            this.virtualItem = virtualItem;
            this.quantity = quantity;
        }

        public VirtualItem getVirtualItem()
        {
            return virtualItem;
        }

        public int getQuantity()
        {
            return quantity;
        }
    }

    public class VirtualItemBundle
    {
        readonly List<VirtualItemAndQuantity> items;

        internal VirtualItemBundle(List<VirtualItemAndQuantity> items)
        {
            this.items = items;
        }

        public List<VirtualItemAndQuantity> getVirtualItemAndQuantities()
        {
            return items;
        }

        public override string ToString()
        {
            return string.Join(", ", items.Select(i => i.getQuantity() + " x " + i.getVirtualItem().getName()));
        }
    }

    public class VirtualItemBundleMessage
    {
        readonly string id;
        readonly VirtualItemBundle bundle;
        readonly ISourceAddress source;
        readonly string text;

        internal VirtualItemBundleMessage(string id, VirtualItemBundle bundle, ISourceAddress source, string text)
        {
            this.id = id;
            this.bundle = bundle;
            this.source = source;
            this.text = text;
        }

        public VirtualItemBundle getVirtualItemBundle()
        {
            return bundle;
        }

        public ISourceAddress getSource()
        {
            return source;
        }

        public string getText()
        {
            return text;
        }

        public SendVirtualItemBundleAcknowledgmentCommand sendAcknowledgment()
        {
            return new SendVirtualItemBundleAcknowledgmentCommand(this);
        }

        static string InboxPath => Path.Combine(Application.persistentDataPath, "gifts.json");

        static JArray Inbox()
        {
            if (!File.Exists(InboxPath))
            {
                return new JArray();
            }
            try
            {
                return JArray.Parse(File.ReadAllText(InboxPath));
            }
            catch (JsonException e)
            {
                UnityEngine.Debug.LogError("[Evsarix] gifts.json is not a JSON array: " + e.Message);
                return new JArray();
            }
        }

        /// <summary>Hands each pending gift to a newly registered receive callback.</summary>
        internal static void DeliverPending(IReceiveVirtualItemBundleMessageCallback callback)
        {
            foreach (JObject gift in Inbox().OfType<JObject>())
            {
                var items = ((gift["items"] as JObject) ?? new JObject()).Properties()
                    .Select(p => new VirtualItemAndQuantity(new VirtualItem(p.Name), (int)p.Value)).ToList();
                callback.onReceiveVirtualItemBundleMessage(new VirtualItemBundleMessage((string)gift["id"], new VirtualItemBundle(items),
                    new SystemSource((string)gift["source"] ?? string.Empty), (string)gift["text"] ?? string.Empty));
            }
        }

        /// <summary>The service marks the gift delivered: it leaves the inbox.</summary>
        internal void Acknowledge()
        {
            JArray inbox = Inbox();
            foreach (JToken gift in inbox.Where(g => (string)g["id"] == id).ToArray())
            {
                gift.Remove();
            }
            if (File.Exists(InboxPath))
            {
                File.WriteAllText(InboxPath, inbox.ToString());
            }
        }
    }

    public class SendVirtualItemBundleAcknowledgmentCommand
    {
        readonly VirtualItemBundleMessage message;

        internal SendVirtualItemBundleAcknowledgmentCommand(VirtualItemBundleMessage message)
        {
            this.message = message;
        }

        public void execute()
        {
            Dispatcher.Post(() =>
            {
                message.Acknowledge();
                var acknowledgment = new VirtualItemBundleAcknowledgment(message);
                foreach (ISendVirtualItemBundleAcknowledgmentCallback c in Callbacks.Registered<ISendVirtualItemBundleAcknowledgmentCallback>())
                {
                    c.onSendVirtualItemBundleAcknowledgment(acknowledgment, acknowledgment, null, null);
                }
            });
        }
    }

    public class VirtualItemBundleAcknowledgment
    {
        readonly VirtualItemBundleMessage message;

        internal VirtualItemBundleAcknowledgment(VirtualItemBundleMessage message)
        {
            this.message = message;
        }

        public VirtualItemBundleMessage getMessage()
        {
            return message;
        }
    }

    public interface IReceiveVirtualItemBundleMessageCallback
    {
        void onReceiveVirtualItemBundleMessage(VirtualItemBundleMessage message);
    }

    public class IReceiveVirtualItemBundleMessageCallbackDelegates : ICallback, IReceiveVirtualItemBundleMessageCallback
    {
        public delegate void onReceiveVirtualItemBundleMessageDelegate(VirtualItemBundleMessage message);

        readonly onReceiveVirtualItemBundleMessageDelegate m_onReceiveVirtualItemBundleMessageDelegate;

        public IReceiveVirtualItemBundleMessageCallbackDelegates(onReceiveVirtualItemBundleMessageDelegate _onReceiveVirtualItemBundleMessageDelegate)
        {
            m_onReceiveVirtualItemBundleMessageDelegate = _onReceiveVirtualItemBundleMessageDelegate;
        }

        public void onReceiveVirtualItemBundleMessage(VirtualItemBundleMessage message)
        {
            if (m_onReceiveVirtualItemBundleMessageDelegate != null)
                m_onReceiveVirtualItemBundleMessageDelegate(message);
        }
    }

    public interface ISendVirtualItemBundleAcknowledgmentCallback
    {
        void onSendVirtualItemBundleAcknowledgment(VirtualItemBundleAcknowledgment acknowledgment, VirtualItemBundleAcknowledgment outboxAcknowledgment, CallbackContext callbackContext, EvsarixException exception);
    }

    public class ISendVirtualItemBundleAcknowledgmentCallbackDelegates : ICallback, ISendVirtualItemBundleAcknowledgmentCallback
    {
        public delegate void onSendVirtualItemBundleAcknowledgmentDelegate(VirtualItemBundleAcknowledgment acknowledgment, VirtualItemBundleAcknowledgment outboxAcknowledgment, CallbackContext callbackContext, EvsarixException exception);

        readonly onSendVirtualItemBundleAcknowledgmentDelegate m_onSendVirtualItemBundleAcknowledgmentDelegate;

        public ISendVirtualItemBundleAcknowledgmentCallbackDelegates(onSendVirtualItemBundleAcknowledgmentDelegate _onSendVirtualItemBundleAcknowledgmentDelegate)
        {
            m_onSendVirtualItemBundleAcknowledgmentDelegate = _onSendVirtualItemBundleAcknowledgmentDelegate;
        }

        public void onSendVirtualItemBundleAcknowledgment(VirtualItemBundleAcknowledgment acknowledgment, VirtualItemBundleAcknowledgment outboxAcknowledgment, CallbackContext callbackContext, EvsarixException exception)
        {
            if (m_onSendVirtualItemBundleAcknowledgmentDelegate != null)
                m_onSendVirtualItemBundleAcknowledgmentDelegate(acknowledgment, outboxAcknowledgment, callbackContext, exception);
        }
    }
}
