/*
 * Wraps a find-query object that lives on the bridge side. Each method forwards one call to a
 * static method of the class named in _bridgeClassName, passes GetObjectId() so the bridge knows
 * which instance to act on, and converts values both ways. Lists, descriptors and the callback
 * context travel as JSON strings through JsonHelper. DateTime values and single AddressType
 * arguments travel as numbers through SerializationHelper, and offset and limit travel as plain
 * ints. Every setter and adder returns the command decoded from the bridge's JSON reply, so calls
 * can be chained. The callback object never crosses the bridge: setCallback stores it in
 * CallbackCenter and sends only an int id, which getCallback maps back.
 */
using System;
using System.Collections.Generic;
using Evsarix;
using Evsarix.Bridge;

namespace Evsarix.Messaging
{
    /// <summary>
    /// The NativeClass string differs from _bridgeClassName, and only _bridgeClassName is used by
    /// the calls in this class.
    /// </summary>
    [BridgeObjectInfo(NativeClass="evsarix.android.messaging.FindFriendRequestMessagesCommand")]
    public class FindFriendRequestMessagesCommand : BridgeObject 
    {


        /// <summary>
        /// Protected, so code outside the class hierarchy cannot build a command directly; objectId
        /// goes straight to the base constructor and nothing else is set up here.
        /// </summary>
        protected FindFriendRequestMessagesCommand (ObjectId objectId) : base(objectId) 
        {  }




        /// <summary>
        /// Every static call in this class targets this class. Each method name sent with it has
        /// the form name___ReturnType_ParamTypes, for example
        /// setOffset___FindFriendRequestMessagesCommand_int. The string must match the bridge's
        /// method name exactly, so a signature change on either side needs the string updated too.
        /// </summary>
        private static string _bridgeClassName = "evsarix.bridge.messaging.FindFriendRequestMessagesCommandBridge";


        /// <summary>
        /// Returns the command decoded from the bridge reply rather than this, so a chained call
        /// continues on that decoded object.
        /// </summary>
        public FindFriendRequestMessagesCommand setCallback(IFindFriendRequestMessagesCallback callback)
        {
            // Registration has to happen before the bridge call, because only the int id it
            // returns is sent. getCallback later resolves whatever id the bridge reports through
            // this same CallbackCenter registry.
            int callbackId = CallbackCenter.RegisterInlineCallback<IFindFriendRequestMessagesCallback>(callback);  

            string retJson = JniHelper.CallStatic<string>(_bridgeClassName, "setCallback___FindFriendRequestMessagesCommand_FindFriendRequestMessagesCallback", GetObjectId(), callbackId);

            FindFriendRequestMessagesCommand returnValue = JsonHelper.Deserialize<FindFriendRequestMessagesCommand>(retJson);
            return returnValue;
        }



        /// <summary>
        /// Asks the bridge for the stored callback id and resolves it with
        /// CallbackCenter.GetInlineCallback. When the bridge returns the id that setCallback sent,
        /// the result is the registered object itself; what comes back for any other id is decided
        /// by GetInlineCallback.
        /// </summary>
        public IFindFriendRequestMessagesCallback getCallback()
        {
            int callbackId = JniHelper.CallStatic<int>(_bridgeClassName, "getCallback___FindFriendRequestMessagesCallback", GetObjectId());

            IFindFriendRequestMessagesCallback returnValue = CallbackCenter.GetInlineCallback<IFindFriendRequestMessagesCallback>(callbackId);
            return returnValue;
        }


        /// <summary>
        /// Sends the whole list as one JSON string in a single call. It differs from setMessageIds
        /// only in the bridge method name, so any difference between adding and setting is made by
        /// the bridge.
        /// </summary>
        public FindFriendRequestMessagesCommand addMessageIds(List<string> messageIds)
        {
            string messageIdsJson = JsonHelper.Serialize(messageIds);

            string retJson = JniHelper.CallStatic<string>(_bridgeClassName, "addMessageIds___FindFriendRequestMessagesCommand_String", GetObjectId(), messageIdsJson);

            FindFriendRequestMessagesCommand returnValue = JsonHelper.Deserialize<FindFriendRequestMessagesCommand>(retJson);
            return returnValue;
        }



