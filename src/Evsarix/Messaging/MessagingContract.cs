/*
 * Adapts delegate-based handlers to the messaging callback interfaces, one small class per
 * callback. Each class takes one delegate of its own nested delegate type in its constructor and
 * keeps it in a private field. When the interface method is invoked, the class forwards every
 * argument unchanged to that delegate. A null delegate is accepted and turns the callback into a
 * no-op. The find callbacks pass a result list, a CallbackContext and an EvsarixException, while
 * the receive callbacks pass one incoming message or acknowledgment object.
 */
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using System.Collections.Generic;
using Evsarix.Core;

#pragma warning disable 1591

namespace Evsarix.Messaging
{
    /// <summary>
    /// Lets a caller supply a lambda or method for alert-message search results instead of writing
    /// a class that implements IFindAlertMessagesCallback; every class below repeats this same
    /// shape for a different callback.
    /// </summary>
    public class IFindAlertMessagesCallbackDelegates : Evsarix.Core.ICallback, IFindAlertMessagesCallback
    {
        /// <summary>
        /// Assigned only by the constructor, so the handler chosen at construction stays for the
        /// object's lifetime; a multicast delegate stored here runs each of its targets in
        /// invocation order.
        /// </summary>
        onFindAlertMessagesDelegate m_onFindAlertMessagesDelegate;
        /// <summary>
        /// There is no argument check: null is accepted here and later makes onFindAlertMessages do
        /// nothing.
        /// </summary>
        public IFindAlertMessagesCallbackDelegates (onFindAlertMessagesDelegate _onFindAlertMessagesDelegate)
        {
            m_onFindAlertMessagesDelegate = _onFindAlertMessagesDelegate;
        }
        /// <summary>
        /// Passes messages, callbackContext and exception to the handler exactly as received; the
        /// adapter inspects none of them, so an empty list, a null list or a non-null exception all
        /// reach the handler untouched.
        /// </summary>
        public void onFindAlertMessages (System.Collections.Generic.List<AlertMessage> messages, CallbackContext callbackContext, EvsarixException exception)
        {
            // Without this guard, a null delegate would throw NullReferenceException on
            // invocation; with it, the result is dropped silently.
            if (m_onFindAlertMessagesDelegate != null)
            {
                // Any exception the handler throws is not caught here and propagates to whatever
                // invoked the callback.
                m_onFindAlertMessagesDelegate(messages, callbackContext, exception);
            }
        }

        /// <summary>
        /// Nested so its parameter list mirrors onFindAlertMessages exactly; a three-parameter
        /// lambda such as (list, ctx, ex) =&gt; ... converts to it implicitly when passed to the
        /// constructor.
        /// </summary>
        public delegate void onFindAlertMessagesDelegate (System.Collections.Generic.List<AlertMessage> messages, CallbackContext callbackContext, EvsarixException exception);
    }

    /// <summary>
    /// Same adapter for channel searches: the delegate receives the List&lt;Channel&gt; result
    /// along with its context and exception.
    /// </summary>
    public class IFindChannelsCallbackDelegates : Evsarix.Core.ICallback, IFindChannelsCallback
    {
        onFindChannelsDelegate m_onFindChannelsDelegate;
        public IFindChannelsCallbackDelegates (onFindChannelsDelegate _onFindChannelsDelegate)
        {
            m_onFindChannelsDelegate = _onFindChannelsDelegate;
        }
        /// <summary>
        /// Forwards the channel list unchanged; deciding whether exception signals a failure is
        /// left entirely to the handler.
        /// </summary>
        public void onFindChannels (System.Collections.Generic.List<Channel> channels, CallbackContext callbackContext, EvsarixException exception)
        {
            // A null handler makes this call a no-op rather than an error.
            if (m_onFindChannelsDelegate != null)
            {
                m_onFindChannelsDelegate(channels, callbackContext, exception);
            }
        }

        public delegate void onFindChannelsDelegate (System.Collections.Generic.List<Channel> channels, CallbackContext callbackContext, EvsarixException exception);
    }

