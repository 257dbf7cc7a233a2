// Stand-in for the Android side (AndroidJavaClass, AndroidJavaObject and Handheld in UnityEngine): the app's
// Android activity with its ad network. Each call is printed with its arguments and returns the default value;
// Android's answers come back as messages to named GameObjects, sent through the host.
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public T GetStatic<T>(string fieldName) =>
            typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + fieldName) : default;

        public void Call(string methodName, params object[] args) => Print(methodName, args);

        public T Call<T>(string methodName, params object[] args)
        {
            Print(methodName, args);
            return default;
        }

        static void Print(string methodName, object[] args) =>
            Console.WriteLine("android> " + methodName + "(" + string.Join(", ", args.Select(a => Convert.ToString(a, CultureInfo.InvariantCulture))) + ")");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public static class Handheld
    {
        public static void Vibrate() => Console.WriteLine("android> vibrate()");
    }
}
