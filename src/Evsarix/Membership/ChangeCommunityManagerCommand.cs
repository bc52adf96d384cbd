/*
 * Wraps the native command that hands a community's manager role to another member. It is obtained
 * from Community.changeManager, which fixes both the community and the new manager when the
 * command is created. This wrapper has no setter for either value and can only read them back.
 * Running it follows the same order as the other membership commands: register a callback,
 * optionally set the invoke-all flag and a context, call validate so native errors are thrown,
 * then call execute, whose result arrives through the callback. Each call sends this wrapper's
 * object id to a static bridge class over JNI.
 */
using System;
using Evsarix.Bridge;


namespace Evsarix.Membership
{
	/// <summary>
	///  Command to change community manager
	/// </summary>
	[BridgeObjectInfo(NativeClass="evsarix.android.membership.ChangeCommunityManagerCommand")]
	public class ChangeCommunityManagerCommand : BridgeObject
	{
		/// <summary>
		/// Binds the wrapper to an existing native command id. Instances come from
		/// Community.changeManager or from the chaining setters.
		/// </summary>
		protected ChangeCommunityManagerCommand(ObjectId objectId) : base(objectId) {}


		static String _bridgeClassName = "evsarix.bridge.membership.ChangeCommunityManagerCommandBridge";				
		/// <summary>
		///  Get the community
		/// </summary>
		public Community getCommunity()
		{
			// Decodes the community the native command targets from JSON into a new Community
			// wrapper.
			var returnedJson = Evsarix.Bridge.JniHelper.CallStatic<String>(_bridgeClassName,
				"getCommunity___Community",
				GetObjectId()
				);
			Community returnedValue = Evsarix.Bridge.JsonHelper.Deserialize<Community>(returnedJson);
			return (returnedValue);
		}



		/// <summary>
		///  Get the manager
		/// </summary>
		public Member getManager()
		{
			// Decodes the member held by the native command as the incoming manager; there is no
			// way to change it from here.
			var returnedJson = Evsarix.Bridge.JniHelper.CallStatic<String>(_bridgeClassName,
				"getManager___Member",
				GetObjectId()
				);
			Member returnedValue = Evsarix.Bridge.JsonHelper.Deserialize<Member>(returnedJson);
			return (returnedValue);
		}



		/// <summary>
		///  Validate the Command before calling execute()
		/// </summary>
		/// <returns>
		///  Exception will be throw if the Command is not valid
		/// </returns>
		public void validate()
		{
			// Native validation errors come back inside a BridgeResult and are rethrown here. A
			// normal return means the command passed.
			var returnedJson = Evsarix.Bridge.JniHelper.CallStatic<String>(_bridgeClassName,
				"validate___void",
				GetObjectId()
				);
			BridgeResult<System.Object> bridgeResult = Evsarix.Bridge.JsonHelper.DeserializeBridgeResult<System.Object>(returnedJson);
			if (bridgeResult.Kind == BridgeResult<System.Object>.Type.Exception) { throw bridgeResult.Exception; }

		}



		/// <summary>
		///  Execute the Command. The result will be sent to the callbacks that have been setup in this Command
		/// </summary>
		public void execute()
		{
			// No reply is read, so a failed manager change is not reported by this call. Validate
			// beforehand and rely on the callback for the outcome.
			Evsarix.Bridge.JniHelper.CallStatic(_bridgeClassName,
				"execute___Void",
				GetObjectId()
				);
		}



		/// <summary>
		///  Set the default callback of this Command. 
		/// </summary>
		public ChangeCommunityManagerCommand setCallback(IChangeCommunityManagerCallback callback)
		{
			// CallbackCenter keeps the managed callback and returns a uid, and that uid is what
			// crosses JNI to the native command.
			var callbackUid = Evsarix.Bridge.CallbackCenter.RegisterInlineCallback<IChangeCommunityManagerCallback>(callback);
			var returnedJson = Evsarix.Bridge.JniHelper.CallStatic<String>(_bridgeClassName,
				"setCallback___ChangeCommunityManagerCommand_ChangeCommunityManagerCallback",
				GetObjectId(), callbackUid
				);
			ChangeCommunityManagerCommand returnedValue = Evsarix.Bridge.JsonHelper.Deserialize<ChangeCommunityManagerCommand>(returnedJson);
			return (returnedValue);
		}



		/// <summary>
		///  Get the default callback of this Command.
		/// </summary>
		public IChangeCommunityManagerCallback getCallback()
		{
			// The native side answers with the stored uid as an int, which CallbackCenter resolves
			// back to the managed callback.
			var returnedJson = Evsarix.Bridge.JniHelper.CallStatic<int>(_bridgeClassName,
				"getCallback___ChangeCommunityManagerCallback",
				GetObjectId()
				);
			IChangeCommunityManagerCallback returnedValue = Evsarix.Bridge.CallbackCenter.GetInlineCallback<IChangeCommunityManagerCallback>(returnedJson);
			return (returnedValue);
		}



		/// <summary>
		///  <para> Set flag to indicate if all the registered callbacks will be invoked. </para> <para> Refer to Registering a callback for details. </para>
		/// </summary>
		public ChangeCommunityManagerCommand setInvokeAllCallbacks(System.Boolean invokeAllCallbacks)
		{
			// The boolean goes across as a primitive value, not JSON.
			var invokeAllCallbacksPrimitive = invokeAllCallbacks;
			var returnedJson = Evsarix.Bridge.JniHelper.CallStatic<String>(_bridgeClassName,
				"setInvokeAllCallbacks___ChangeCommunityManagerCommand_boolean",
				GetObjectId(), invokeAllCallbacksPrimitive
				);
			ChangeCommunityManagerCommand returnedValue = Evsarix.Bridge.JsonHelper.Deserialize<ChangeCommunityManagerCommand>(returnedJson);
			return (returnedValue);
		}



		/// <summary>
		///  Indicate if all the registered callbacks will be invoked.
		/// </summary>
		public System.Boolean isInvokeAllCallbacks()
		{
			// A primitive boolean comes back, so no decoding step is needed.
			var returnedJson = Evsarix.Bridge.JniHelper.CallStatic<System.Boolean>(_bridgeClassName,
				"isInvokeAllCallbacks___boolean",
				GetObjectId()
				);
			System.Boolean returnedValue = returnedJson;
			return (returnedValue);
		}



		/// <summary>
		///  Store context to indicate to which Command these callbacks were registered against.
		/// </summary>
		public ChangeCommunityManagerCommand setCallbackContext(CallbackContext callbackContext)
		{
			// The context is stored on the native command as JSON so that callbacks can tell which
			// command they belong to.
			String callbackContextJson = Evsarix.Bridge.JsonHelper.Serialize(callbackContext);
			var returnedJson = Evsarix.Bridge.JniHelper.CallStatic<String>(_bridgeClassName,
				"setCallbackContext___ChangeCommunityManagerCommand_CallbackContext",
				GetObjectId(), callbackContextJson
				);
			ChangeCommunityManagerCommand returnedValue = Evsarix.Bridge.JsonHelper.Deserialize<ChangeCommunityManagerCommand>(returnedJson);
			return (returnedValue);
		}



		/// <summary>
		///  Get the callback context.
		/// </summary>
		public CallbackContext getCallbackContext()
		{
			var returnedJson = Evsarix.Bridge.JniHelper.CallStatic<String>(_bridgeClassName,
				"getCallbackContext___CallbackContext",
				GetObjectId()
				);
			CallbackContext returnedValue = Evsarix.Bridge.JsonHelper.Deserialize<CallbackContext>(returnedJson);
			return (returnedValue);
		}



	}
}
