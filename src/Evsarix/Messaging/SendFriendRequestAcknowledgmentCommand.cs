namespace Evsarix.Messaging {
	using System;
	using Evsarix.Bridge;
	
	/// <summary>
	/// Message command for sending acknowledgment responses of friend requests under given circumstances.
	///
	///  '''FOR PLATFORM USE ONLY'''
	/// 
	/// 
	/// Example usage:
	/// 	
	/// <code>SendFriendRequestAcknowledgmentCommand command = SendFriendRequestAcknowledgmentCommand
	///     .getAcknowledgingSendFriendRequestAcknowledgmentCommand(
	///         friendRequestContext);
	/// try {
	/// 	command.validate();
	/// 	command.setCallbackContext(new CallbackContext("sendContext"));
	/// 	command.execute();
	/// } catch (MessageSetupException e) {
	/// 	//some error occurred while validating
	/// 	Log.d("SendFriendRequestAcknowledgmentCommand", "MessageSetupException SendFriendRequestAcknowledgmentCommand: " + e.getExceptionFrame().getExceptionReason());
	/// }
	/// </code>
	/// </summary>
	[BridgeObjectInfoAttribute(NativeClass = "evsarix.android.messaging.SendFriendRequestAcknowledgmentCommand")]
	public class SendFriendRequestAcknowledgmentCommand : BridgeObject {
	
		/// <summary>
		/// Every call is forwarded by method-key string to this bridge class. The keys must match
		/// the Java side exactly.
		/// </summary>
		private static string _bridgeClassName = "evsarix.bridge.messaging.SendFriendRequestAcknowledgmentCommandBridge";
		
		
		/// <summary>
		/// Instances exist only for ids created natively. No public constructor is offered.
		/// </summary>
		protected SendFriendRequestAcknowledgmentCommand(ObjectId objectId) : base(objectId) { }
		
		
		/// <summary>
		/// Validates the command. This must be done before attempting execution.
		///
		///  '''FOR PLATFORM USE ONLY'''
		/// 
		/// 
		/// Example usage:
		///
		/// <code>command.validate();</code>
		/// </summary>
		/// <exception cref="Evsarix.Messaging.MessageSetupException">if the command is improperly setup.</exception>
		public void validate() {
			// The validation outcome comes back as a JSON BridgeResult, so a native exception can
			// be rethrown in C#.
			var jsonRes = JniHelper.CallStatic<String>(_bridgeClassName, "validate___void", GetObjectId());
			var result = JsonHelper.DeserializeBridgeResult<object>(jsonRes);
			// Only the Exception kind throws. Any other kind means validation passed.
			if (result.Kind == BridgeResult<object>.Type.Exception) {
				throw result.Exception;
			}
		}
		
		/// <summary>
		/// Sends the command to all destinations associated with the new recipient.
		///
		///  '''FOR PLATFORM USE ONLY'''
		/// 
		/// 
		/// Example usage:
		///
		/// <code>FriendRequestAcknowledgment ack = command.execute();</code>
		/// </summary>
		/// <returns>The enqueued sent friend request acknowledgment.</returns>
		public FriendRequestAcknowledgment execute() {
			// There is no validation here. Callers are expected to call validate first.
			var jsonRes = JniHelper.CallStatic<String>(_bridgeClassName, "execute___FriendRequestAcknowledgment", GetObjectId());
			var result = JsonHelper.Deserialize<FriendRequestAcknowledgment>(jsonRes);
			return result;
		}
		
		/// <summary>
		/// Sets the callback context for this particular command. This context will be included in the return
		/// callback when sending has completed.
		///
		/// Example usage:
		///
		/// <code>CallbackContext sendFriendRequestAcknowledgmentContext = new CallbackContext("sendFriendRequestAcknowledgmentContext");
		/// command.setCallbackContext(sendFriendRequestAcknowledgmentContext);</code>
		/// </summary>
		/// <param name="callbackContext">A String to attach to callback (max. 2000 characters)</param>
		/// <returns>The modified command. The command can be chained with more modifiers here.</returns>
		public SendFriendRequestAcknowledgmentCommand setCallbackContext(CallbackContext callbackContext) {
			// The parameter doc gives a 2000-character limit. This code passes the string through
			// without enforcing it.
			String callbackContextStr = JsonHelper.Serialize(callbackContext);
			var jsonRes = JniHelper.CallStatic<String>(_bridgeClassName, "setCallbackContext___SendFriendRequestAcknowledgmentCommand_CallbackContext", GetObjectId(), callbackContextStr);
			// The modified command is returned by deserializing JSON, which may give a different
			// C# instance. Use the return value.
			var result = JsonHelper.Deserialize<SendFriendRequestAcknowledgmentCommand>(jsonRes);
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
