// Stand-in for the Android bridge (AndroidJavaClass/AndroidJavaObject). The platform SDK is a sign-in
// service and is not rebuilt: each call is printed as "[android] method args"; the platform's answers
// come from the host (the Player's "android" command), as UnitySendMessage would bring them.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log(("[android] " + methodName + " " + string.Join(" ", args)).TrimEnd());
        }

        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + fieldName);
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
