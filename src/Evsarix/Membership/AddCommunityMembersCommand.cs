/*
 * Wraps a native add-members command that lives on the Android side. Every method sends this
 * wrapper's object id and a method key to a static bridge class through JNI, passing arguments as
 * JSON and decoding the reply. A typical path starts with Community.addMembers creating the
 * command. The caller then fills it with setMembers or addMembers, attaches setCallback and
 * setCallbackContext, calls validate so that native setup errors are thrown here, and finally
 * calls execute. Because execute returns nothing, outcomes reach the caller through the registered
 * callback. The managed side holds no state beyond the object id; members, callback uid, flag and
 * context all live in the native object.
 */
using System;
using System.Collections.Generic;
using Evsarix.Bridge;


namespace Evsarix.Membership
{
	/// <summary>
	///  Command to add one or more community members
	/// </summary>
	[BridgeObjectInfo(NativeClass="evsarix.android.membership.AddCommunityMembersCommand")]
	public class AddCommunityMembersCommand : BridgeObject
	{
		/// <summary>
		/// Binds the wrapper to an existing native object id. Callers get instances from
		/// Community.addMembers or from the chaining setters rather than by constructing one.
		/// </summary>
		protected AddCommunityMembersCommand(ObjectId objectId) : base(objectId) {}


		/// <summary>
		/// Static bridge class that every method of this wrapper calls into.
		/// </summary>
		static String _bridgeClassName = "evsarix.bridge.membership.AddCommunityMembersCommandBridge";				
		/// <summary>
		///  Set the member objects. Calling to this method will overwite all objects that have been set/added before.
		/// </summary>
		public AddCommunityMembersCommand setMembers(List<Member> members)
		{
			// The whole list is serialized to JSON in one call and handed to the native command,
			// which holds the member list.
			String membersJson = Evsarix.Bridge.JsonHelper.Serialize(members);
			var returnedJson = Evsarix.Bridge.JniHelper.CallStatic<String>(_bridgeClassName,
				"setMembers___AddCommunityMembersCommand_Member",
				GetObjectId(), membersJson
				);
			// The reply is decoded into a command wrapper so that calls can be chained. Keep using
			// the returned value rather than assuming it is this same instance.
			AddCommunityMembersCommand returnedValue = Evsarix.Bridge.JsonHelper.Deserialize<AddCommunityMembersCommand>(returnedJson);
			return (returnedValue);
		}



		/// <summary>
		///  Add the member objects.
		/// </summary>
		public AddCommunityMembersCommand addMembers(List<Member> members)
		{
			// This is sent exactly like setMembers. Only the native method key differs, and that
			// key is what selects appending instead of overwriting.
			String membersJson = Evsarix.Bridge.JsonHelper.Serialize(members);
			var returnedJson = Evsarix.Bridge.JniHelper.CallStatic<String>(_bridgeClassName,
				"addMembers___AddCommunityMembersCommand_Member",
				GetObjectId(), membersJson
				);
			AddCommunityMembersCommand returnedValue = Evsarix.Bridge.JsonHelper.Deserialize<AddCommunityMembersCommand>(returnedJson);
			return (returnedValue);
		}



		/// <summary>
		///  Get the community of this Command
		/// </summary>
		public Community getCommunity()
		{
			var returnedJson = Evsarix.Bridge.JniHelper.CallStatic<String>(_bridgeClassName,
				"getCommunity___Community",
				GetObjectId()
				);
			Community returnedValue = Evsarix.Bridge.JsonHelper.Deserialize<Community>(returnedJson);
			return (returnedValue);
		}



