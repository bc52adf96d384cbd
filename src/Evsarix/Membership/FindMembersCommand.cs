/*
 * Wraps a native find-members command so C# code can configure it, check it and start it through
 * JNI static calls. Each method calls the static bridge class in _bridgeClassName and passes
 * GetObjectId() first, so the bridge knows which native object to act on. List and context
 * arguments cross as JSON strings, and the callback crosses as an id from CallbackCenter. Setters
 * return the command deserialized from the bridge reply, which allows chained configuration.
 * validate and execute are separate calls: only validate reports a failure back, by throwing,
 * while execute reads no reply.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Evsarix.Bridge;

namespace Evsarix.Membership
{
    // bridge code
    [Evsarix.Bridge.BridgeObjectInfo(NativeClass = "evsarix.android.membership.FindMembersCommand")]
	public class FindMembersCommand : Evsarix.Bridge.BridgeObject
	{
		/// <summary>
		/// Protected, so code outside the class hierarchy cannot build a wrapper directly; the id
		/// goes to the base class, and every bridge call below names the native object through
		/// GetObjectId().
		/// </summary>
		protected FindMembersCommand(ObjectId objectId) : base(objectId) {}

		/// <summary>
		/// Every call targets this static bridge class rather than the native class named in the
		/// attribute above; bridge method names follow the pattern name, three underscores, return
		/// type, then parameter types.
		/// </summary>
		private static string _bridgeClassName = "evsarix.bridge.membership.FindMembersCommandBridge";

		// direct gettors/settors
		
		public FindMembersCommand setMemberIds(System.Collections.Generic.List<string> memberIds)
		{
		 	// The whole list crosses JNI as one JSON string, since the bridge call takes only
		 	// plain values and strings.
		 	string memberIdsSerialized = JsonHelper.Serialize(memberIds);
			
			var returnData = JniHelper.CallStatic<string>(_bridgeClassName, "setMemberIds___FindMembersCommand_String", GetObjectId(), memberIdsSerialized);
            // Returns the command deserialized from the bridge reply rather than this instance,
            // which is what lets setters be chained.
            var __returnValue = JsonHelper.Deserialize<FindMembersCommand>(returnData);

			return __returnValue;
		}

		/// <summary>
		/// Same shape as setMemberIds; only the bridge method differs, so how added ids combine
		/// with earlier ones is decided on the native side.
		/// </summary>
		public FindMembersCommand addMemberIds(System.Collections.Generic.List<string> memberIds)
		{
		 	string memberIdsSerialized = JsonHelper.Serialize(memberIds);
			
			var returnData = JniHelper.CallStatic<string>(_bridgeClassName, "addMemberIds___FindMembersCommand_String", GetObjectId(), memberIdsSerialized);
            var __returnValue = JsonHelper.Deserialize<FindMembersCommand>(returnData);

			return __returnValue;
		}

		/// <summary>
		/// Identities travel as a JSON array, like member ids; the bridge method name carries
		/// Identity as its parameter type.
		/// </summary>
		public FindMembersCommand setIdentities(System.Collections.Generic.List<Identity> identities)
		{
		 	string identitiesSerialized = JsonHelper.Serialize(identities);
			
			var returnData = JniHelper.CallStatic<string>(_bridgeClassName, "setIdentities___FindMembersCommand_Identity", GetObjectId(), identitiesSerialized);
            var __returnValue = JsonHelper.Deserialize<FindMembersCommand>(returnData);

			return __returnValue;
		}

		/// <summary>
		/// Counterpart of addMemberIds for identities, with the same JSON transfer and chained
		/// return.
		/// </summary>
		public FindMembersCommand addIdentities(System.Collections.Generic.List<Identity> identities)
		{
		 	string identitiesSerialized = JsonHelper.Serialize(identities);
			
			var returnData = JniHelper.CallStatic<string>(_bridgeClassName, "addIdentities___FindMembersCommand_Identity", GetObjectId(), identitiesSerialized);
            var __returnValue = JsonHelper.Deserialize<FindMembersCommand>(returnData);

			return __returnValue;
		}

		public System.Collections.Generic.List<string> getMemberIds()
		{
			// Each call makes a fresh bridge round trip and rebuilds the list from JSON, so edits
			// to the returned list are not sent back unless it is passed to a setter.
			var returnData = JniHelper.CallStatic<string>(_bridgeClassName, "getMemberIds___String", GetObjectId());
            var __returnValue = JsonHelper.Deserialize<System.Collections.Generic.List<string>>(returnData);

			return __returnValue;
		}
		
		public System.Collections.Generic.List<Identity> getIdentities()
		{
			var returnData = JniHelper.CallStatic<string>(_bridgeClassName, "getIdentities___Identity", GetObjectId());
            var __returnValue = JsonHelper.Deserialize<System.Collections.Generic.List<Identity>>(returnData);

			return __returnValue;
		}
		
		public void validate()
		{
			// The reply is a bridge result envelope rather than a plain value, so a failure raised
			// natively can be carried back to C#.
			string returnDataJson = JniHelper.CallStatic<string>(_bridgeClassName, "validate___void", GetObjectId());
            // Any kind other than Exception makes validate return normally, and the payload object
            // is discarded.
            var __returnValue = JsonHelper.DeserializeBridgeResult<System.Object>(returnDataJson);
			// if the code invocation yield exception throw it to the caller
			if (__returnValue.Kind == BridgeResult<System.Object>.Type.Exception)
				throw __returnValue.Exception;

		}
		
		public void execute()
		{
			// Uses the non-generic CallStatic and reads no reply, so execute reports nothing back
			// itself and does not call validate first.
			JniHelper.CallStatic(_bridgeClassName, "execute___Void", GetObjectId());
		}

		public FindMembersCommand setCallback(IFindMembersCallback callback)
		{
			// Each call registers the callback anew with CallbackCenter, and only the returned id
			// is passed to the bridge.
			var callbackId = Evsarix.Bridge.CallbackCenter.RegisterInlineCallback(callback);
			
			var __returnRawValue = JniHelper.CallStatic<string>(_bridgeClassName, "setCallback___FindMembersCommand_FindMembersCallback", GetObjectId(), callbackId);
            var __returnValue = JsonHelper.Deserialize<FindMembersCommand>(__returnRawValue);
			
			return __returnValue;
		}
		
		public IFindMembersCallback getCallback()
		{
			// The bridge returns the stored id as an int, which CallbackCenter maps back to the
			// registered C# callback.
			var __returnRawValue = JniHelper.CallStatic<int>(_bridgeClassName, "getCallback___FindMembersCallback", GetObjectId());
            var __returnValue = Evsarix.Bridge.CallbackCenter.GetInlineCallback<IFindMembersCallback>(__returnRawValue);
			
			return __returnValue;
		}
		
		public FindMembersCommand setInvokeAllCallbacks(bool invokeAllCallbacks)
		{
		 	// The bool is passed to JNI as is; primitives need no JSON step.
		 	bool invokeAllCallbacksBool = invokeAllCallbacks;
			
			var __returnRawValue = JniHelper.CallStatic<string>(_bridgeClassName, "setInvokeAllCallbacks___FindMembersCommand_boolean", GetObjectId(), invokeAllCallbacksBool);
            var __returnValue = JsonHelper.Deserialize<FindMembersCommand>(__returnRawValue);
			
			return __returnValue;
		}
		
		public bool isInvokeAllCallbacks()
		{
			// Read directly as a JNI bool; the cast leaves the value unchanged.
			var __returnRawValue = JniHelper.CallStatic<bool>(_bridgeClassName, "isInvokeAllCallbacks___boolean", GetObjectId());
            var __returnValue = (bool)(__returnRawValue);
			
			return __returnValue;
		}
		
		public FindMembersCommand setCallbackContext(CallbackContext callbackContext)
		{
		 	
			// The context is sent as JSON, so later edits to the C# instance are not seen by the
			// native command unless it is set again.
			string callbackContextSerialized = JsonHelper.Serialize(callbackContext);
			
			var returnData = JniHelper.CallStatic<string>(_bridgeClassName, "setCallbackContext___FindMembersCommand_CallbackContext", GetObjectId(), callbackContextSerialized);
            var __returnValue = JsonHelper.Deserialize<FindMembersCommand>(returnData);

			return __returnValue;
		}
		
		public CallbackContext getCallbackContext()
		{
			// Built from the bridge reply, so the result need not be the same instance that was
			// passed to setCallbackContext.
			var returnData = JniHelper.CallStatic<string>(_bridgeClassName, "getCallbackContext___CallbackContext", GetObjectId());
            var __returnValue = JsonHelper.Deserialize<CallbackContext>(returnData);

			return __returnValue;
		}
		
	}
}
