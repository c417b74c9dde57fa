// Stand-in for the Android side, a host that cannot run here, behind Unity's Java bridge
// (UnityEngine.AndroidJavaClass and AndroidJavaObject). Every call is recorded with its arguments in
// Received; Call<T> answers from Answers, which the host's part fills, and gives default(T) for a
// method with no answer.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>
        /// The calls that the Android side received, in order: method name and arguments.
        /// </summary>
        public static List<KeyValuePair<string, object[]>> Received = new List<KeyValuePair<string, object[]>>();

        /// <summary>
        /// The Android side's answers by method name.
        /// </summary>
        public static Dictionary<string, object> Answers = new Dictionary<string, object>();

        public void Call(string methodName, params object[] args)
        {
            Received.Add(new KeyValuePair<string, object[]>(methodName, args));
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Received.Add(new KeyValuePair<string, object[]>(methodName, args));
            object answer;
            if (Answers.TryGetValue(methodName, out answer))
            {
                return (T)answer;
            }
            return default(T);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }

        /// <summary>
        /// Every static field is the one Android activity here.
        /// </summary>
        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new()
        {
            return new T();
        }
    }
}
