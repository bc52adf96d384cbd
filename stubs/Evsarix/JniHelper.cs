// Stand-in for the Evsarix bridge's JniHelper: a static call into a native bridge class, answered by the device
// stand-in (Evsarix.Bridge.Impl.Device) in place of the Java side.
using Evsarix.Bridge.Impl;

namespace Evsarix.Bridge
{
    public static class JniHelper
    {
        public static T CallStatic<T>(string className, string methodName, params object[] args)
        {
            object reply = Device.CallStatic(className, methodName, args ?? new object[0], typeof(T));
            return reply == null ? default(T) : (T)reply;
        }

        public static void CallStatic(string className, string methodName, params object[] args)
        {
            Device.CallStatic(className, methodName, args ?? new object[0], typeof(void));
        }
    }
}