    /// <summary>
    /// Adapter for chat-message search results; behaves identically to the alert variant apart from
    /// the element type of the list.
    /// </summary>
    public class IFindChatMessagesCallbackDelegates : Evsarix.Core.ICallback, IFindChatMessagesCallback
    {
        onFindChatMessagesDelegate m_onFindChatMessagesDelegate;
        public IFindChatMessagesCallbackDelegates (onFindChatMessagesDelegate _onFindChatMessagesDelegate)
        {
            m_onFindChatMessagesDelegate = _onFindChatMessagesDelegate;
        }
        /// <summary>
        /// The three arguments go to the handler in the same order they arrive, with no copying or
        /// filtering of the list.
        /// </summary>
        public void onFindChatMessages (System.Collections.Generic.List<ChatMessage> messages, CallbackContext callbackContext, EvsarixException exception)
        {
            // Skips the call when the constructor received null.
            if (m_onFindChatMessagesDelegate != null)
            {
                m_onFindChatMessagesDelegate(messages, callbackContext, exception);
            }
        }

        public delegate void onFindChatMessagesDelegate (System.Collections.Generic.List<ChatMessage> messages, CallbackContext callbackContext, EvsarixException exception);
    }

    /// <summary>
    /// Adapter for custom-message search results, following the same store-then-forward pattern.
    /// </summary>
    public class IFindCustomMessagesCallbackDelegates : Evsarix.Core.ICallback, IFindCustomMessagesCallback
    {
        /// <summary>
        /// Holds the only reference this object keeps to the caller's handler; nothing here ever
        /// reassigns it.
        /// </summary>
        onFindCustomMessagesDelegate m_onFindCustomMessagesDelegate;
        public IFindCustomMessagesCallbackDelegates (onFindCustomMessagesDelegate _onFindCustomMessagesDelegate)
        {
            m_onFindCustomMessagesDelegate = _onFindCustomMessagesDelegate;
        }
        /// <summary>
        /// Forwards the custom-message list, context and exception as one call.
        /// </summary>
        public void onFindCustomMessages (System.Collections.Generic.List<CustomMessage> messages, CallbackContext callbackContext, EvsarixException exception)
        {
            // Guard keeps a null handler from throwing.
            if (m_onFindCustomMessagesDelegate != null)
            {
                m_onFindCustomMessagesDelegate(messages, callbackContext, exception);
            }
        }

        public delegate void onFindCustomMessagesDelegate (System.Collections.Generic.List<CustomMessage> messages, CallbackContext callbackContext, EvsarixException exception);
    }

    /// <summary>
    /// Adapter for searches over custom request messages; the handler sees the
    /// List&lt;CustomRequestMessage&gt; result with its context and exception.
    /// </summary>
    public class IFindCustomRequestMessagesCallbackDelegates : Evsarix.Core.ICallback, IFindCustomRequestMessagesCallback
    {
        onFindCustomRequestMessagesDelegate m_onFindCustomRequestMessagesDelegate;
        public IFindCustomRequestMessagesCallbackDelegates (onFindCustomRequestMessagesDelegate _onFindCustomRequestMessagesDelegate)
        {
            m_onFindCustomRequestMessagesDelegate = _onFindCustomRequestMessagesDelegate;
        }
        /// <summary>
        /// The handler runs on whatever thread invokes this method, since the adapter does no
        /// dispatching of its own.
        /// </summary>
        public void onFindCustomRequestMessages (System.Collections.Generic.List<CustomRequestMessage> messages, CallbackContext callbackContext, EvsarixException exception)
        {
            // A null handler makes this a silent no-op.
            if (m_onFindCustomRequestMessagesDelegate != null)
            {
                m_onFindCustomRequestMessagesDelegate(messages, callbackContext, exception);
            }
        }

        public delegate void onFindCustomRequestMessagesDelegate (System.Collections.Generic.List<CustomRequestMessage> messages, CallbackContext callbackContext, EvsarixException exception);
    }

