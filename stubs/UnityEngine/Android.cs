// Stand-in for the Unity engine's Android bridge: a Java class is answered by the C# stand-in in
// UnityEngine.Android named after the class's last segment, and replies go back through
// UnitySendMessage.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly object _instance;

        public AndroidJavaObject(string className, params object[] args)
        {
            var type = typeof(AndroidJavaObject).Assembly.GetType("UnityEngine.Android." + className.Substring(className.LastIndexOf('.') + 1));
            if (type == null)
            {
                throw new Exception("java.lang.ClassNotFoundException: " + className);
            }
            _instance = Activator.CreateInstance(type, args);
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args) => (T)Invoke(methodName, args);

        object Invoke(string methodName, object[] args)
        {
            try
            {
                // In this stub, a method the C# class lacks ends in a NullReferenceException,
                // where Unity throws AndroidJavaException for a missing Java method.
                return _instance.GetType().GetMethod(methodName).Invoke(_instance, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }
    }
}

namespace UnityEngine.Android
{
    public static class UnityPlayer
    {
        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            var target = GameObject.Find(objectName);
            if (target == null)
            {
                Debug.LogError("UnitySendMessage: no object " + objectName);
                return;
            }
            target.SendMessage(methodName, message);
        }
    }
}
