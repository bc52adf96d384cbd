// Stand-in for the Evsarix bridge base types: BridgeObject (a C# proxy holding a native handle), its ObjectId, the
// BridgeObjectInfo tag naming the native class, and BridgeResult (a native reply that holds a value or an exception).
using System;

namespace Evsarix.Bridge
{
    /// <summary>The handle of a native object; it crosses the bridge as the first argument of instance calls.</summary>
    public struct ObjectId
    {
        internal readonly long value;

        ObjectId(long value)
        {
            this.value = value;
        }

        public static explicit operator ObjectId(long value)
        {
            return new ObjectId(value);
        }

        public override string ToString()
        {
            return value.ToString();
        }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class BridgeObjectInfoAttribute : Attribute
    {
        public string NativeClass { get; set; }
    }

    public class BridgeObject
    {
        ObjectId objectId;

        protected BridgeObject(ObjectId objectId)
        {
            this.objectId = objectId;
        }

        protected BridgeObject(long objectId) : this((ObjectId)objectId)
        {
        }

        protected void Init(long objectId)
        {
            this.objectId = (ObjectId)objectId;
        }

        protected void Init(ObjectId objectId)
        {
            this.objectId = objectId;
        }

        public ObjectId GetObjectId()
        {
            return objectId;
        }
    }

    public class BridgeResult<T>
    {
        public enum Type
        {
            Value,
            Exception
        }

        internal BridgeResult(Type kind, T value, EvsarixException exception)
        {
            Kind = kind;
            Value = value;
            Exception = exception;
        }

        public Type Kind { get; }

        public T Value { get; }

        public EvsarixException Exception { get; }
    }
}
