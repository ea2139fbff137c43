// Stand-in for Unity's Java bridge: there is no Java VM, so each call is logged as class.method(args) and answers a new handle or the default.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly string _className;

        internal AndroidJavaObject(string className) { _className = className; }

        public T Call<T>(string methodName, params object[] args) { return Answer<T>(methodName, args); }

        public void Dispose() { }

        public override string ToString() { return _className; }

        internal T Answer<T>(string member, object[] args)
        {
            Debug.Log(_className + "." + member + "(" + string.Join(", ", args) + ")");
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(_className + "." + member);
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public void CallStatic(string methodName, params object[] args) { Answer<object>(methodName, args); }

        public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>(methodName, args); }

        public T GetStatic<T>(string fieldName) { return Answer<T>(fieldName, new object[0]); }
    }
}