        public FindFriendRequestMessagesCommand setMessageIds(List<string> messageIds)
        {
            string messageIdsJson = JsonHelper.Serialize(messageIds);

            string retJson = JniHelper.CallStatic<string>(_bridgeClassName, "setMessageIds___FindFriendRequestMessagesCommand_String", GetObjectId(), messageIdsJson);

            FindFriendRequestMessagesCommand returnValue = JsonHelper.Deserialize<FindFriendRequestMessagesCommand>(retJson);
            return returnValue;
        }




        /// <summary>
        /// The JSON reply is decoded into a List&lt;string&gt;. Nothing in this class sends edits
        /// to that list anywhere; to apply changes, pass the list to setMessageIds.
        /// </summary>
        public List<string> getMessageIds()
        {
            string retJson = JniHelper.CallStatic<string>(_bridgeClassName, "getMessageIds___String", GetObjectId());

            List<string> returnValue = JsonHelper.Deserialize<List<string>>(retJson);
            return returnValue;
        }


        /// <summary>
        /// A date crosses the bridge as the long produced by SerializationHelper.Serialize, not as
        /// JSON. getStartDate turns that long back with Deserialize&lt;DateTime&gt;, so a round
        /// trip returns the same DateTime only while these two helpers stay inverses of each other.
        /// </summary>
        public FindFriendRequestMessagesCommand setStartDate(DateTime start)
        {
            long start_ = SerializationHelper.Serialize(start);

            string retJson = JniHelper.CallStatic<string>(_bridgeClassName, "setStartDate___FindFriendRequestMessagesCommand_Date", GetObjectId(), start_);

            FindFriendRequestMessagesCommand returnValue = JsonHelper.Deserialize<FindFriendRequestMessagesCommand>(retJson);
            return returnValue;
        }



        public DateTime getStartDate()
        {
            long retSerUnsigned = JniHelper.CallStatic<long>(_bridgeClassName, "getStartDate___Date", GetObjectId());

            DateTime returnValue = SerializationHelper.Deserialize<DateTime>(retSerUnsigned);
            return returnValue;
        }


        /// <summary>
        /// Uses the same long encoding as setStartDate. Nothing here checks that the end date falls
        /// after the start date.
        /// </summary>
        public FindFriendRequestMessagesCommand setEndDate(DateTime end)
        {
            long end_ = SerializationHelper.Serialize(end);

            string retJson = JniHelper.CallStatic<string>(_bridgeClassName, "setEndDate___FindFriendRequestMessagesCommand_Date", GetObjectId(), end_);

            FindFriendRequestMessagesCommand returnValue = JsonHelper.Deserialize<FindFriendRequestMessagesCommand>(retJson);
            return returnValue;
        }



        public DateTime getEndDate()
        {
            long retSerUnsigned = JniHelper.CallStatic<long>(_bridgeClassName, "getEndDate___Date", GetObjectId());

            DateTime returnValue = SerializationHelper.Deserialize<DateTime>(retSerUnsigned);
            return returnValue;
        }


        /// <summary>
        /// The descriptor travels as JSON, so the bridge receives only what JsonHelper writes for
        /// it. getSortBy builds a new SortDescriptor from the reply rather than returning the
        /// object passed in here.
        /// </summary>
        public FindFriendRequestMessagesCommand setSortBy(SortDescriptor sortDescriptor)
        {
            string sortDescriptorJson = JsonHelper.Serialize(sortDescriptor);

            string retJson = JniHelper.CallStatic<string>(_bridgeClassName, "setSortBy___FindFriendRequestMessagesCommand_SortDescriptor", GetObjectId(), sortDescriptorJson);

            FindFriendRequestMessagesCommand returnValue = JsonHelper.Deserialize<FindFriendRequestMessagesCommand>(retJson);
            return returnValue;
        }



