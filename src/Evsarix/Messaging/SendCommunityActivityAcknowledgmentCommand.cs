namespace Evsarix.Messaging {
	using System;
	using Evsarix.Bridge;
	
	/// <summary>
	/// Message command for sending acknowledgment responses of community activity messages under given circumstances.
	///
	///  '''FOR PLATFORM USE ONLY'''
	/// 
	/// 
	/// Example usage:
	/// 	
	/// <code>SendCommunityActivityAcknowledgmentCommand command = SendCommunityActivityAcknowledgmentCommand
	///     .getAcknowledgingSendCommunityActivityAcknowledgmentCommand(
	///         activityContext);
	/// try {
	/// 	command.validate();
	/// 	command.setCallbackContext(new CallbackContext("sendContext"));
	/// 	command.execute();
	/// } catch (MessageSetupException e) {
	/// 	//some error occurred while validating
	/// 	Log.d("SendCommunityActivityAcknowledgmentCommand", "MessageSetupException SendCommunityActivityAcknowledgmentCommand: " + e.getExceptionFrame().getExceptionReason());
	/// }
	/// </code>
	/// </summary>
	[BridgeObjectInfoAttribute(NativeClass = "evsarix.android.messaging.SendCommunityActivityAcknowledgmentCommand")]
	public class SendCommunityActivityAcknowledgmentCommand : BridgeObject {
	
		/// <summary>
		/// All command state lives on the native object behind the ObjectId. This class only
		/// forwards calls to the static methods of this bridge class.
		/// </summary>
		private static string _bridgeClassName = "evsarix.bridge.messaging.SendCommunityActivityAcknowledgmentCommandBridge";
		
		
		/// <summary>
		/// There is no public constructor. Commands come from the native side by id.
		/// </summary>
		protected SendCommunityActivityAcknowledgmentCommand(ObjectId objectId) : base(objectId) { }
		
		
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
			// The bridge reports failure as a JSON BridgeResult instead of a Java exception,
			// because Java exceptions do not cross JNI as C# exceptions.
			var jsonRes = JniHelper.CallStatic<String>(_bridgeClassName, "validate___void", GetObjectId());
			var result = JsonHelper.DeserializeBridgeResult<object>(jsonRes);
			// An Exception result is rethrown here as the deserialized exception. Any other result
			// kind returns normally, which means the command is valid.
			if (result.Kind == BridgeResult<object>.Type.Exception) {
				throw result.Exception;
			}
		}
		
		/// <summary>
		/// Sends the command to all destinations associated with the sending to community
		///
		///  '''FOR PLATFORM USE ONLY'''
		/// 
		/// 
		/// Example usage:
		///
		/// <code>CommunityActivityAcknowledgment ack = command.execute();</code>
		/// </summary>
		/// <returns>The enqueued sent community activity message acknowledgment.</returns>
		public CommunityActivityAcknowledgment execute() {
			// execute does not call validate itself. The documented order is validate first, then
			// execute.
			var jsonRes = JniHelper.CallStatic<String>(_bridgeClassName, "execute___CommunityActivityAcknowledgment", GetObjectId());
			var result = JsonHelper.Deserialize<CommunityActivityAcknowledgment>(jsonRes);
			return result;
		}
		
		/// <summary>
		/// Sets the callback context for this particular command. This context will be included in the return
		/// callback when sending has completed.
		///
		/// Example usage:
		///
		/// <code>CallbackContext sendCommunityActivityAcknowledgmentContext = new CallbackContext("sendCommunityActivityAcknowledgmentContext");
		/// command.setCallbackContext(sendCommunityActivityAcknowledgmentContext);</code>
		/// </summary>
		/// <param name="callbackContext">A String to attach to callback (max. 2000 characters)</param>
		/// <returns>The modified command. The command can be chained with more modifiers here.</returns>
		public SendCommunityActivityAcknowledgmentCommand setCallbackContext(CallbackContext callbackContext) {
			// The context is sent as JSON. Per the parameter doc the string is limited to 2000
			// characters, and this code does not check that.
			String callbackContextStr = JsonHelper.Serialize(callbackContext);
			var jsonRes = JniHelper.CallStatic<String>(_bridgeClassName, "setCallbackContext___SendCommunityActivityAcknowledgmentCommand_CallbackContext", GetObjectId(), callbackContextStr);
			// Keep the returned command for chaining. It is deserialized from JSON and is not
			// guaranteed to be this instance.
			var result = JsonHelper.Deserialize<SendCommunityActivityAcknowledgmentCommand>(jsonRes);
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
