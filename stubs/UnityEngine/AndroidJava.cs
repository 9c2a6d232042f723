// Stand-in for the Unity engine's AndroidJavaObject and AndroidJavaClass. A Java class is found by
// its name among the phone side's stand-ins in stubs/Android, and a call by its method's name and
// argument count, as JNI would; a method that the Java side lacks throws, as on a phone.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly object target;
        readonly Type type;

        internal AndroidJavaObject(object target, Type type)
        {
            this.target = target;
            this.type = type;
        }

        public void Call(string methodName, params object[] args) => Invoke(target, methodName, args);
        public void CallStatic(string methodName, params object[] args) => Invoke(null, methodName, args);

        public T GetStatic<T>(string fieldName)
        {
            var value = type.GetField(fieldName).GetValue(null);
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(value, value.GetType()) : (T)value;
        }

        void Invoke(object on, string methodName, object[] args)
        {
            var method = type.GetMethods().FirstOrDefault(m => m.Name == methodName && m.IsStatic == (on == null) && m.GetParameters().Length == args.Length)
                ?? throw new Exception("java.lang.NoSuchMethodError: " + type.FullName + "." + methodName + " with " + args.Length + " arguments");
            Engine.Print("phone: " + methodName + "(" + string.Join(", ", args.Select(a => a is string s ? "\"" + s + "\"" : a is bool b ? (b ? "true" : "false") : a)) + ")");
            method.Invoke(on, args.Select(a => a is AndroidJavaObject j ? j.target : a).ToArray());
        }

        public override string ToString() => target.ToString();
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(null, typeof(AndroidJavaClass).Assembly.GetType(className)
            ?? throw new Exception("java.lang.ClassNotFoundException: " + className)) { }
    }
}
