// Stand-in for the Firebase analytics service (no network here): events are printed.
namespace Firebase
{
}

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static bool CollectionEnabled { get; private set; }

        public static void SetAnalyticsCollectionEnabled(bool enabled) => CollectionEnabled = enabled;

        public static void LogEvent(string name) => UnityEngine.Engine.Log("Analytics " + name);

        public static void LogEvent(string name, string parameterName, long parameterValue) =>
            UnityEngine.Engine.Log("Analytics " + name + " " + parameterName + "=" + parameterValue);
    }
}
