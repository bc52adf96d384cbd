/*
 * Proxies for native membership objects: each class keeps only an object handle from its base, and
 * every method serializes its arguments to strings or primitives, calls a static method on the
 * class named in its _bridgeClassName, and deserializes the string reply. That reply becomes a
 * plain value, an enum, another proxy, or a wrapped result whose Kind says whether it carries a
 * value or an exception. Members is the static entry point that builds commands from an Identity
 * and a MemberProfile, and Member instances produce further commands. A command is configured with
 * setCallback, setCallbackContext and setInvokeAllCallbacks, may be checked with validate, and is
 * then run with execute, which returns nothing. The exception classes are tagged with native
 * exception class names in the same way as the other proxies.
 */
using Evsarix.Bridge;
using System;
using System.Collections.Generic;

namespace Evsarix.Membership
{
   /// <summary>
   /// Proxy for a native identity. The three public constructors differ only in how identityId and
   /// provider are passed, and each calls a native overload whose name spells out its parameter
   /// types.
   /// </summary>
   [BridgeObjectInfo(NativeClass = "evsarix.android.membership.Identity")]
   public class Identity: BridgeObject
   {
      /// <summary>
      /// Static and shared by every Identity. Instance calls tell objects apart by passing the
      /// handle from GetObjectId() as their first argument, and static calls such as parse pass
      /// none.
      /// </summary>
      private static string _bridgeClassName = "evsarix.bridge.membership.IdentityBridge";
      ///<summary>Public constructor</summary>
      ///<param name='json'>A json object of format `{"identityId":"...","provider":"GOOGLEPLUS"}` or `{"identityId":"...","provider":"FACEBOOK"}` or `{"identityId":"...","provider":"SINA_WEIBO"}`</param>
      ///<returns>Instance of <see cref='Identity'/></returns>
      ///<exception cref='Exception'>Exception with message "Invalid identity json is supplied. At least one of identityId and provider is missing in the given JSONObject"</exception>
      public Identity (JsonObject jsonObject) : base(0L) {
         // The JsonObject is flattened to one string because every argument sent across in this
         // code is a string, number or bool; the native side parses it back.
         var jsonObject_string = JsonHelper.Serialize(jsonObject);
         // Bridge method names follow name___Return_Params: getProvider___String has no parameters
         // and returns String, and setName___void_String returns void and takes a String. Here the
         // return slot after the triple underscore is empty, which is how the constructor
         // overloads are named.
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "Identity____JSONObject", jsonObject_string);
         // The reply is wrapped: Kind tells a native handle, as Int64, apart from a native
         // exception.
         var identityResult = JsonHelper.DeserializeBridgeResult<Int64>(result);
         // Throwing here stops the constructor before Init, so a rejected identity never produces
         // a usable object, only the exception.
         if (identityResult.Kind == BridgeResult<Int64>.Type.Exception) {
            throw identityResult.Exception;
         }
         // Init is given the handle from the native constructor in place of the 0L passed to the
         // base, and the instance methods below send it back through GetObjectId().
         Init (identityResult.Value);
      }
      ///<summary>Public constructor</summary>
      ///<param name='identityId'>Use FB user ID/GooglePlus ID/Weibo UID for FACEBOOK/GOOGLEPLUS/SINA_WEIBO provider.</param>
      ///<param name='provider'>A string representing provider, for example, "GOOGLEPLUS" or "FACEBOOK" or "SINA_WEIBO". It can be "" for customized provider.</param>
      ///<returns>Instance of <see cref='Identity'/></returns>
      public Identity (string identityId, string provider) : base(0L) {
         var identityId_string = identityId;
         var provider_string = provider;
         // Both strings go across unchanged, with no JSON step; the result handling matches the
         // JSON constructor, and only the overload name differs.
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "Identity____String_String", identityId_string, provider_string);
         // A native exception here, for example an unknown provider string, comes back as Kind
         // Exception and is rethrown on the next lines.
         var identityResult = JsonHelper.DeserializeBridgeResult<Int64>(result);
         if (identityResult.Kind == BridgeResult<Int64>.Type.Exception) {
            throw identityResult.Exception;
         }
         Init (identityResult.Value);
      }
      ///<summary>Public constructor.</summary>
      ///<param name='identityid'>Use FB user ID/GooglePlus ID/Weibo UID for FACEBOOK/GOOGLEPLUS/SINA_WEIBO provider.</param>
      ///<param name='provider'>An identity provider.</param>
      ///<returns>Instance of <see cref='Identity'/></returns>
      public Identity (string identityId, Provider provider) : base(0L) {
         var identityId_string = identityId;
         // SerializationHelper converts the Provider enum into the form the enum overload takes.
         // That is why this calls Identity____String_Identity_Provider rather than the
         // String_String overload.
         var provider_string = SerializationHelper.Serialize(provider);
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "Identity____String_Identity_Provider", identityId_string, provider_string);
         var identityResult = JsonHelper.DeserializeBridgeResult<Int64>(result);
         if (identityResult.Kind == BridgeResult<Int64>.Type.Exception) {
            throw identityResult.Exception;
         }
         // Same handle step as the other constructors; a failure on any overload throws before
         // this line.
         Init (identityResult.Value);
      }
      /// <summary>Identity provider.</summary>
      public enum Provider {
         /// <summary>GooglePlus</summary>
         GooglePlus,
         /// <summary>Facebook</summary>
         Facebook,
         /// <summary>TinyID</summary>
         TinyId,
         /// <summary>Sina Weibo</summary>
         SinaWeibo
      }
      /// <summary>Internal constructor.</summary>
      protected Identity(ObjectId objectId)
          : base(objectId)
      {
      }
      ///<summary>Get the provider</summary>
      public string getProvider() {
         // A plain string reply with no wrapped result, so there is no Kind check and the native
         // value is returned as is.
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "getProvider___String", GetObjectId());
         var providerResult = result;
         return providerResult;
      }
      ///<summary>Get identity ID</summary>
      public string getIdentityId() {
         // Same pattern as getProvider: one native call per read, with nothing cached on the C#
         // side.
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "getIdentityId___String", GetObjectId());
         var identityIdResult = result;
         return identityIdResult;
      }
      ///<summary>To json object.</summary>
      ///<returns>A JSON Object</returns>
      public JsonObject toJson() {
         // Deserialized straight into a JsonObject, without the BridgeResult wrapper that
         // MemberProfile.toJson uses, so this method has no exception path of its own.
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "toJson___JSONObject", GetObjectId());
         var resultResult = JsonHelper.Deserialize<JsonObject>(result);
         return resultResult;
      }
      ///<summary>Parse Identity from Json list.</summary>
      ///<returns>List of <see cref='Identity'/></returns>
      ///<exception cref='Exception'>Exception with message "Unable to convert json to Identity. It might be malformed."</exception>
      public static List<Identity> parse(JsonObject json) {
         // Static, so no handle is sent. The whole JsonObject goes over as one string, and the
         // name parse___ArrayList_JSONObject shows the native side answers with a list.
         var json_string = JsonHelper.Serialize(json);
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "parse___ArrayList_JSONObject", json_string);
         // DeserializeBridgeResult turns the list reply into Identity proxies, or yields Kind
         // Exception when the native parse fails.
         var bridgeResult = JsonHelper.DeserializeBridgeResult<List<Identity>>(result);
         if (bridgeResult.Kind == BridgeResult<List<Identity>>.Type.Exception) {
            throw bridgeResult.Exception;
         }
         // Reached only when the reply was not an exception.
         return bridgeResult.Value;
      }
   }

   /// <summary>Raised when an Identity is already taken by another member.</summary>
   [BridgeObjectInfo(NativeClass = "evsarix.android.membership.IdentityAlreadyTakenException")]
   public class IdentityAlreadyTakenException: EvsarixException
   {
      ///<summary>Public constructor</summary>
      ///<param name='msg'>Exception message.</param>
      public IdentityAlreadyTakenException (string msg) : base(msg) {
      }
      ///<summary>Internal constructor</summary>
      protected IdentityAlreadyTakenException(ObjectId objectId)
          : base(objectId)
      {
      }
   }

   /// <summary>Exception to represent Identity not found</summary>
   [BridgeObjectInfo(NativeClass = "evsarix.android.membership.IdentityNotFoundException")]
   public class IdentityNotFoundException: EvsarixException
   {
      ///<summary>Public constructor</summary>
      ///<param name='msg'>Exception message.</param>
      public IdentityNotFoundException (string msg) : base(msg) {
      }
      ///<summary>Internal constructor</summary>
      protected IdentityNotFoundException(ObjectId objectId)
          : base(objectId)
      {
      }
   }

   /// <summary>Exception to represent invalid identity provider</summary>
   [BridgeObjectInfo(NativeClass = "evsarix.android.membership.IdentityProviderNotFoundException")]
   public class IdentityProviderNotFoundException: EvsarixException
   {
      ///<summary>Public constructor</summary>
      ///<param name='msg'>Exception message.</param>
      public IdentityProviderNotFoundException (string msg) : base(msg) {
      }
      ///<summary>Internal constructor</summary>
      protected IdentityProviderNotFoundException(ObjectId objectId)
          : base(objectId)
      {
      }
   }

   /// <summary>Raised when the identity or profile supplied is invalid.</summary>
   [BridgeObjectInfo(NativeClass = "evsarix.android.membership.InvalidProfileException")]
   public class InvalidProfileException: EvsarixException
   {
      ///<summary>Public constructor</summary>
      ///<param name='msg'>Exception message.</param>
      public InvalidProfileException (string msg) : base(msg) {
      }
      ///<summary>Internal constructor</summary>
      protected InvalidProfileException(ObjectId objectId)
          : base(objectId)
      {
      }
   }

   /// <summary>
   /// Proxy for a native leave-community command. Callers set its callback and options (each setter
   /// returns a command, so calls chain), may call validate to surface problems as exceptions, and
   /// then call execute.
   /// </summary>
   [BridgeObjectInfo(NativeClass = "evsarix.android.membership.LeaveCommunityCommand")]
   public class LeaveCommunityCommand: BridgeObject
   {
      /// <summary>
      /// Every LeaveCommunityCommand call goes to this one bridge class, and the handle selects the
      /// instance.
      /// </summary>
      private static string _bridgeClassName = "evsarix.bridge.membership.LeaveCommunityCommandBridge";
      /// <summary>Internal constructor.</summary>
      protected LeaveCommunityCommand(ObjectId objectId)
          : base(objectId)
      {
      }
      ///<summary>Get the community to leave.</summary>
      ///<returns>An instance of <see cref='Community'/></returns>
      public Community getCommunity() {
         // The native Community reply is turned into a Community proxy by JsonHelper.
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "getCommunity___Community", GetObjectId());
         var communityResult = JsonHelper.Deserialize<Community>(result);
         return communityResult;
      }
      ///<summary>Validate the leave community command. If it is invalid, exception describing the invalidation will be raised.</summary>
      public void validate() {
         // The reply is wrapped as object only so that its Kind can be read; any value is
         // discarded.
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "validate___void", GetObjectId());
         var bridgeResult = JsonHelper.DeserializeBridgeResult<object>(result);
         // An invalid command surfaces here as the native exception, and a valid one falls through
         // to the plain return.
         if (bridgeResult.Kind == BridgeResult<object>.Type.Exception) {
            throw bridgeResult.Exception;
         }
         return;
      }
      ///<summary>Execute removal of community. This command goes through front extension first before calling shards. To bypass front extension, use native shard with GrpcCommand.</summary>
      public void execute() {
         // Nothing comes back and nothing is checked. execute only starts the native command, so
         // the callback, context and invoke-all flag must be set before this call to take part.
         JniHelper.CallStatic(_bridgeClassName, "execute___Void", GetObjectId());
      }
      ///<summary>Set the callback.</summary>
      ///<param name='callback'></param>
      ///<returns>An instance of <see cref='LeaveCommunityCommand'/></returns>
      public LeaveCommunityCommand setCallback(ILeaveCommunityCallback callback) {
         // The callback object stays on the C# side. CallbackCenter registers it and returns an
         // Int32 key, and only that key is sent to the native command.
         var callback_int32 = CallbackCenter.RegisterInlineCallback(callback);
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "setCallback___LeaveCommunityCommand_LeaveCommunityCallback", GetObjectId(), callback_int32);
         // The native setter answers with the command, and deserializing it gives a proxy, so
         // setCallback(cb).setCallbackContext(ctx) can be chained.
         var thisResult = JsonHelper.Deserialize<LeaveCommunityCommand>(result);
         return thisResult;
      }
      ///<summary>Get the callback.</summary>
      ///<returns>An instance of <see cref='ILeaveCommunityCallback'/></returns>
      public ILeaveCommunityCallback getCallback() {
         // The reverse of setCallback: the native side returns the stored Int32 key, and
         // CallbackCenter maps it back to the registered ILeaveCommunityCallback.
         var result = JniHelper.CallStatic<Int32>(_bridgeClassName, "getCallback___LeaveCommunityCallback", GetObjectId());
         var callbackResult = CallbackCenter.GetInlineCallback<ILeaveCommunityCallback>(result);
         return callbackResult;
      }
      ///<summary>Set whether all callbacks should be invoked.</summary>
      ///<param name='invokeAllCallbacks'>true to invoke all callbacks, false to invoke callbacks defined at front extension.</param>
      ///<returns>An instance of <see cref='LeaveCommunityCommand'/></returns>
      public LeaveCommunityCommand setInvokeAllCallbacks(bool invokeAllCallbacks) {
         // The bool is passed as a primitive, and the native reply is again a command for
         // chaining.
         var invokeAllCallbacks_bool = invokeAllCallbacks;
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "setInvokeAllCallbacks___LeaveCommunityCommand_boolean", GetObjectId(), invokeAllCallbacks_bool);
         var thisResult = JsonHelper.Deserialize<LeaveCommunityCommand>(result);
         return thisResult;
      }
      ///<summary>Check whether all callbacks will be invoked</summary>
      ///<returns>true if all callbacks executed, false otherwise.</returns>
      public bool isInvokeAllCallbacks() {
         // Read from the native command on every call, so it reflects the latest
         // setInvokeAllCallbacks.
         var result = JniHelper.CallStatic<bool>(_bridgeClassName, "isInvokeAllCallbacks___boolean", GetObjectId());
         var invokeAllCallbacksResult = result;
         return invokeAllCallbacksResult;
      }
      ///<summary>Set callback context to the command.</summary>
      ///<param name='callbackContext'></param>
      ///<returns>An instance of <see cref='LeaveCommunityCommand'/></returns>
      public LeaveCommunityCommand setCallbackContext(CallbackContext callbackContext) {
         // The context crosses as a serialized string, unlike the callback, which crosses only as
         // a registration key.
         var callbackContext_string = JsonHelper.Serialize(callbackContext);
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "setCallbackContext___LeaveCommunityCommand_CallbackContext", GetObjectId(), callbackContext_string);
         var thisResult = JsonHelper.Deserialize<LeaveCommunityCommand>(result);
         return thisResult;
      }
      ///<summary>Get callback context from the command.</summary>
      ///<returns>An instance of <see cref='CallbackContext'/>, or otherwise null.</returns>
      public CallbackContext getCallbackContext() {
         // Rebuilt from the native reply through JsonHelper.
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "getCallbackContext___CallbackContext", GetObjectId());
         var callbackContextResult = JsonHelper.Deserialize<CallbackContext>(result);
         return callbackContextResult;
      }
   }

   /// <summary>
   /// Proxy for the command built by Members.linkIdentity. It follows the same protocol as
   /// LeaveCommunityCommand: configure with the chaining setters, optionally validate, then
   /// execute.
   /// </summary>
   [BridgeObjectInfo(NativeClass = "evsarix.android.membership.LinkIdentityCommand")]
   public class LinkIdentityCommand: BridgeObject
   {
      /// <summary>
      /// Shared bridge class for all link commands, with instances told apart by handle.
      /// </summary>
      private static string _bridgeClassName = "evsarix.bridge.membership.LinkIdentityCommandBridge";
      /// <summary>Internal constructor.</summary>
      protected LinkIdentityCommand(ObjectId objectId)
          : base(objectId)
      {
      }
      ///<summary>Get the identity to be linked</summary>
      ///<returns>An instance of <see cref='Identity'/></returns>
      public Identity getIdentity() {
         // Returns an Identity proxy built from the native reply, which is the identity given to
         // Members.linkIdentity.
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "getIdentity___Identity", GetObjectId());
         var identityResult = JsonHelper.Deserialize<Identity>(result);
         return identityResult;
      }
      ///<summary>Validate the command before execution</summary>
      ///<exception cref='IdentityException'>Raised when the identity supplied is invalid such as 'Empty identity provider is supplied' and IdentityException.NOT_SUCH_PROVIDER</exception>
      ///<exception cref='ProfileException'>Raised when the identity or profile supplied is invalid and ProfileException.INVALID_PROFILE</exception>
      public void validate() {
         // Only the Kind of the wrapped reply matters. A problem with the identity or profile
         // arrives as the native exception and is rethrown.
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "validate___void", GetObjectId());
         var bridgeResult = JsonHelper.DeserializeBridgeResult<object>(result);
         if (bridgeResult.Kind == BridgeResult<object>.Type.Exception) {
            throw bridgeResult.Exception;
         }
         return;
      }
      ///<summary>The execute method to carry out the link identity operation</summary>
      public void execute() {
         // Fire-and-forget: the link outcome is reported only through the callback registered
         // beforehand.
         JniHelper.CallStatic(_bridgeClassName, "execute___Void", GetObjectId());
      }
      ///<summary>set callback for this link identity command</summary>
      ///<param name='callback'></param>
      ///<returns>An instance of <see cref='LinkIdentityCommand'/></returns>
      public LinkIdentityCommand setCallback(ILinkIdentityCallback callback) {
         // Registers the callback with CallbackCenter and sends only the resulting Int32 key to
         // the native link command.
         var callback_int32 = CallbackCenter.RegisterInlineCallback(callback);
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "setCallback___LinkIdentityCommand_LinkIdentityCallback", GetObjectId(), callback_int32);
         // Chaining: the returned proxy stands for the command the native setter returned.
         var thisResult = JsonHelper.Deserialize<LinkIdentityCommand>(result);
         return thisResult;
      }
      ///<summary>Get the callback of this command</summary>
      ///<returns>An instance of <see cref='ILinkIdentityCallback'/></returns>
      public ILinkIdentityCallback getCallback() {
         // Looks the callback up again by the key stored on the native command.
         var result = JniHelper.CallStatic<Int32>(_bridgeClassName, "getCallback___LinkIdentityCallback", GetObjectId());
         var callbackResult = CallbackCenter.GetInlineCallback<ILinkIdentityCallback>(result);
         return callbackResult;
      }
      ///<summary>To allow other non-native callbacks to be invoked before command execution regardless it is declared as global or inline</summary>
      ///<param name='invokeAllCallbacks'>true to invoke all callbacks, false to invoke callbacks defined at front extension.</param>
      ///<returns>An instance of <see cref='LinkIdentityCommand'/></returns>
      public LinkIdentityCommand setInvokeAllCallbacks(bool invokeAllCallbacks) {
         // Passed straight through as a bool. The setting is read later by isInvokeAllCallbacks
         // from the native side.
         var invokeAllCallbacks_bool = invokeAllCallbacks;
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "setInvokeAllCallbacks___LinkIdentityCommand_boolean", GetObjectId(), invokeAllCallbacks_bool);
         var thisResult = JsonHelper.Deserialize<LinkIdentityCommand>(result);
         return thisResult;
      }
      ///<summary>Check whether or not the SDK will invoke all callbacks</summary>
      ///<returns>A boolean value indicating whether or not the SDK will invoke all callbacks - true,   means the SDK will invoke all callbacks; false, means the SDK will not invoke callback marked as global.</returns>
      public bool isInvokeAllCallbacks() {
         // No local copy is kept, so this always asks the native command.
         var result = JniHelper.CallStatic<bool>(_bridgeClassName, "isInvokeAllCallbacks___boolean", GetObjectId());
         var invokeAllCallbacksResult = result;
         return invokeAllCallbacksResult;
      }
      ///<summary>Set a callback context for this callback</summary>
      ///<param name='callbackContext'></param>
      ///<returns>An instance of <see cref='LinkIdentityCommand'/></returns>
      public LinkIdentityCommand setCallbackContext(CallbackContext callbackContext) {
         // Serialized with JsonHelper, as in the other commands.
         var callbackContext_string = JsonHelper.Serialize(callbackContext);
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "setCallbackContext___LinkIdentityCommand_CallbackContext", GetObjectId(), callbackContext_string);
         var thisResult = JsonHelper.Deserialize<LinkIdentityCommand>(result);
         return thisResult;
      }
      ///<summary>Get the callback context of this command.</summary>
      ///<returns>An instance of <see cref='CallbackContext'/></returns>
      public CallbackContext getCallbackContext() {
         // Deserialized from the native reply.
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "getCallbackContext___CallbackContext", GetObjectId());
         var callbackContextResult = JsonHelper.Deserialize<CallbackContext>(result);
         return callbackContextResult;
      }
   }

   /// <summary>Represents a front-facing member.</summary>
   [BridgeObjectInfo(NativeClass = "evsarix.android.membership.Member")]
   public class Member: BridgeObject
   {
      /// <summary>
      /// Bridge class for Member proxies; each method passes this member's handle.
      /// </summary>
      private static string _bridgeClassName = "evsarix.bridge.membership.MemberBridge";
      /// <summary>Internal constructor.</summary>
      protected Member(ObjectId objectId)
          : base(objectId)
      {
      }
      ///<summary>Gets member ID.</summary>
      ///<returns>member ID</returns>
      public string getMemberId() {
         // Plain string reply, returned unchanged.
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "getMemberId___String", GetObjectId());
         var memberIdResult = result;
         return memberIdResult;
      }
      ///<summary>Return a read-only copy of member profile.</summary>
      ///<returns>An instance of <see cref='MemberProfile'/></returns>
      public MemberProfile getProfile() {
         // The profile proxy is read-only. Changes go through Members.updateProfile, which takes a
         // MemberProfile and builds an UpdateMemberProfileCommand.
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "getProfile___MemberProfile", GetObjectId());
         var profileResult = JsonHelper.Deserialize<MemberProfile>(result);
         return profileResult;
      }
      ///<summary>Create a command to set this member to be the current member.</summary>
      ///<returns>An instance of <see cref='SetCurrentMemberCommand'/></returns>
      public SetCurrentMemberCommand asCurrent() {
         // Returns a command rather than switching members directly, and nothing on the C# side
         // changes here.
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "asCurrent___SetCurrentMemberCommand", GetObjectId());
         var setCmdResult = JsonHelper.Deserialize<SetCurrentMemberCommand>(result);
         return setCmdResult;
      }
      ///<summary>Check if this instance of member is the current member.</summary>
      ///<returns>true if this instance of member is the current member, otherwise false.</returns>
      public bool isCurrent() {
         // Asked of the native side on each call, so the answer follows later setCurrent or
         // unsetCurrent commands.
         var result = JniHelper.CallStatic<bool>(_bridgeClassName, "isCurrent___boolean", GetObjectId());
         var resultResult = result;
         return resultResult;
      }
      ///<summary>Create a command to find friends of this member.</summary>
      ///<returns>An instance of <see cref='FindFriendsCommand'/></returns>
      public FindFriendsCommand findFriends() {
         // A factory: each call asks the native member for a new FindFriendsCommand proxy.
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "findFriends___FindFriendsCommand", GetObjectId());
         var resultResult = JsonHelper.Deserialize<FindFriendsCommand>(result);
         return resultResult;
      }
      ///<summary>Create a command to find all the communities the member has participated.</summary>
      ///<returns>An instance of <see cref='FindMemberCommunitiesCommand'/></returns>
      public FindMemberCommunitiesCommand findCommunities() {
         // Same factory pattern, returning a FindMemberCommunitiesCommand for this member.
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "findCommunities___FindMemberCommunitiesCommand", GetObjectId());
         var memberCmdResult = JsonHelper.Deserialize<FindMemberCommunitiesCommand>(result);
         return memberCmdResult;
      }
      ///<summary>Create a command to find the apps installed on friends' devices.</summary>
      ///<returns>An instance of <see cref='FindInstalledAppsCommand'/></returns>
      public FindInstalledAppsCommand findInstalledApps() {
         // Same factory pattern, returning a FindInstalledAppsCommand for this member.
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "findInstalledApps___FindInstalledAppsCommand", GetObjectId());
         var resultResult = JsonHelper.Deserialize<FindInstalledAppsCommand>(result);
         return resultResult;
      }
   }

   /// <summary>Exception when member already exists.</summary>
   [BridgeObjectInfo(NativeClass = "evsarix.android.membership.MemberAlreadyExistsException")]
   public class MemberAlreadyExistsException: EvsarixException
   {
      ///<summary>Public constructor</summary>
      ///<param name='msg'>Exception message.</param>
      public MemberAlreadyExistsException (string msg) : base(msg) {
      }
      ///<summary>Internal constructor</summary>
      protected MemberAlreadyExistsException(ObjectId objectId)
          : base(objectId)
      {
      }
   }

   /// <summary>Exception when member not found.</summary>
   [BridgeObjectInfo(NativeClass = "evsarix.android.membership.MemberNotFoundException")]
   public class MemberNotFoundException: EvsarixException
   {
      ///<summary>Public constructor</summary>
      ///<param name='msg'>Exception message.</param>
      public MemberNotFoundException (string msg) : base(msg) {
      }
      ///<summary>Internal constructor</summary>
      protected MemberNotFoundException(ObjectId objectId)
          : base(objectId)
      {
      }
   }

   /// <summary>A mutable member profile with read and write methods. The profile here represents properties owned by game developers i.e. customized profile. The changes will be saved locally when front shard is unavailable and synced to front shard when Evsarix is able to connect to server.</summary>
   [BridgeObjectInfo(NativeClass = "evsarix.android.membership.MemberProfile")]
   public class MemberProfile: BridgeObject
   {
      /// <summary>
      /// Bridge class shared by all MemberProfile proxies.
      /// </summary>
      private static string _bridgeClassName = "evsarix.bridge.membership.MemberProfileBridge";
      /// <summary>Internal constructor.</summary>
      protected MemberProfile(ObjectId objectId)
          : base(objectId)
      {
      }
      /// <summary>Gender.</summary>
      public enum Gender {
         /// <summary>Male</summary>
         Male,
         /// <summary>Female</summary>
         Female,
         /// <summary>Other</summary>
         Other
      }
      ///<summary>Public constructor</summary>
      ///<param name='name'>Member's name.</param>
      ///<returns>Instance of <see cref='MemberProfile'/></returns>
      public MemberProfile (string name) : base(0L) {
         // The name string is passed unchanged.
         var name_string = name;
         // Unlike the Identity constructors, the native constructor here answers with the Int64
         // handle itself, not a wrapped result, so there is no Kind check before Init.
         var result 
            = JniHelper.CallStatic<Int64>(_bridgeClassName, "MemberProfile____String", name_string);
         // Ties this proxy to the new native profile in place of the 0L given to the base.
         Init (result);
         return;
      }
      ///<summary>Gets member's name.</summary>
      ///<returns>member name.</returns>
      public string getName() {
         // Every getter makes its own native call, with no cached fields.
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "getName___String", GetObjectId());
         var nameResult = result;
         return nameResult;
      }
      ///<summary>Sets member name.</summary>
      ///<param name='name'>member name.</param>
      public void setName(string name) {
         // Setters return nothing. Each one sends its value to the native profile immediately.
         var name_string = name;
         JniHelper.CallStatic(_bridgeClassName, "setName___void_String", GetObjectId(), name_string);
      }
      ///<summary>Gets status.</summary>
      ///<returns>status string.</returns>
      public string getStatus() {
         // Plain string reply, returned as is.
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "getStatus___String", GetObjectId());
         var statusResult = result;
         return statusResult;
      }
      ///<summary>Sets member status.</summary>
      ///<param name='status'>member status.</param>
      public void setStatus(string status) {
         // Same single-call pattern as setName.
         var status_string = status;
         JniHelper.CallStatic(_bridgeClassName, "setStatus___void_String", GetObjectId(), status_string);
      }
      ///<summary>Gets member gender.</summary>
      ///<returns>An enum of <see cref='MemberProfile.Gender'/></returns>
      public MemberProfile.Gender getGender() {
         // Gender comes back as an Int32, and SerializationHelper maps it to MemberProfile.Gender.
         var result = JniHelper.CallStatic<Int32>(_bridgeClassName, "getGender___MemberProfile_Gender", GetObjectId());
         var genderResult = SerializationHelper.Deserialize<MemberProfile.Gender>(result);
         return genderResult;
      }
      ///<summary>Sets member gender.</summary>
      ///<param name='gender'>gender. Ignored if unspecified.</param>
      public void setGender(MemberProfile.Gender gender) {
         // SerializationHelper converts the enum into the form the native setter takes, the
         // reverse of getGender.
         var gender_Gender = SerializationHelper.Serialize(gender);
         JniHelper.CallStatic(_bridgeClassName, "setGender___void_MemberProfile_Gender", GetObjectId(), gender_Gender);
      }
      ///<summary>Gets age.</summary>
      ///<returns>age.</returns>
      public int getAge() {
         // The age travels as an Int32 in both directions with no conversion.
         var result = JniHelper.CallStatic<Int32>(_bridgeClassName, "getAge___int", GetObjectId());
         var ageResult = result;
         return ageResult;
      }
      ///<summary>Sets age.</summary>
      ///<param name='age'>age.</param>
      public void setAge(int age) {
         // Passed unchanged; no range check is made on the C# side.
         var age_int32 = age;
         JniHelper.CallStatic(_bridgeClassName, "setAge___void_int", GetObjectId(), age_int32);
      }
      ///<summary>Gets picture url string.</summary>
      ///<returns>picture Url string.</returns>
      public Uri getPictUrl() {
         // The native Uri arrives as a string, and SerializationHelper rebuilds it as a
         // System.Uri.
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "getPictUrl___Uri", GetObjectId());
         var pictureUrlResult = SerializationHelper.Deserialize<Uri>(result);
         return pictureUrlResult;
      }
      ///<summary>Sets picture url.</summary>
      ///<param name='pictUrl'>picture Url string.</param>
      public void setPictUrl(Uri pictUrl) {
         // The reverse of getPictUrl: the Uri is converted by SerializationHelper before crossing.
         var pictUrl_Uri = SerializationHelper.Serialize(pictUrl);
         JniHelper.CallStatic(_bridgeClassName, "setPictUrl___void_Uri", GetObjectId(), pictUrl_Uri);
      }
      ///<summary>To JSON object.</summary>
      ///<returns>A JSONObject</returns>
      ///<exception cref='EvsarixException'>Any Kind of exception during execution.</exception>
      public JsonObject toJson() {
         // Uses a wrapped result, so a native failure while building the JSON is raised as its
         // exception instead of being returned.
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "toJson___JSONObject", GetObjectId());
         var memberProfileObjectResult = JsonHelper.DeserializeBridgeResult<JsonObject>(result);
         if (memberProfileObjectResult.Kind == BridgeResult<JsonObject>.Type.Exception) {
            throw memberProfileObjectResult.Exception;
         }
         // Reached only when Kind was not Exception.
         return memberProfileObjectResult.Value;
      }
   }

   /// <summary>Exception when member profile cannot be accessed due to invalid service key.</summary>
   [BridgeObjectInfo(NativeClass = "evsarix.android.membership.MemberProfileAccessDeniedException")]
   public class MemberProfileAccessDeniedException: EvsarixException
   {
      ///<summary>Public constructor</summary>
      ///<param name='msg'>Exception message.</param>
      public MemberProfileAccessDeniedException (string msg) : base(msg) {
      }
      ///<summary>Internal constructor</summary>
      protected MemberProfileAccessDeniedException(ObjectId objectId)
          : base(objectId)
      {
      }
   }

   /// <summary>Utility class to create commands related to member.</summary>
   [BridgeObjectInfo(NativeClass = "evsarix.android.membership.Members")]
   public class Members: BridgeObject
   {
      /// <summary>
      /// Bridge class for the static Members factories; no handle is passed, because there is no
      /// instance.
      /// </summary>
      private static string _bridgeClassName = "evsarix.bridge.membership.MembersBridge";
      /// <summary>Internal constructor.</summary>
      protected Members(ObjectId objectId)
          : base(objectId)
      {
      }
      ///<summary>Factory method to create a create member command.</summary>
      ///<param name='identity'>An instance of <see cref='Identity'/> representing a user identity, for example, Facebook ID or Google+ ID.</param>
      ///<param name='profile'>A profile represented by a <see cref='MemberProfile'/> for user customization.</param>
      ///<returns>An instance of <see cref='CreateMemberCommand'/></returns>
      public static CreateMemberCommand create(Identity identity, MemberProfile profile) {
         // Both proxies are serialized with JsonHelper and sent as strings, and the native factory
         // builds a CreateMemberCommand. The returned proxy has not been executed.
         var identity_Identity = JsonHelper.Serialize(identity);
         var profile_MemberProfile = JsonHelper.Serialize(profile);
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "create___CreateMemberCommand_Identity_MemberProfile", identity_Identity, profile_MemberProfile);
         var createMemberCmdResult = JsonHelper.Deserialize<CreateMemberCommand>(result);
         return createMemberCmdResult;
      }
      ///<summary>Factory method to create a member deselection command.</summary>
      ///<returns>An instance of <see cref='UnsetCurrentMemberCommand'/></returns>
      public static UnsetCurrentMemberCommand unsetCurrent() {
         // No arguments: deselection applies to whichever member is current and only happens once
         // the returned command runs.
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "unsetCurrent___UnsetCurrentMemberCommand");
         var unsetCmdResult = JsonHelper.Deserialize<UnsetCurrentMemberCommand>(result);
         return unsetCmdResult;
      }
      ///<summary>Factory method to create a find members command.</summary>
      ///<returns>An instance of <see cref='FindMembersCommand'/></returns>
      public static FindMembersCommand find() {
         // Returns a fresh FindMembersCommand proxy that has not yet been executed.
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "find___FindMembersCommand");
         var findMembersCmdResult = JsonHelper.Deserialize<FindMembersCommand>(result);
         return findMembersCmdResult;
      }
      ///<summary>Get the current member. It can be null if no member is currently selected.</summary>
      ///<returns>An instance of <see cref='Member'/></returns>
      public static Member getCurrent() {
         // The native reply is deserialized into a Member proxy, for example to test isCurrent or
         // build further commands.
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "getCurrent___Member");
         var memberResult = JsonHelper.Deserialize<Member>(result);
         return memberResult;
      }
      ///<summary>Factory method to create a find or create member command.</summary>
      ///<param name='identity'>An instance of <see cref='Identity'/> representing a user identity, for example, Facebook ID or Google+ ID.</param>
      ///<param name='profile'>A profile represented by a <see cref='MemberProfile'/> for user customization.</param>
      ///<returns>An instance of <see cref='FindOrCreateMemberCommand'/></returns>
      public static FindOrCreateMemberCommand findOrCreate(Identity identity, MemberProfile profile) {
         // Same serialization as create; the native side decides between finding and creating only
         // when the command runs.
         var identity_Identity = JsonHelper.Serialize(identity);
         var profile_MemberProfile = JsonHelper.Serialize(profile);
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "findOrCreate___FindOrCreateMemberCommand_Identity_MemberProfile", identity_Identity, profile_MemberProfile);
         var findOrCreateCmdResult = JsonHelper.Deserialize<FindOrCreateMemberCommand>(result);
         return findOrCreateCmdResult;
      }
      ///<summary>Factory method to create a link identity command.</summary>
      ///<param name='identity'>An instance of <see cref='Identity'/> representing a user identity, for example, Facebook ID or Google+ ID.</param>
      ///<returns>An instance of <see cref='LinkIdentityCommand'/></returns>
      public static LinkIdentityCommand linkIdentity(Identity identity) {
         // Only the identity is sent, so the member to link to is chosen by the native side, not
         // by this call.
         var identity_Identity = JsonHelper.Serialize(identity);
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "linkIdentity___LinkIdentityCommand_Identity", identity_Identity);
         var linkCmdResult = JsonHelper.Deserialize<LinkIdentityCommand>(result);
         return linkCmdResult;
      }
      ///<summary>Factory method to create an unlink identity command.</summary>
      ///<param name='identity'>An instance of <see cref='Identity'/> representing a user identity, for example, Facebook ID or Google+ ID.</param>
      ///<returns>An instance of <see cref='UnlinkIdentityCommand'/></returns>
      public static UnlinkIdentityCommand unlinkIdentity(Identity identity) {
         // Mirrors linkIdentity with the unlink factory and returns an UnlinkIdentityCommand.
         var identity_Identity = JsonHelper.Serialize(identity);
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "unlinkIdentity___UnlinkIdentityCommand_Identity", identity_Identity);
         var linkCmdResult = JsonHelper.Deserialize<UnlinkIdentityCommand>(result);
         return linkCmdResult;
      }
      ///<summary>Factory method to create an update profile command</summary>
      ///<param name='profile'>A profile represented by a <see cref='MemberProfile'/> for user customization.</param>
      ///<returns>An instance of <see cref='UpdateMemberProfileCommand'/></returns>
      public static UpdateMemberProfileCommand updateProfile(MemberProfile profile) {
         // The given profile is serialized and handed to the native factory, and the update waits
         // for the returned command.
         var profile_MemberProfile = JsonHelper.Serialize(profile);
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "updateProfile___UpdateMemberProfileCommand_MemberProfile", profile_MemberProfile);
         var updateProfileCmdResult = JsonHelper.Deserialize<UpdateMemberProfileCommand>(result);
         return updateProfileCmdResult;
      }
      ///<summary>Factory method to create an remove friends command</summary>
      ///<param name='memberIds'>A list of String of member IDs</param>
      ///<returns>An instance of <see cref='RemoveFriendsCommand'/></returns>
      public static RemoveFriendsCommand removeFriends(List<string> memberIds) {
         // The whole list travels as one JSON string, matching the String in the native method
         // name; for example, two IDs become a single string holding an array of two.
         var memberIds_string = JsonHelper.Serialize(memberIds);
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "removeFriends___RemoveFriendsCommand_String", memberIds_string);
         var removeFriendsCmdResult = JsonHelper.Deserialize<RemoveFriendsCommand>(result);
         return removeFriendsCmdResult;
      }
   }

   /// <summary>
   /// Proxy for a native remove-community command, with the same configure, validate and execute
   /// protocol as LeaveCommunityCommand.
   /// </summary>
   [BridgeObjectInfo(NativeClass = "evsarix.android.membership.RemoveCommunityCommand")]
   public class RemoveCommunityCommand: BridgeObject
   {
      /// <summary>
      /// Shared bridge class for all remove-community commands.
      /// </summary>
      private static string _bridgeClassName = "evsarix.bridge.membership.RemoveCommunityCommandBridge";
      /// <summary>Internal constructor.</summary>
      protected RemoveCommunityCommand(ObjectId objectId)
          : base(objectId)
      {
      }
      ///<summary>Validate the remove community command. If it is invalid, exception describing the invalidation will be raised.</summary>
      public void validate() {
         // The wrapped reply is inspected only for an exception; a valid command returns normally.
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "validate___void", GetObjectId());
         var bridgeResult = JsonHelper.DeserializeBridgeResult<object>(result);
         if (bridgeResult.Kind == BridgeResult<object>.Type.Exception) {
            throw bridgeResult.Exception;
         }
         return;
      }
      ///<summary>Get the community to leave.</summary>
      ///<returns>An instance of <see cref='Community'/></returns>
      public Community getCommunity() {
         // The native Community reply is deserialized into a proxy.
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "getCommunity___Community", GetObjectId());
         var communityResult = JsonHelper.Deserialize<Community>(result);
         return communityResult;
      }
      ///<summary>Execute removal of community. This command goes through front extension first before calling shards. To bypass front extension, use native shard with GrpcCommand.</summary>
      public void execute() {
         // Starts the native removal and returns immediately, so results come only through the
         // callback set before this call.
         JniHelper.CallStatic(_bridgeClassName, "execute___Void", GetObjectId());
      }
      ///<summary>Set the callback on RomoveCommunityCommand.</summary>
      ///<param name='callback'></param>
      ///<returns>An instance of <see cref='RemoveCommunityCommand'/></returns>
      public RemoveCommunityCommand setCallback(IRemoveCommunityCallback callback) {
         // The interface object is kept in CallbackCenter, and only its Int32 key reaches the
         // native command.
         var callback_int32 = CallbackCenter.RegisterInlineCallback(callback);
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "setCallback___RemoveCommunityCommand_RemoveCommunityCallback", GetObjectId(), callback_int32);
         var thisResult = JsonHelper.Deserialize<RemoveCommunityCommand>(result);
         return thisResult;
      }
      ///<summary>Get the callback.</summary>
      ///<returns>An instance of <see cref='IRemoveCommunityCallback'/></returns>
      public IRemoveCommunityCallback getCallback() {
         // Turns the stored key back into the registered IRemoveCommunityCallback.
         var result = JniHelper.CallStatic<Int32>(_bridgeClassName, "getCallback___RemoveCommunityCallback", GetObjectId());
         var callbackResult = CallbackCenter.GetInlineCallback<IRemoveCommunityCallback>(result);
         return callbackResult;
      }
      ///<summary>Set whether all callbacks should be invoked.</summary>
      ///<param name='invokeAllCallbacks'>true to invoke all callbacks, false to invoke callbacks defined at front extension.</param>
      ///<returns>An instance of <see cref='RemoveCommunityCommand'/></returns>
      public RemoveCommunityCommand setInvokeAllCallbacks(bool invokeAllCallbacks) {
         // Sends the flag as a bool and returns the native command as a proxy for chaining.
         var invokeAllCallbacks_bool = invokeAllCallbacks;
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "setInvokeAllCallbacks___RemoveCommunityCommand_boolean", GetObjectId(), invokeAllCallbacks_bool);
         var thisResult = JsonHelper.Deserialize<RemoveCommunityCommand>(result);
         return thisResult;
      }
      ///<summary>Check whether all callbacks will be invoked</summary>
      ///<returns>true if all callbacks executed, false otherwise.</returns>
      public bool isInvokeAllCallbacks() {
         // Reads the flag from the native command each time.
         var result = JniHelper.CallStatic<bool>(_bridgeClassName, "isInvokeAllCallbacks___boolean", GetObjectId());
         var invokeAllCallbacksResult = result;
         return invokeAllCallbacksResult;
      }
      ///<summary>Set callback context to the command.</summary>
      ///<param name='callbackContext'></param>
      ///<returns>An instance of <see cref='RemoveCommunityCommand'/></returns>
      public RemoveCommunityCommand setCallbackContext(CallbackContext callbackContext) {
         // The context crosses serialized; the reply gives a proxy for chaining.
         var callbackContext_string = JsonHelper.Serialize(callbackContext);
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "setCallbackContext___RemoveCommunityCommand_CallbackContext", GetObjectId(), callbackContext_string);
         var thisResult = JsonHelper.Deserialize<RemoveCommunityCommand>(result);
         return thisResult;
      }
      ///<summary>Get callback context from the command.</summary>
      ///<returns>An instance of <see cref='CallbackContext'/>, or otherwise null.</returns>
      public CallbackContext getCallbackContext() {
         // Rebuilt from the native reply.
         var result = JniHelper.CallStatic<string>(_bridgeClassName, "getCallbackContext___CallbackContext", GetObjectId());
         var callbackContextResult = JsonHelper.Deserialize<CallbackContext>(result);
         return callbackContextResult;
      }
   }
}