		/// <summary>
		///  Get the members of this Command
		/// </summary>
		public List<Member> getMembers()
		{
			// Reads the native command's current list, so it reflects every earlier setMembers and
			// addMembers call made through this object id.
			var returnedJson = Evsarix.Bridge.JniHelper.CallStatic<String>(_bridgeClassName,
				"getMembers___Member",
				GetObjectId()
				);
			List<Member> returnedValue = Evsarix.Bridge.JsonHelper.Deserialize<List<Member>>(returnedJson);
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
			// The reply is a BridgeResult envelope. When its kind is Exception, the native error
			// object is rethrown here; otherwise the method returns quietly. A normal return
			// therefore means the native checks passed.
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
			// The non-generic CallStatic reads no reply, so failures during execution cannot
			// surface from this call. Call validate first to catch setup errors synchronously, and
			// watch the callback for the result.
			Evsarix.Bridge.JniHelper.CallStatic(_bridgeClassName,
				"execute___Void",
				GetObjectId()
				);
		}



		/// <summary>
		///  Set the default callback of this Command. 
		/// </summary>
		public AddCommunityMembersCommand setCallback(IAddCommunityMembersCallback callback)
		{
			// The callback object never crosses JNI. CallbackCenter keeps it and hands out a uid,
			// and the native command stores only that uid.
			var callbackUid = Evsarix.Bridge.CallbackCenter.RegisterInlineCallback<IAddCommunityMembersCallback>(callback);
			var returnedJson = Evsarix.Bridge.JniHelper.CallStatic<String>(_bridgeClassName,
				"setCallback___AddCommunityMembersCommand_AddCommunityMembersCallback",
				GetObjectId(), callbackUid
				);
			AddCommunityMembersCommand returnedValue = Evsarix.Bridge.JsonHelper.Deserialize<AddCommunityMembersCommand>(returnedJson);
			return (returnedValue);
		}



		/// <summary>
		///  Get the default callback of this Command.
		/// </summary>
		public IAddCommunityMembersCallback getCallback()
		{
			// The native side returns the stored uid as an int, and CallbackCenter maps it back to
			// the managed object registered in setCallback.
			var returnedJson = Evsarix.Bridge.JniHelper.CallStatic<int>(_bridgeClassName,
				"getCallback___AddCommunityMembersCallback",
				GetObjectId()
				);
			IAddCommunityMembersCallback returnedValue = Evsarix.Bridge.CallbackCenter.GetInlineCallback<IAddCommunityMembersCallback>(returnedJson);
			return (returnedValue);
		}



		/// <summary>
		///  <para> Set flag to indicate if all the registered callbacks will be invoked. </para> <para> Refer to Registering a callback for details. </para>
		/// </summary>
		public AddCommunityMembersCommand setInvokeAllCallbacks(System.Boolean invokeAllCallbacks)
		{
			// The flag is passed as a plain boolean, with no JSON encoding.
			var invokeAllCallbacksPrimitive = invokeAllCallbacks;
			var returnedJson = Evsarix.Bridge.JniHelper.CallStatic<String>(_bridgeClassName,
				"setInvokeAllCallbacks___AddCommunityMembersCommand_boolean",
				GetObjectId(), invokeAllCallbacksPrimitive
				);
			AddCommunityMembersCommand returnedValue = Evsarix.Bridge.JsonHelper.Deserialize<AddCommunityMembersCommand>(returnedJson);
			return (returnedValue);
		}



		/// <summary>
		///  Indicate if all the registered callbacks will be invoked.
		/// </summary>
		public System.Boolean isInvokeAllCallbacks()
		{
			// The native method returns a primitive boolean, so the value is used directly without
			// JSON decoding.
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
		public AddCommunityMembersCommand setCallbackContext(CallbackContext callbackContext)
		{
			// The context is serialized to JSON and stored on the native command next to its
			// callbacks.
			String callbackContextJson = Evsarix.Bridge.JsonHelper.Serialize(callbackContext);
			var returnedJson = Evsarix.Bridge.JniHelper.CallStatic<String>(_bridgeClassName,
				"setCallbackContext___AddCommunityMembersCommand_CallbackContext",
				GetObjectId(), callbackContextJson
				);
			AddCommunityMembersCommand returnedValue = Evsarix.Bridge.JsonHelper.Deserialize<AddCommunityMembersCommand>(returnedJson);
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
