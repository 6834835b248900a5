// Stand-in for the Unity engine's Android bridge (AndroidJavaClass, AndroidJavaObject): there is
// no Android, so each call is printed with its arguments, a long string by its length.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A Java object by name.
    /// </summary>
    public class AndroidJavaObject
    {
        private readonly string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            List<string> shown = new List<string>();
            foreach (object arg in args)
            {
                string text = string.Empty + arg;
                shown.Add(text.Length > 40 ? "<string of " + text.Length + " chars>" : text);
            }
            Console.WriteLine("Android: " + className + "." + methodName + "(" + string.Join(", ", shown) + ")");
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return (FieldType)(object)new AndroidJavaObject(className + "." + fieldName);
        }
    }

    /// <summary>
    /// A Java class by name.
    /// </summary>
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
            : base(className)
        {
        }
    }
}
