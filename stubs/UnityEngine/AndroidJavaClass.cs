// Stand-in for UnityEngine.AndroidJavaClass: a Java class of the Android runtime, by name.
// This is a desktop platform with no Android runtime, so it cannot be made.
using System;

namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            throw new NotSupportedException("no Android runtime here");
        }
    }
}