        public SortDescriptor getSortBy()
        {
            string retJson = JniHelper.CallStatic<string>(_bridgeClassName, "getSortBy___SortDescriptor", GetObjectId());

            SortDescriptor returnValue = JsonHelper.Deserialize<SortDescriptor>(retJson);
            return returnValue;
        }


        /// <summary>
        /// Follows the same JSON round trip as setSortBy, but for a GroupDescriptor.
        /// </summary>
        public FindFriendRequestMessagesCommand setGroupBy(GroupDescriptor groupDescriptor)
        {
            string groupDescriptorJson = JsonHelper.Serialize(groupDescriptor);

            string retJson = JniHelper.CallStatic<string>(_bridgeClassName, "setGroupBy___FindFriendRequestMessagesCommand_GroupDescriptor", GetObjectId(), groupDescriptorJson);

            FindFriendRequestMessagesCommand returnValue = JsonHelper.Deserialize<FindFriendRequestMessagesCommand>(retJson);
            return returnValue;
        }



        public GroupDescriptor getGroupBy()
        {
            string retJson = JniHelper.CallStatic<string>(_bridgeClassName, "getGroupBy___GroupDescriptor", GetObjectId());

            GroupDescriptor returnValue = JsonHelper.Deserialize<GroupDescriptor>(retJson);
            return returnValue;
        }


        /// <summary>
        /// The int is sent unchanged and without a range check, so a negative offset reaches the
        /// bridge as it is.
        /// </summary>
        public FindFriendRequestMessagesCommand setOffset(int offset)
        {
            int offset_ = offset;

            string retJson = JniHelper.CallStatic<string>(_bridgeClassName, "setOffset___FindFriendRequestMessagesCommand_int", GetObjectId(), offset_);

            FindFriendRequestMessagesCommand returnValue = JsonHelper.Deserialize<FindFriendRequestMessagesCommand>(retJson);
            return returnValue;
        }



        /// <summary>
        /// The bridge returns a plain int for this call, so no JSON decoding step is needed.
        /// </summary>
        public int getOffset()
        {
            int retInt = JniHelper.CallStatic<int>(_bridgeClassName, "getOffset___int", GetObjectId());

            int returnValue = retInt;
            return returnValue;
        }


        /// <summary>
        /// Passes the value through unchecked, like setOffset, so a zero or negative limit is
        /// forwarded without change.
        /// </summary>
        public FindFriendRequestMessagesCommand setLimit(int limit)
        {
            int limit_ = limit;

            string retJson = JniHelper.CallStatic<string>(_bridgeClassName, "setLimit___FindFriendRequestMessagesCommand_int", GetObjectId(), limit_);

            FindFriendRequestMessagesCommand returnValue = JsonHelper.Deserialize<FindFriendRequestMessagesCommand>(retJson);
            return returnValue;
        }



        public int getLimit()
        {
            int retInt = JniHelper.CallStatic<int>(_bridgeClassName, "getLimit___int", GetObjectId());

            int returnValue = retInt;
            return returnValue;
        }


        /// <summary>
        /// A list of AddressType values goes as a single JSON string. The per-type methods below
        /// instead send one AddressType as an int through SerializationHelper.
        /// </summary>
        public FindFriendRequestMessagesCommand addSourceTypes(List<AddressType> sourceTypes)
        {
            string sourceTypesJson = JsonHelper.Serialize(sourceTypes);

            string retJson = JniHelper.CallStatic<string>(_bridgeClassName, "addSourceTypes___FindFriendRequestMessagesCommand_AddressType", GetObjectId(), sourceTypesJson);

            FindFriendRequestMessagesCommand returnValue = JsonHelper.Deserialize<FindFriendRequestMessagesCommand>(retJson);
            return returnValue;
        }



