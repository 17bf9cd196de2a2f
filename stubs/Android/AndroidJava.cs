// Stand-in for Unity's Android Java bridge (AndroidJavaClass, AndroidJavaObject, AndroidJavaRunnable).
// There is no Java VM here: the game's own platform checks keep it off these paths; a call that
// reaches one anyway fails as a missing class would.
using System;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) => throw Missing(className);
        internal static Exception Missing(string className) => new InvalidOperationException("No Java VM: " + className);
        public void Call(string methodName, params object[] args) => throw Missing(methodName);
        public T Call<T>(string methodName, params object[] args) => throw Missing(methodName);
        public void CallStatic(string methodName, params object[] args) => throw Missing(methodName);
        public T CallStatic<T>(string methodName, params object[] args) => throw Missing(methodName);
        public T Get<T>(string fieldName) => throw Missing(fieldName);
        public T GetStatic<T>(string fieldName) => throw Missing(fieldName);
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
