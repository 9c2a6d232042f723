// Stand-in for Umeng's game analytics on the phone side (com.umeng.analytics.game.UMGameAgent), and
// for its Unity plug-in's namespaces UMGameAnalyticsLibForAndroid and UMGAL. Analytics is a service
// that is not rebuilt: AndroidJavaObject prints each call that reaches it.
namespace com.umeng.analytics.game
{
    public class UMGameAgent
    {
        public static void init(object context) { }
        public static void startLevel(string level) { }
        public static void onResume(object context) { }
        public static void onResume(object context, string appKey, string channel) { }
        public static void onPause(object context) { }
        public static void onKillProcess(object context) { }
    }
}

namespace UMGameAnalyticsLibForAndroid
{
    public static class UMGameAnalyticsTool
    {
        /// <summary>The plug-in keeps the agent class for calls of its own, which this project never makes.</summary>
        public static void Init(UnityEngine.AndroidJavaClass agent) { }
    }
}

namespace UMGAL
{
    // The scripts name this namespace but use nothing in it.
    internal static class Namespace { }
}