        public FindFriendRequestMessagesCommand setSourceTypes(List<AddressType> sourceTypes)
        {
            string sourceTypesJson = JsonHelper.Serialize(sourceTypes);

            string retJson = JniHelper.CallStatic<string>(_bridgeClassName, "setSourceTypes___FindFriendRequestMessagesCommand_AddressType", GetObjectId(), sourceTypesJson);

            FindFriendRequestMessagesCommand returnValue = JsonHelper.Deserialize<FindFriendRequestMessagesCommand>(retJson);
            return returnValue;
        }




        public List<AddressType> getSourceTypes()
        {
            string retJson = JniHelper.CallStatic<string>(_bridgeClassName, "getSourceTypes___AddressType", GetObjectId());

            List<AddressType> returnValue = JsonHelper.Deserialize<List<AddressType>>(retJson);
            return returnValue;
        }


        /// <summary>
        /// Each call pairs one AddressType, sent as an int, with a JSON list of ids. To cover
        /// several types, call it once per type.
        /// </summary>
        public FindFriendRequestMessagesCommand addSourceIds(AddressType sourceType, List<string> sourceIds)
        {
            int sourceType_ = SerializationHelper.Serialize(sourceType);
            string sourceIdsJson = JsonHelper.Serialize(sourceIds);

            string retJson = JniHelper.CallStatic<string>(_bridgeClassName, "addSourceIds___FindFriendRequestMessagesCommand_AddressType_String", GetObjectId(), sourceType_, sourceIdsJson);

            FindFriendRequestMessagesCommand returnValue = JsonHelper.Deserialize<FindFriendRequestMessagesCommand>(retJson);
            return returnValue;
        }



        public FindFriendRequestMessagesCommand setSourceIds(AddressType sourceType, List<string> sourceIds)
        {
            int sourceType_ = SerializationHelper.Serialize(sourceType);
            string sourceIdsJson = JsonHelper.Serialize(sourceIds);

            string retJson = JniHelper.CallStatic<string>(_bridgeClassName, "setSourceIds___FindFriendRequestMessagesCommand_AddressType_String", GetObjectId(), sourceType_, sourceIdsJson);

            FindFriendRequestMessagesCommand returnValue = JsonHelper.Deserialize<FindFriendRequestMessagesCommand>(retJson);
            return returnValue;
        }




        /// <summary>
        /// Encodes the type as an int, the same way setSourceIds and addSourceIds do, and decodes
        /// the JSON reply into a List&lt;string&gt;.
        /// </summary>
        public List<string> getSourceIds(AddressType sourceType)
        {
            int sourceType_ = SerializationHelper.Serialize(sourceType);

            string retJson = JniHelper.CallStatic<string>(_bridgeClassName, "getSourceIds___String_AddressType", GetObjectId(), sourceType_);

            List<string> returnValue = JsonHelper.Deserialize<List<string>>(retJson);
            return returnValue;
        }


        /// <summary>
        /// The target methods use the same wire formats as the source methods above: lists go as
        /// JSON, and a single AddressType goes as an int.
        /// </summary>
        public FindFriendRequestMessagesCommand addTargetTypes(List<AddressType> targetTypes)
        {
            string targetTypesJson = JsonHelper.Serialize(targetTypes);

            string retJson = JniHelper.CallStatic<string>(_bridgeClassName, "addTargetTypes___FindFriendRequestMessagesCommand_AddressType", GetObjectId(), targetTypesJson);

            FindFriendRequestMessagesCommand returnValue = JsonHelper.Deserialize<FindFriendRequestMessagesCommand>(retJson);
            return returnValue;
        }



        public FindFriendRequestMessagesCommand setTargetTypes(List<AddressType> targetTypes)
        {
            string targetTypesJson = JsonHelper.Serialize(targetTypes);

            string retJson = JniHelper.CallStatic<string>(_bridgeClassName, "setTargetTypes___FindFriendRequestMessagesCommand_AddressType", GetObjectId(), targetTypesJson);

            FindFriendRequestMessagesCommand returnValue = JsonHelper.Deserialize<FindFriendRequestMessagesCommand>(retJson);
            return returnValue;
        }