    /// <summary>
    /// Adapter for searches over custom response messages, mirroring the request variant above.
    /// </summary>
    public class IFindCustomResponseMessagesCallbackDelegates : Evsarix.Core.ICallback, IFindCustomResponseMessagesCallback
    {
        onFindCustomResponseMessagesDelegate m_onFindCustomResponseMessagesDelegate;
        public IFindCustomResponseMessagesCallbackDelegates (onFindCustomResponseMessagesDelegate _onFindCustomResponseMessagesDelegate)
        {
            m_onFindCustomResponseMessagesDelegate = _onFindCustomResponseMessagesDelegate;
        }
        /// <summary>
        /// Delivers the response list, context and exception to the stored handler unchanged.
        /// </summary>
        public void onFindCustomResponseMessages (System.Collections.Generic.List<CustomResponseMessage> messages, CallbackContext callbackContext, EvsarixException exception)
        {
            // Skips the call when no handler was supplied.
            if (m_onFindCustomResponseMessagesDelegate != null)
            {
                m_onFindCustomResponseMessagesDelegate(messages, callbackContext, exception);
            }
        }

        public delegate void onFindCustomResponseMessagesDelegate (System.Collections.Generic.List<CustomResponseMessage> messages, CallbackContext callbackContext, EvsarixException exception);
    }

    /// <summary>
    /// Adapter for the general message search, whose list holds Message elements rather than one
    /// specific message kind.
    /// </summary>
    public class IFindMessagesCallbackDelegates : Evsarix.Core.ICallback, IFindMessagesCallback
    {
        onFindMessagesDelegate m_onFindMessagesDelegate;
        public IFindMessagesCallbackDelegates (onFindMessagesDelegate _onFindMessagesDelegate)
        {
            m_onFindMessagesDelegate = _onFindMessagesDelegate;
        }
        /// <summary>
        /// Same pass-through as the other find adapters; a null or empty list is handed on as is.
        /// </summary>
        public void onFindMessages (System.Collections.Generic.List<Message> messages, CallbackContext callbackContext, EvsarixException exception)
        {
            // A null handler turns this into a no-op.
            if (m_onFindMessagesDelegate != null)
            {
                m_onFindMessagesDelegate(messages, callbackContext, exception);
            }
        }

        public delegate void onFindMessagesDelegate (System.Collections.Generic.List<Message> messages, CallbackContext callbackContext, EvsarixException exception);
    }

    /// <summary>
    /// Adapter for status-message search results, the last of the find-style adapters that carry a
    /// list, context and exception.
    /// </summary>
    public class IFindStatusMessagesCallbackDelegates : Evsarix.Core.ICallback, IFindStatusMessagesCallback
    {
        onFindStatusMessagesDelegate m_onFindStatusMessagesDelegate;
        public IFindStatusMessagesCallbackDelegates (onFindStatusMessagesDelegate _onFindStatusMessagesDelegate)
        {
            m_onFindStatusMessagesDelegate = _onFindStatusMessagesDelegate;
        }
        /// <summary>
        /// Forwards the status list and its context and exception together.
        /// </summary>
        public void onFindStatusMessages (System.Collections.Generic.List<StatusMessage> messages, CallbackContext callbackContext, EvsarixException exception)
        {
            // A null handler means the call returns without effect.
            if (m_onFindStatusMessagesDelegate != null)
            {
                m_onFindStatusMessagesDelegate(messages, callbackContext, exception);
            }
        }

        public delegate void onFindStatusMessagesDelegate (System.Collections.Generic.List<StatusMessage> messages, CallbackContext callbackContext, EvsarixException exception);
    }

    /// <summary>
    /// First of the receive-style adapters: each one wraps a handler that takes a single object and
    /// carries no context or exception.
    /// </summary>
    public class IReceiveAlertAcknowledgmentCallbackDelegates : Evsarix.Core.ICallback, IReceiveAlertAcknowledgmentCallback
    {
        onReceiveAlertAcknowledgmentDelegate m_onReceiveAlertAcknowledgmentDelegate;
        public IReceiveAlertAcknowledgmentCallbackDelegates (onReceiveAlertAcknowledgmentDelegate _onReceiveAlertAcknowledgmentDelegate)
        {
            m_onReceiveAlertAcknowledgmentDelegate = _onReceiveAlertAcknowledgmentDelegate;
        }
        /// <summary>
        /// Forwards the acknowledgment, possibly null, directly to the handler.
        /// </summary>
        public void onReceiveAlertAcknowledgment (AlertAcknowledgment acknowledgment)
        {
            // Skips the call when no handler was supplied, so an unhandled acknowledgment is
            // discarded silently.
            if (m_onReceiveAlertAcknowledgmentDelegate != null)
            {
                m_onReceiveAlertAcknowledgmentDelegate(acknowledgment);
            }
        }

