// Stand-in for Firebase.Analytics (Firebase SDK): events are recorded in Logged and printed, nothing is sent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static string ParameterLevel { get { return "level"; } }
        public static string EventLevelUp { get { return "level_up"; } }

        // Every event as "Name(param=value, ...)", oldest first.
        public static List<string> Logged = new List<string>();

        public static void LogEvent(string name) { LogEvent(name, new Parameter[0]); }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            string entry = name + "(" + string.Join(", ", parameters.Select(p => p.Name + "=" + p.Value)) + ")";
            Logged.Add(entry);
            Console.WriteLine("Analytics: " + entry);
        }

        public static void Reset() { Logged.Clear(); }
    }
}
