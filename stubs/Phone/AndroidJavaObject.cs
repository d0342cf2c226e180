// Stand-in for Unity's AndroidJavaClass / AndroidJavaObject: the calls go to UnityStandIn.Phone, which answers as the phone.
using System;
using UnityStandIn;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>
        /// Constructor arguments are dropped and Dispose frees nothing, unlike Unity, which passes
        /// them to the Java constructor and releases the Java reference.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        internal string className { get; private set; }

        public void Call(string methodName, params object[] args) { Phone.Answer(className, methodName, args); }
        public ReturnType Call<ReturnType>(string methodName, params object[] args) { return Phone.As<ReturnType>(Phone.Answer(className, methodName, args)); }
        public void CallStatic(string methodName, params object[] args) { Phone.Answer(className, methodName, args); }
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return Phone.As<ReturnType>(Phone.Answer(className, methodName, args)); }
        public FieldType Get<FieldType>(string fieldName) { return Phone.As<FieldType>(Phone.Answer(className, fieldName, null)); }
        public FieldType GetStatic<FieldType>(string fieldName) { return Phone.As<FieldType>(Phone.Answer(className, fieldName, null)); }
        public void SetStatic<FieldType>(string fieldName, FieldType val) { Phone.Answer(className, fieldName, new object[] { val }); }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
