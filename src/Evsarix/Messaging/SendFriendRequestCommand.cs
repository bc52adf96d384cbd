namespace Evsarix.Messaging {
	using Evsarix.Bridge;
	using System;
	
	/// <summary>
	/// Message command for sending friend requests to potential friends.
	///
	/// Example usage:
	///
	///    SendFriendRequestCommand command = SendFriendRequestCommand
	///        .getSendFriendRequestCommand(target)
	///        .setContent(content);
	///    try {
	///        command.validate();
	///        command.execute();
	///    } catch (MessageSetupException e) {
	///        //some error occurred while validating
	///        Log.d("SendFriendRequestCommand", "MessageSetupException SendFriendRequestCommand: " + e.getExceptionFrame().getExceptionReason());
	///    }
	/// </summary>
	[BridgeObjectInfoAttribute(NativeClass = "evsarix.android.messaging.SendFriendRequestCommand")]
	public class SendFriendRequestCommand : BridgeObject {
	
		/// <summary>
		/// Command state is held natively. This class only forwards calls by method-key strings to
		/// this bridge class.
		/// </summary>
		private static string _bridgeClassName = "evsarix.bridge.messaging.SendFriendRequestCommandBridge";
		
		
		/// <summary>
		/// No public constructor. Commands are obtained from the native side by ObjectId.
		/// </summary>
		protected SendFriendRequestCommand(ObjectId objectId) : base(objectId) { }
		
		
		/// <summary>
		/// Sets the expiry time for the request message.
		///
		/// Example usage:
		///
		/// <code>Date expiry = new Date(2013, 5, 25);
		/// command.setExpiry(expiry);</code>
		/// </summary>
		/// <param name="expiry">the expiry</param>
		/// <returns>The modified command. The command can be chained with more modifiers here.</returns>
		public SendFriendRequestCommand setExpiry(DateTime expiry) {
			// The DateTime is converted with SerializationHelper before crossing JNI. It then goes
			// to the _Date overload, not the long one, so the two overloads hit different native
			// methods.
			var expiryObj = SerializationHelper.Serialize(expiry);
			var jsonRes = JniHelper.CallStatic<String>(_bridgeClassName, "setExpiry___SendFriendRequestCommand_Date", GetObjectId(), expiryObj);
			var result = JsonHelper.Deserialize<SendFriendRequestCommand>(jsonRes);
			return result;
		}
		
		/// <summary>
		/// Sets the expiry time for the request message.
		///
		/// Example usage:
		///
		/// <code>long expiry = (new Date(2013, 5, 25)).getTime() / 1000;
		/// command.setExpiry(expiry);</code>
		/// </summary>
		/// <param name="expiry">the expiry</param>
		/// <returns>The modified command. The command can be chained with more modifiers here.</returns>
		public SendFriendRequestCommand setExpiry(Int64 expiry) {
			// The long is sent unchanged. Going by this overload's doc example, it is seconds
			// since the epoch (milliseconds divided by 1000). Passing milliseconds would set an
			// expiry far in the future.
			var expiryObj = expiry;
			var jsonRes = JniHelper.CallStatic<String>(_bridgeClassName, "setExpiry___SendFriendRequestCommand_long", GetObjectId(), expiryObj);
			var result = JsonHelper.Deserialize<SendFriendRequestCommand>(jsonRes);
			return result;
		}
		
		/// <summary>
		/// Returns the expiry time for the request message.
		///
		/// Example usage:
		/// <code>long expiry = command.getExpiry();</code>
		/// </summary>
		/// <returns>the expiry</returns>
		public Int64 getExpiry() {
			// The value crosses JNI as a primitive Int64, so no JSON parsing is needed.
			var jsonRes = JniHelper.CallStatic<Int64>(_bridgeClassName, "getExpiry___long", GetObjectId());
			Int64 result = jsonRes;
			return result;
		}
		
		/// <summary>
		/// Validates the command. This must be done before attempting execution.
		///
		/// Example usage:
		/// <code>command.validate();</code>
		/// </summary>
		/// <exception cref="Evsarix.Messaging.MessageSetupException">if the command is improperly setup.</exception>
		public void validate() {
			// Native failures come back as a JSON BridgeResult so they can be rethrown as C#
			// exceptions.
			var jsonRes = JniHelper.CallStatic<String>(_bridgeClassName, "validate___void", GetObjectId());
			var result = JsonHelper.DeserializeBridgeResult<object>(jsonRes);
			// Only the Exception kind throws. Any other kind returns normally.
			if (result.Kind == BridgeResult<object>.Type.Exception) {
				throw result.Exception;
			}
		}
		
		/// <summary>
		/// Sends the command to all destinations associated with the new recipient.
		///
		/// Example usage:
		///
		/// <code>FriendRequestMessage message = command.execute();</code>
		/// </summary>
		/// <returns>The enqueued sent message.</returns>
		public FriendRequestMessage execute() {
			// execute does not validate on its own. Call validate first, as documented.
			var jsonRes = JniHelper.CallStatic<String>(_bridgeClassName, "execute___FriendRequestMessage", GetObjectId());
			var result = JsonHelper.Deserialize<FriendRequestMessage>(jsonRes);
			return result;
		}
		
		/// <summary>
		/// Sets the callback context for this particular command. This context will be included in the return
		/// callback when sending has completed.
		///
		/// Example usage:
		///
		/// <code>CallbackContext sendFriendRequestContext = new CallbackContext("sendFriendRequestContext");
		/// command.setCallbackContext(sendFriendRequestContext);</code>
		/// </summary>
		/// <param name="callbackContext">A String to attach to callback (max. 2000 characters)</param>
		/// <returns>The modified command. The command can be chained with more modifiers here.</returns>
		public SendFriendRequestCommand setCallbackContext(CallbackContext callbackContext) {
			// The context is serialized to JSON. The 2000-character limit in the parameter doc is
			// not checked here.
			String callbackContextStr = JsonHelper.Serialize(callbackContext);
			var jsonRes = JniHelper.CallStatic<String>(_bridgeClassName, "setCallbackContext___SendFriendRequestCommand_CallbackContext", GetObjectId(), callbackContextStr);
			var result = JsonHelper.Deserialize<SendFriendRequestCommand>(jsonRes);
			return result;
		}
		
		/// <summary>
		/// Returns the CallbackContext associated with this command which will be included in the result of execution.
		///
		/// Example usage:
		///
		/// <code>CallbackContext callbackContext = command.getCallbackContext();</code>
		/// </summary>
		/// <returns>The callback context of this command.</returns>
		public CallbackContext getCallbackContext() {
			var jsonRes = JniHelper.CallStatic<String>(_bridgeClassName, "getCallbackContext___CallbackContext", GetObjectId());
			var result = JsonHelper.Deserialize<CallbackContext>(jsonRes);
			return result;
		}
	}
}
