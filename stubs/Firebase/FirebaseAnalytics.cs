// Stand-in for Firebase Analytics: each call logs one line.
using System.Linq;
using UnityEngine;

namespace Firebase.Analytics
{
    public class Parameter
    {
        readonly string name;
        readonly object value;

        public Parameter(string parameterName, string parameterValue) { name = parameterName; value = parameterValue; }

        public Parameter(string parameterName, long parameterValue) { name = parameterName; value = parameterValue; }

        public Parameter(string parameterName, double parameterValue) { name = parameterName; value = parameterValue; }

        public override string ToString() { return name + "=" + value; }
    }

    public static class FirebaseAnalytics
    {
        public const string EventLogin = "login";

        /// <summary>
        /// Calls here only write to the Unity log, while the Firebase SDK uploads events and user
        /// properties to Analytics.
        /// </summary>
        public static void LogEvent(string name) { Debug.Log("Firebase event " + name); }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            Debug.Log("Firebase event " + name + " {" + string.Join(", ", parameters.Select(p => p.ToString())) + "}");
        }

        public static void SetUserProperty(string name, string property) { Debug.Log("Firebase user property " + name + "=" + property); }
    }
}
