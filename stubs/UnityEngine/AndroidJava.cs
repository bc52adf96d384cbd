// Stand-in for UnityEngine.AndroidJavaObject / AndroidJavaClass / AndroidJavaProxy: the Java side is the device
// stand-in, which knows the few Java classes and members the game calls (the activity's installed packages, which hold
// only this app; the Evsarix internals' geo IP country; the power core camera scan, which sees the toy whose SKU is
// written in toy.txt in the data folder, none when there is no file, and answers the named object's method with that SKU,
// empty when it found none, on the next frame as UnitySendMessage does); any other member throws as a missing Java
// method would.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal readonly string className;
        readonly object value;

        internal AndroidJavaObject(string className, object value)
        {
            this.className = className;
            this.value = value;
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return (T)Answer(this, methodName, args);
        }

        public T Get<T>(string fieldName)
        {
            return (T)Answer(this, fieldName, null);
        }

        // The stand-in holds no Java reference, so there is nothing to release.
        public void Dispose() { }

        static object Answer(AndroidJavaObject target, string member, object[] args)
        {
            switch (target.className + "." + member)
            {
                case "com.unity3d.player.UnityPlayer.currentActivity":
                    return new AndroidJavaObject("android.app.Activity", null);
                case "android.app.Activity.getPackageManager":
                    return new AndroidJavaObject("android.content.pm.PackageManager", null);
                case "android.content.pm.PackageManager.getInstalledPackages":
                    return new AndroidJavaObject("java.util.List", new List<AndroidJavaObject> { new AndroidJavaObject("android.content.pm.PackageInfo", Application.identifier) });
                case "java.util.List.size":
                    return ((List<AndroidJavaObject>)target.value).Count;
                case "java.util.List.get":
                    return ((List<AndroidJavaObject>)target.value)[(int)args[0]];
                case "android.content.pm.PackageInfo.packageName":
                    return target.value;
                case "evsarix.android.impl.EvsarixInternal.getInstance":
                    return new AndroidJavaObject("evsarix.android.impl.EvsarixInternal", null);
                case "evsarix.android.impl.EvsarixInternal.getEvsarixContext":
                    return new AndroidJavaObject("evsarix.android.impl.EvsarixContext", null);
                case "evsarix.android.impl.EvsarixContext.getGeoIpLocation":
                    return new AndroidJavaObject("evsarix.android.GeoIpLocation", null);
                case "evsarix.android.GeoIpLocation.getCountry":
                    return Evsarix.Analytics.GeoIpLocation.Current.getCountry();
                case "com.calvinor.powercore.PowerCoreScanner.startScan":
                    string toy = System.IO.Path.Combine(Application.persistentDataPath, "toy.txt");
                    GameObject receiver = GameObject.Find((string)args[0]);
                    receiver.GetComponent<MonoBehaviour>().StartCoroutine(SendLater(receiver, (string)args[1], System.IO.File.Exists(toy) ? System.IO.File.ReadAllText(toy).Trim() : string.Empty));
                    return null;
                default:
                    throw new MissingMemberException(target.className, member);
            }
        }

        static System.Collections.IEnumerator SendLater(GameObject receiver, string method, string message)
        {
            yield return null;
            receiver.SendMessage(method, message);
        }

        internal static object Static(string className, string member, object[] args)
        {
            return Answer(new AndroidJavaObject(className, null), member, args);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, null)
        {
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)Static(className, methodName, args);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Static(className, methodName, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)Static(className, fieldName, null);
        }
    }

    /// <summary>A C# object that stands for a Java interface; the Java side calls its Invoke.</summary>
    public class AndroidJavaProxy
    {
        internal readonly string javaInterface;

        public AndroidJavaProxy(string javaInterface)
        {
            this.javaInterface = javaInterface;
        }

        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            throw new MissingMethodException(javaInterface, methodName);
        }
    }
}
