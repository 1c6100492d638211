// Stand-in for Unity's Android bridge: the Java class is the C# class of the same full name,
// called by reflection. An unknown class throws, as on a device without the plug-in.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected Type type;
        protected object instance;

        protected AndroidJavaObject()
        {
        }

        internal AndroidJavaObject(object instance)
        {
            this.instance = instance;
            type = instance.GetType();
        }

        protected static object Invoke(Type type, object target, string method, object[] args)
        {
            MethodInfo m = type.GetMethod(method, (target == null ? BindingFlags.Static : BindingFlags.Instance) | BindingFlags.Public);
            if (m == null)
                throw new Exception("java.lang.NoSuchMethodError: " + method);
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        protected static T Wrap<T>(object result)
        {
            // A null result is wrapped too, so the constructor throws, whereas Unity returns null
            // for a null Java object.
            if (typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject(result);
            return (T)result;
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Wrap<T>(Invoke(type, instance, methodName, args));
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(type, instance, methodName, args);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                type = type ?? a.GetType(className);
            // This throws a plain Exception, where Unity throws AndroidJavaException.
            if (type == null)
                throw new Exception("java.lang.ClassNotFoundException: " + className);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Wrap<T>(Invoke(type, null, methodName, args));
        }
    }
}