        public List<AddressType> getTargetTypes()
        {
            string retJson = JniHelper.CallStatic<string>(_bridgeClassName, "getTargetTypes___AddressType", GetObjectId());

            List<AddressType> returnValue = JsonHelper.Deserialize<List<AddressType>>(retJson);
            return returnValue;
        }


        public FindFriendRequestMessagesCommand addTargetIds(AddressType targetType, List<string> targetIds)
        {
            int targetType_ = SerializationHelper.Serialize(targetType);
            string targetIdsJson = JsonHelper.Serialize(targetIds);

            string retJson = JniHelper.CallStatic<string>(_bridgeClassName, "addTargetIds___FindFriendRequestMessagesCommand_AddressType_String", GetObjectId(), targetType_, targetIdsJson);

            FindFriendRequestMessagesCommand returnValue = JsonHelper.Deserialize<FindFriendRequestMessagesCommand>(retJson);
            return returnValue;
        }



        public FindFriendRequestMessagesCommand setTargetIds(AddressType targetType, List<string> targetIds)
        {
            int targetType_ = SerializationHelper.Serialize(targetType);
            string targetIdsJson = JsonHelper.Serialize(targetIds);

            string retJson = JniHelper.CallStatic<string>(_bridgeClassName, "setTargetIds___FindFriendRequestMessagesCommand_AddressType_String", GetObjectId(), targetType_, targetIdsJson);

            FindFriendRequestMessagesCommand returnValue = JsonHelper.Deserialize<FindFriendRequestMessagesCommand>(retJson);
            return returnValue;
        }




        /// <summary>
        /// Uses the same two-part encoding as getSourceIds, against the target bridge method.
        /// </summary>
        public List<string> getTargetIds(AddressType targetType)
        {
            int targetType_ = SerializationHelper.Serialize(targetType);

            string retJson = JniHelper.CallStatic<string>(_bridgeClassName, "getTargetIds___String_AddressType", GetObjectId(), targetType_);

            List<string> returnValue = JsonHelper.Deserialize<List<string>>(retJson);
            return returnValue;
        }


        /// <summary>
        /// Sends nothing but the object id and returns nothing to the caller. validate, by
        /// contrast, reports problems by throwing.
        /// </summary>
        public void execute()
        {

            JniHelper.CallStatic(_bridgeClassName, "execute___Void", GetObjectId());

        }


        /// <summary>
        /// The context is serialized to JSON. getCallbackContext builds a new CallbackContext from
        /// the reply rather than returning the object passed in here.
        /// </summary>
        public FindFriendRequestMessagesCommand setCallbackContext(CallbackContext callbackContext)
        {
            string callbackContextJson = JsonHelper.Serialize(callbackContext);

            string retJson = JniHelper.CallStatic<string>(_bridgeClassName, "setCallbackContext___FindFriendRequestMessagesCommand_CallbackContext", GetObjectId(), callbackContextJson);

            FindFriendRequestMessagesCommand returnValue = JsonHelper.Deserialize<FindFriendRequestMessagesCommand>(retJson);
            return returnValue;
        }



        public CallbackContext getCallbackContext()
        {
            string retJson = JniHelper.CallStatic<string>(_bridgeClassName, "getCallbackContext___CallbackContext", GetObjectId());

            CallbackContext returnValue = JsonHelper.Deserialize<CallbackContext>(retJson);
            return returnValue;
        }


        /// <summary>
        /// Reports problems only by throwing. The reply is decoded as a BridgeResult, and its Kind
        /// tells whether the bridge raised an exception.
        /// </summary>
        public void validate()
        {
        
            string retJson = JniHelper.CallStatic<string>(_bridgeClassName, "validate___void", GetObjectId());
            BridgeResult<object> retObject = JsonHelper.DeserializeBridgeResult<object>(retJson);
            // Any Kind other than Exception counts as success, and the carried value is ignored.
            if (retObject.Kind == BridgeResult<object>.Type.Exception) 
            {
                throw retObject.Exception;
            }
            return ;
        }

    }
}