        /// <summary>
        /// Single-parameter signature, so a one-argument lambda converts to it.
        /// </summary>
        public delegate void onReceiveAlertAcknowledgmentDelegate (AlertAcknowledgment acknowledgment);
    }

    /// <summary>
    /// Adapter for incoming alert messages, each delivered as one AlertMessage per call.
    /// </summary>
    public class IReceiveAlertMessageCallbackDelegates : Evsarix.Core.ICallback, IReceiveAlertMessageCallback
    {
        onReceiveAlertMessageDelegate m_onReceiveAlertMessageDelegate;
        public IReceiveAlertMessageCallbackDelegates (onReceiveAlertMessageDelegate _onReceiveAlertMessageDelegate)
        {
            m_onReceiveAlertMessageDelegate = _onReceiveAlertMessageDelegate;
        }
        /// <summary>
        /// Passes the message through; exceptions from the handler are not caught here.
        /// </summary>
        public void onReceiveAlertMessage (AlertMessage message)
        {
            // A null handler turns delivery into a no-op.
            if (m_onReceiveAlertMessageDelegate != null)
            {
                m_onReceiveAlertMessageDelegate(message);
            }
        }

        public delegate void onReceiveAlertMessageDelegate (AlertMessage message);
    }

    /// <summary>
    /// Adapter for chat acknowledgments, same single-object shape.
    /// </summary>
    public class IReceiveChatAcknowledgmentCallbackDelegates : Evsarix.Core.ICallback, IReceiveChatAcknowledgmentCallback
    {
        onReceiveChatAcknowledgmentDelegate m_onReceiveChatAcknowledgmentDelegate;
        public IReceiveChatAcknowledgmentCallbackDelegates (onReceiveChatAcknowledgmentDelegate _onReceiveChatAcknowledgmentDelegate)
        {
            m_onReceiveChatAcknowledgmentDelegate = _onReceiveChatAcknowledgmentDelegate;
        }
        /// <summary>
        /// Hands the acknowledgment on unchanged.
        /// </summary>
        public void onReceiveChatAcknowledgment (ChatAcknowledgment acknowledgment)
        {
            // Skips the call when the handler is null.
            if (m_onReceiveChatAcknowledgmentDelegate != null)
            {
                m_onReceiveChatAcknowledgmentDelegate(acknowledgment);
            }
        }

        public delegate void onReceiveChatAcknowledgmentDelegate (ChatAcknowledgment acknowledgment);
    }

    /// <summary>
    /// Adapter for incoming chat messages.
    /// </summary>
    public class IReceiveChatMessageCallbackDelegates : Evsarix.Core.ICallback, IReceiveChatMessageCallback
    {
        onReceiveChatMessageDelegate m_onReceiveChatMessageDelegate;
        public IReceiveChatMessageCallbackDelegates (onReceiveChatMessageDelegate _onReceiveChatMessageDelegate)
        {
            m_onReceiveChatMessageDelegate = _onReceiveChatMessageDelegate;
        }
        /// <summary>
        /// Forwards each chat message as it arrives, one call per message.
        /// </summary>
        public void onReceiveChatMessage (ChatMessage message)
        {
            // A null handler makes this a no-op.
            if (m_onReceiveChatMessageDelegate != null)
            {
                m_onReceiveChatMessageDelegate(message);
            }
        }

        public delegate void onReceiveChatMessageDelegate (ChatMessage message);
    }

    /// <summary>
    /// Adapter for custom acknowledgments.
    /// </summary>
    public class IReceiveCustomAcknowledgmentCallbackDelegates : Evsarix.Core.ICallback, IReceiveCustomAcknowledgmentCallback
    {
        onReceiveCustomAcknowledgmentDelegate m_onReceiveCustomAcknowledgmentDelegate;
        public IReceiveCustomAcknowledgmentCallbackDelegates (onReceiveCustomAcknowledgmentDelegate _onReceiveCustomAcknowledgmentDelegate)
        {
            m_onReceiveCustomAcknowledgmentDelegate = _onReceiveCustomAcknowledgmentDelegate;
        }
        /// <summary>
        /// Forwards the acknowledgment to the stored handler.
        /// </summary>
        public void onReceiveCustomAcknowledgment (CustomAcknowledgment acknowledgment)
        {
            // No handler means no call.
            if (m_onReceiveCustomAcknowledgmentDelegate != null)
            {
                m_onReceiveCustomAcknowledgmentDelegate(acknowledgment);
            }
        }

