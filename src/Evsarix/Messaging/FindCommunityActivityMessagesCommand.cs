/*
 * Builds and runs a native query for community-activity messages. Every instance method sends this
 * command's object id to a static method of the bridge class. Setters serialize their argument and
 * return a command decoded from the reply, so calls can be chained. Getters decode the stored
 * value. The criteria cover message ids, a start and end date, sort and group descriptors, offset
 * and limit, and source and target address types with ids per type. The callback stays in C#:
 * CallbackCenter registers it and only its integer id goes to the native side. execute hands
 * nothing back.
 */
using Evsarix.Bridge;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Evsarix.Messaging
{
    [BridgeObjectInfo(NativeClass = "evsarix.android.messaging.FindCommunityActivityMessagesCommand")]
    public class FindCommunityActivityMessagesCommand : BridgeObject
    {
        /// <summary>
        /// Do not use this constructor, use create object method in replace.
        /// </summary>
        protected FindCommunityActivityMessagesCommand(ObjectId objectId)
            : base(objectId)
        {
        }

        private static string _bridgeClassName = "evsarix.bridge.messaging.FindCommunityActivityMessagesCommandBridge";

        public FindCommunityActivityMessagesCommand setCallback(IFindCommunityActivityMessagesCallback callback)
        {
            // CallbackCenter registers the listener and returns an int id. Only that id is stored
            // natively, so a later native call can find this listener again by id.
            int _arg_callback = CallbackCenter.RegisterInlineCallback<IFindCommunityActivityMessagesCallback>(callback);
            string _result = JniHelper.CallStatic<string>(_bridgeClassName, "setCallback___FindCommunityActivityMessagesCommand_FindCommunityActivityMessagesCallback", new object[] { GetObjectId(), _arg_callback });
            FindCommunityActivityMessagesCommand _ret = JsonHelper.Deserialize<FindCommunityActivityMessagesCommand>(_result);
            return _ret;
        }

        /// <summary>
        /// Get Callback.
        /// </summary>
        public IFindCommunityActivityMessagesCallback getCallback()
        {
            int _result = JniHelper.CallStatic<int>(_bridgeClassName, "getCallback___FindCommunityActivityMessagesCallback", new object[] { GetObjectId() });
            // The native side returns the stored int id, and CallbackCenter maps it back to the
            // original C# listener object.
            IFindCommunityActivityMessagesCallback _ret = CallbackCenter.GetInlineCallback<IFindCommunityActivityMessagesCallback>(_result);
            return _ret;
        }

        public FindCommunityActivityMessagesCommand addMessageIds(List<string> messageIds)
        {
            // The ids go over as one JSON string. The add and set variants send the same payload
            // to differently named native methods, and the difference between them is handled
            // there.
            string _messageIds = JsonHelper.Serialize(messageIds);
            string _result = JniHelper.CallStatic<string>(_bridgeClassName, "addMessageIds___FindCommunityActivityMessagesCommand_String", new object[] { GetObjectId(), _messageIds });
            FindCommunityActivityMessagesCommand _ret = JsonHelper.Deserialize<FindCommunityActivityMessagesCommand>(_result);
            return _ret;
        }

        public FindCommunityActivityMessagesCommand setMessageIds(List<string> messageIds)
        {
            string _messageIds = JsonHelper.Serialize(messageIds);
            string _result = JniHelper.CallStatic<string>(_bridgeClassName, "setMessageIds___FindCommunityActivityMessagesCommand_String", new object[] { GetObjectId(), _messageIds });
            FindCommunityActivityMessagesCommand _ret = JsonHelper.Deserialize<FindCommunityActivityMessagesCommand>(_result);
            return _ret;
        }

        public List<string> getMessageIds()
        {
            string _result = JniHelper.CallStatic<string>(_bridgeClassName, "getMessageIds___String", new object[] { GetObjectId() });
            // The reply is a JSON array decoded into a new list, so editing the returned list does
            // not change the command. Use the setters for that.
            List<string> _ret = JsonHelper.Deserialize<List<string>>(_result);
            return _ret;
        }

        public FindCommunityActivityMessagesCommand setStartDate(DateTime start)
        {
            // A DateTime crosses the bridge as a long produced by SerializationHelper.
            // getStartDate and getEndDate turn the long reply back into a DateTime with the same
            // helper.
            long _start = SerializationHelper.Serialize(start);
            string _result = JniHelper.CallStatic<string>(_bridgeClassName, "setStartDate___FindCommunityActivityMessagesCommand_Date", new object[] { GetObjectId(), _start });
            FindCommunityActivityMessagesCommand _ret = JsonHelper.Deserialize<FindCommunityActivityMessagesCommand>(_result);
            return _ret;
        }

        public DateTime getStartDate()
        {
            long _result = JniHelper.CallStatic<long>(_bridgeClassName, "getStartDate___Date", new object[] { GetObjectId() });
            DateTime _ret = SerializationHelper.Deserialize<DateTime>(_result);
            return _ret;
        }

        public FindCommunityActivityMessagesCommand setEndDate(DateTime end)
        {
            // The end date is encoded the same way as the start date.
            long _end = SerializationHelper.Serialize(end);
            string _result = JniHelper.CallStatic<string>(_bridgeClassName, "setEndDate___FindCommunityActivityMessagesCommand_Date", new object[] { GetObjectId(), _end });
            FindCommunityActivityMessagesCommand _ret = JsonHelper.Deserialize<FindCommunityActivityMessagesCommand>(_result);
            return _ret;
        }

        public DateTime getEndDate()
        {
            long _result = JniHelper.CallStatic<long>(_bridgeClassName, "getEndDate___Date", new object[] { GetObjectId() });
            DateTime _ret = SerializationHelper.Deserialize<DateTime>(_result);
            return _ret;
        }

        public FindCommunityActivityMessagesCommand setSortBy(SortDescriptor sortDescriptor)
        {
            // The sort descriptor is sent as JSON and read back by getSortBy the same way.
            string _sortDescriptor = JsonHelper.Serialize(sortDescriptor);
            string _result = JniHelper.CallStatic<string>(_bridgeClassName, "setSortBy___FindCommunityActivityMessagesCommand_SortDescriptor", new object[] { GetObjectId(), _sortDescriptor });
            FindCommunityActivityMessagesCommand _ret = JsonHelper.Deserialize<FindCommunityActivityMessagesCommand>(_result);
            return _ret;
        }

        public SortDescriptor getSortBy()
        {
            string _result = JniHelper.CallStatic<string>(_bridgeClassName, "getSortBy___SortDescriptor", new object[] { GetObjectId() });
            SortDescriptor _ret = JsonHelper.Deserialize<SortDescriptor>(_result);
            return _ret;
        }

        public FindCommunityActivityMessagesCommand setGroupBy(GroupDescriptor groupDescriptor)
        {
            // The group descriptor also travels as JSON in both directions.
            string _groupDescriptor = JsonHelper.Serialize(groupDescriptor);
            string _result = JniHelper.CallStatic<string>(_bridgeClassName, "setGroupBy___FindCommunityActivityMessagesCommand_GroupDescriptor", new object[] { GetObjectId(), _groupDescriptor });
            FindCommunityActivityMessagesCommand _ret = JsonHelper.Deserialize<FindCommunityActivityMessagesCommand>(_result);
            return _ret;
        }

        public GroupDescriptor getGroupBy()
        {
            string _result = JniHelper.CallStatic<string>(_bridgeClassName, "getGroupBy___GroupDescriptor", new object[] { GetObjectId() });
            GroupDescriptor _ret = JsonHelper.Deserialize<GroupDescriptor>(_result);
            return _ret;
        }

        public FindCommunityActivityMessagesCommand setOffset(int offset)
        {
            int _arg_offset = offset;
            // Offset and limit are passed as plain ints with no range check in C#, so zero or
            // negative values reach the native method unchanged.
            string _result = JniHelper.CallStatic<string>(_bridgeClassName, "setOffset___FindCommunityActivityMessagesCommand_int", new object[] { GetObjectId(), _arg_offset });
            FindCommunityActivityMessagesCommand _ret = JsonHelper.Deserialize<FindCommunityActivityMessagesCommand>(_result);
            return _ret;
        }

        public int getOffset()
        {
            int _result = JniHelper.CallStatic<int>(_bridgeClassName, "getOffset___int", new object[] { GetObjectId() });
            int _ret = _result;
            return _ret;
        }

        public FindCommunityActivityMessagesCommand setLimit(int limit)
        {
            int _arg_limit = limit;
            // The limit is sent unchanged, the same way as the offset.
            string _result = JniHelper.CallStatic<string>(_bridgeClassName, "setLimit___FindCommunityActivityMessagesCommand_int", new object[] { GetObjectId(), _arg_limit });
            FindCommunityActivityMessagesCommand _ret = JsonHelper.Deserialize<FindCommunityActivityMessagesCommand>(_result);
            return _ret;
        }

        public int getLimit()
        {
            int _result = JniHelper.CallStatic<int>(_bridgeClassName, "getLimit___int", new object[] { GetObjectId() });
            int _ret = _result;
            return _ret;
        }

        public FindCommunityActivityMessagesCommand addSourceTypes(List<AddressType> sourceTypes)
        {
            // A list of address types goes as a JSON string. The per-type id methods below send a
            // single AddressType as an int converted by SerializationHelper instead.
            string _sourceTypes = JsonHelper.Serialize(sourceTypes);
            string _result = JniHelper.CallStatic<string>(_bridgeClassName, "addSourceTypes___FindCommunityActivityMessagesCommand_AddressType", new object[] { GetObjectId(), _sourceTypes });
            FindCommunityActivityMessagesCommand _ret = JsonHelper.Deserialize<FindCommunityActivityMessagesCommand>(_result);
            return _ret;
        }

        public FindCommunityActivityMessagesCommand setSourceTypes(List<AddressType> sourceTypes)
        {
            string _sourceTypes = JsonHelper.Serialize(sourceTypes);
            string _result = JniHelper.CallStatic<string>(_bridgeClassName, "setSourceTypes___FindCommunityActivityMessagesCommand_AddressType", new object[] { GetObjectId(), _sourceTypes });
            FindCommunityActivityMessagesCommand _ret = JsonHelper.Deserialize<FindCommunityActivityMessagesCommand>(_result);
            return _ret;
        }

        public List<AddressType> getSourceTypes()
        {
            string _result = JniHelper.CallStatic<string>(_bridgeClassName, "getSourceTypes___AddressType", new object[] { GetObjectId() });
            List<AddressType> _ret = JsonHelper.Deserialize<List<AddressType>>(_result);
            return _ret;
        }

        public FindCommunityActivityMessagesCommand addSourceIds(AddressType sourceType, List<string> sourceIds)
        {
            // Ids are grouped by address type. The type goes as an int and the ids as JSON, so
            // each call names the type the ids belong to.
            int _sourceType = SerializationHelper.Serialize<AddressType>(sourceType);
            string _sourceIds = JsonHelper.Serialize(sourceIds);
            string _result = JniHelper.CallStatic<string>(_bridgeClassName, "addSourceIds___FindCommunityActivityMessagesCommand_AddressType_String", new object[] { GetObjectId(), _sourceType, _sourceIds });
            FindCommunityActivityMessagesCommand _ret = JsonHelper.Deserialize<FindCommunityActivityMessagesCommand>(_result);
            return _ret;
        }

        public FindCommunityActivityMessagesCommand setSourceIds(AddressType sourceType, List<string> sourceIds)
        {
            int _sourceType = SerializationHelper.Serialize<AddressType>(sourceType);
            string _sourceIds = JsonHelper.Serialize(sourceIds);
            // Same encoding as addSourceIds, sent to the set method of the bridge.
            string _result = JniHelper.CallStatic<string>(_bridgeClassName, "setSourceIds___FindCommunityActivityMessagesCommand_AddressType_String", new object[] { GetObjectId(), _sourceType, _sourceIds });
            FindCommunityActivityMessagesCommand _ret = JsonHelper.Deserialize<FindCommunityActivityMessagesCommand>(_result);
            return _ret;
        }

        public List<string> getSourceIds(AddressType sourceType)
        {
            int _sourceType = SerializationHelper.Serialize<AddressType>(sourceType);
            // Reads back the ids stored under one address type. The type is converted to an int in
            // the same way as in the setters, and the JSON reply becomes a new list.
            string _result = JniHelper.CallStatic<string>(_bridgeClassName, "getSourceIds___String_AddressType", new object[] { GetObjectId(), _sourceType });
            List<string> _ret = JsonHelper.Deserialize<List<string>>(_result);
            return _ret;
        }

        public FindCommunityActivityMessagesCommand addTargetTypes(List<AddressType> targetTypes)
        {
            // The target type and target id methods mirror the source methods and use the same
            // encodings.
            string _targetTypes = JsonHelper.Serialize(targetTypes);
            string _result = JniHelper.CallStatic<string>(_bridgeClassName, "addTargetTypes___FindCommunityActivityMessagesCommand_AddressType", new object[] { GetObjectId(), _targetTypes });
            FindCommunityActivityMessagesCommand _ret = JsonHelper.Deserialize<FindCommunityActivityMessagesCommand>(_result);
            return _ret;
        }

        public FindCommunityActivityMessagesCommand setTargetTypes(List<AddressType> targetTypes)
        {
            string _targetTypes = JsonHelper.Serialize(targetTypes);
            string _result = JniHelper.CallStatic<string>(_bridgeClassName, "setTargetTypes___FindCommunityActivityMessagesCommand_AddressType", new object[] { GetObjectId(), _targetTypes });
            FindCommunityActivityMessagesCommand _ret = JsonHelper.Deserialize<FindCommunityActivityMessagesCommand>(_result);
            return _ret;
        }

        public List<AddressType> getTargetTypes()
        {
            string _result = JniHelper.CallStatic<string>(_bridgeClassName, "getTargetTypes___AddressType", new object[] { GetObjectId() });
            List<AddressType> _ret = JsonHelper.Deserialize<List<AddressType>>(_result);
            return _ret;
        }

        public FindCommunityActivityMessagesCommand addTargetIds(AddressType targetType, List<string> targetIds)
        {
            int _targetType = SerializationHelper.Serialize<AddressType>(targetType);
            string _targetIds = JsonHelper.Serialize(targetIds);
            // The target type is sent as an int and the ids as a JSON list, as for source ids.
            string _result = JniHelper.CallStatic<string>(_bridgeClassName, "addTargetIds___FindCommunityActivityMessagesCommand_AddressType_String", new object[] { GetObjectId(), _targetType, _targetIds });
            FindCommunityActivityMessagesCommand _ret = JsonHelper.Deserialize<FindCommunityActivityMessagesCommand>(_result);
            return _ret;
        }

        public FindCommunityActivityMessagesCommand setTargetIds(AddressType targetType, List<string> targetIds)
        {
            int _targetType = SerializationHelper.Serialize<AddressType>(targetType);
            string _targetIds = JsonHelper.Serialize(targetIds);
            string _result = JniHelper.CallStatic<string>(_bridgeClassName, "setTargetIds___FindCommunityActivityMessagesCommand_AddressType_String", new object[] { GetObjectId(), _targetType, _targetIds });
            FindCommunityActivityMessagesCommand _ret = JsonHelper.Deserialize<FindCommunityActivityMessagesCommand>(_result);
            return _ret;
        }

        public List<string> getTargetIds(AddressType targetType)
        {
            int _targetType = SerializationHelper.Serialize<AddressType>(targetType);
            // Returns the target ids for one address type, decoded from the JSON reply.
            string _result = JniHelper.CallStatic<string>(_bridgeClassName, "getTargetIds___String_AddressType", new object[] { GetObjectId(), _targetType });
            List<string> _ret = JsonHelper.Deserialize<List<string>>(_result);
            return _ret;
        }

        public void execute()
        {
            // Uses the CallStatic overload without a return type, so no BridgeResult is decoded
            // here, unlike in validate. The callback id registered by setCallback is the link back
            // to C#.
            JniHelper.CallStatic(_bridgeClassName, "execute___Void", new object[] { GetObjectId() });
        }

        public FindCommunityActivityMessagesCommand setCallbackContext(CallbackContext callbackContext)
        {
            // The context is sent as JSON. It is the same CallbackContext type that the callback
            // proxies decode when a result arrives.
            string _callbackContext = JsonHelper.Serialize(callbackContext);
            string _result = JniHelper.CallStatic<string>(_bridgeClassName, "setCallbackContext___FindCommunityActivityMessagesCommand_CallbackContext", new object[] { GetObjectId(), _callbackContext });
            FindCommunityActivityMessagesCommand _ret = JsonHelper.Deserialize<FindCommunityActivityMessagesCommand>(_result);
            return _ret;
        }

        public CallbackContext getCallbackContext()
        {
            string _result = JniHelper.CallStatic<string>(_bridgeClassName, "getCallbackContext___CallbackContext", new object[] { GetObjectId() });
            CallbackContext _ret = JsonHelper.Deserialize<CallbackContext>(_result);
            return _ret;
        }

        public void validate()
        {
            // The reply is a BridgeResult. If it carries an exception, that exception is thrown.
            // Otherwise the method returns with no value, so a normal return means the native
            // check raised nothing.
            string _result = JniHelper.CallStatic<string>(_bridgeClassName, "validate___void", new object[] { GetObjectId() });
            BridgeResult<object> _bridge_ret = JsonHelper.DeserializeBridgeResult<object>(_result);
            if (_bridge_ret.Kind == BridgeResult<object>.Type.Exception)
                throw _bridge_ret.Exception;
        }
    }
}
