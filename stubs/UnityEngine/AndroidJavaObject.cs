// Stand-in for UnityEngine.AndroidJavaObject: a reference to a Java object of the Android runtime.
// This is a desktop platform with no Android runtime, so every member throws.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected AndroidJavaObject()
        {
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            throw new NotSupportedException("no Android runtime here");
        }

        public void Call(string methodName, params object[] args)
        {
            throw new NotSupportedException("no Android runtime here");
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            throw new NotSupportedException("no Android runtime here");
        }

        public void Dispose()
        {
            throw new NotSupportedException("no Android runtime here");
        }
    }
}