        public delegate void onReceiveCustomAcknowledgmentDelegate (CustomAcknowledgment acknowledgment);
    }

    /// <summary>
    /// Adapter for incoming custom messages.
    /// </summary>
    public class IReceiveCustomMessageCallbackDelegates : Evsarix.Core.ICallback, IReceiveCustomMessageCallback
    {
        onReceiveCustomMessageDelegate m_onReceiveCustomMessageDelegate;
        public IReceiveCustomMessageCallbackDelegates (onReceiveCustomMessageDelegate _onReceiveCustomMessageDelegate)
        {
            m_onReceiveCustomMessageDelegate = _onReceiveCustomMessageDelegate;
        }
        /// <summary>
        /// Passes the custom message through unchanged.
        /// </summary>
        public void onReceiveCustomMessage (CustomMessage message)
        {
            // A null handler makes this a no-op.
            if (m_onReceiveCustomMessageDelegate != null)
            {
                m_onReceiveCustomMessageDelegate(message);
            }
        }

        public delegate void onReceiveCustomMessageDelegate (CustomMessage message);
    }

    /// <summary>
    /// Adapter for acknowledgments of custom request messages.
    /// </summary>
    public class IReceiveCustomRequestAcknowledgmentCallbackDelegates : Evsarix.Core.ICallback, IReceiveCustomRequestAcknowledgmentCallback
    {
        onReceiveCustomRequestAcknowledgmentDelegate m_onReceiveCustomRequestAcknowledgmentDelegate;
        public IReceiveCustomRequestAcknowledgmentCallbackDelegates (onReceiveCustomRequestAcknowledgmentDelegate _onReceiveCustomRequestAcknowledgmentDelegate)
        {
            m_onReceiveCustomRequestAcknowledgmentDelegate = _onReceiveCustomRequestAcknowledgmentDelegate;
        }
        /// <summary>
        /// Forwards the request acknowledgment to the handler.
        /// </summary>
        public void onReceiveCustomRequestAcknowledgment (CustomRequestAcknowledgment acknowledgment)
        {
            // Skips the call when no handler was supplied.
            if (m_onReceiveCustomRequestAcknowledgmentDelegate != null)
            {
                m_onReceiveCustomRequestAcknowledgmentDelegate(acknowledgment);
            }
        }

        public delegate void onReceiveCustomRequestAcknowledgmentDelegate (CustomRequestAcknowledgment acknowledgment);
    }

    /// <summary>
    /// Adapter for incoming custom request messages.
    /// </summary>
    public class IReceiveCustomRequestMessageCallbackDelegates : Evsarix.Core.ICallback, IReceiveCustomRequestMessageCallback
    {
        onReceiveCustomRequestMessageDelegate m_onReceiveCustomRequestMessageDelegate;
        public IReceiveCustomRequestMessageCallbackDelegates (onReceiveCustomRequestMessageDelegate _onReceiveCustomRequestMessageDelegate)
        {
            m_onReceiveCustomRequestMessageDelegate = _onReceiveCustomRequestMessageDelegate;
        }
        /// <summary>
        /// Delivers the request to the handler without inspecting it.
        /// </summary>
        public void onReceiveCustomRequestMessage (CustomRequestMessage message)
        {
            // Null-guarded like every other adapter here.
            if (m_onReceiveCustomRequestMessageDelegate != null)
            {
                m_onReceiveCustomRequestMessageDelegate(message);
            }
        }

        public delegate void onReceiveCustomRequestMessageDelegate (CustomRequestMessage message);
    }

