// Stands in for the engine's Java bridge (AndroidJavaClass / AndroidJavaObject): a Java class name
// resolves to the C# stand-in class of the same full name in stubs/Android, and calls go to its
// members by name through reflection.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
        protected Type type;
        protected object target;

        internal AndroidJavaObject(object target) { this.target = target; type = target.GetType(); }
        protected AndroidJavaObject() { }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            MemberInfo m = (MemberInfo)type.GetField(fieldName, Any) ?? type.GetProperty(fieldName, Any)
                ?? throw new MissingFieldException(type.FullName, fieldName);
            object v = m is FieldInfo f ? f.GetValue(null) : ((PropertyInfo)m).GetValue(null);
            return Convert<FieldType>(v);
        }

        public void Call(string methodName, params object[] args) => Invoke(methodName, args);
        public ReturnType Call<ReturnType>(string methodName, params object[] args) => Convert<ReturnType>(Invoke(methodName, args));

        object Invoke(string methodName, object[] args)
        {
            args ??= new object[0];
            // Overloads are chosen by name and argument count only, first match winning; the real
            // bridge picks a Java signature from the arguments' types.
            MethodInfo m = type.GetMethods(Any).FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length)
                ?? throw new MissingMethodException(type.FullName, methodName);
            try { return m.Invoke(m.IsStatic ? null : target, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        static T Convert<T>(object v)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)(v == null ? null : new AndroidJavaObject(v));
            return (T)v;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            // A missing class throws TypeLoadException here, where the engine throws
            // AndroidJavaException.
            type = typeof(AndroidJavaClass).Assembly.GetType(className) ?? throw new TypeLoadException("java.lang.ClassNotFoundException: " + className);
        }
    }
}