    /// <summary>
    /// Adapter for acknowledgments of custom response messages.
    /// </summary>
    public class IReceiveCustomResponseAcknowledgmentCallbackDelegates : Evsarix.Core.ICallback, IReceiveCustomResponseAcknowledgmentCallback
    {
        onReceiveCustomResponseAcknowledgmentDelegate m_onReceiveCustomResponseAcknowledgmentDelegate;
        public IReceiveCustomResponseAcknowledgmentCallbackDelegates (onReceiveCustomResponseAcknowledgmentDelegate _onReceiveCustomResponseAcknowledgmentDelegate)
        {
            m_onReceiveCustomResponseAcknowledgmentDelegate = _onReceiveCustomResponseAcknowledgmentDelegate;
        }
        /// <summary>
        /// Forwards the response acknowledgment unchanged.
        /// </summary>
        public void onReceiveCustomResponseAcknowledgment (CustomResponseAcknowledgment acknowledgment)
        {
            // Skips the call when the handler is null.
            if (m_onReceiveCustomResponseAcknowledgmentDelegate != null)
            {
                m_onReceiveCustomResponseAcknowledgmentDelegate(acknowledgment);
            }
        }

        public delegate void onReceiveCustomResponseAcknowledgmentDelegate (CustomResponseAcknowledgment acknowledgment);
    }

    /// <summary>
    /// Adapter for incoming custom response messages.
    /// </summary>
    public class IReceiveCustomResponseMessageCallbackDelegates : Evsarix.Core.ICallback, IReceiveCustomResponseMessageCallback
    {
        onReceiveCustomResponseMessageDelegate m_onReceiveCustomResponseMessageDelegate;
        public IReceiveCustomResponseMessageCallbackDelegates (onReceiveCustomResponseMessageDelegate _onReceiveCustomResponseMessageDelegate)
        {
            m_onReceiveCustomResponseMessageDelegate = _onReceiveCustomResponseMessageDelegate;
        }
        /// <summary>
        /// Passes the response message to the handler.
        /// </summary>
        public void onReceiveCustomResponseMessage (CustomResponseMessage message)
        {
            // A null handler makes this a no-op.
            if (m_onReceiveCustomResponseMessageDelegate != null)
            {
                m_onReceiveCustomResponseMessageDelegate(message);
            }
        }

        public delegate void onReceiveCustomResponseMessageDelegate (CustomResponseMessage message);
    }

    /// <summary>
    /// Adapter for status acknowledgments.
    /// </summary>
    public class IReceiveStatusAcknowledgmentCallbackDelegates : Evsarix.Core.ICallback, IReceiveStatusAcknowledgmentCallback
    {
        onReceiveStatusAcknowledgmentDelegate m_onReceiveStatusAcknowledgmentDelegate;
        public IReceiveStatusAcknowledgmentCallbackDelegates (onReceiveStatusAcknowledgmentDelegate _onReceiveStatusAcknowledgmentDelegate)
        {
            m_onReceiveStatusAcknowledgmentDelegate = _onReceiveStatusAcknowledgmentDelegate;
        }
        /// <summary>
        /// Forwards the status acknowledgment unchanged.
        /// </summary>
        public void onReceiveStatusAcknowledgment (StatusAcknowledgment acknowledgment)
        {
            // Skips the call when no handler was supplied.
            if (m_onReceiveStatusAcknowledgmentDelegate != null)
            {
                m_onReceiveStatusAcknowledgmentDelegate(acknowledgment);
            }
        }

        public delegate void onReceiveStatusAcknowledgmentDelegate (StatusAcknowledgment acknowledgment);
    }

    /// <summary>
    /// Adapter for incoming status messages, the last adapter in the file.
    /// </summary>
    public class IReceiveStatusMessageCallbackDelegates : Evsarix.Core.ICallback, IReceiveStatusMessageCallback
    {
        onReceiveStatusMessageDelegate m_onReceiveStatusMessageDelegate;
        public IReceiveStatusMessageCallbackDelegates (onReceiveStatusMessageDelegate _onReceiveStatusMessageDelegate)
        {
            m_onReceiveStatusMessageDelegate = _onReceiveStatusMessageDelegate;
        }
        /// <summary>
        /// Delivers each status message to the handler as it is received.
        /// </summary>
        public void onReceiveStatusMessage (StatusMessage message)
        {
            // Like every other adapter here, a null handler turns the callback into a silent
            // no-op.
            if (m_onReceiveStatusMessageDelegate != null)
            {
                m_onReceiveStatusMessageDelegate(message);
            }
        }

        public delegate void onReceiveStatusMessageDelegate (StatusMessage message);
    }
}
#pragma warning restore 1591
