// Stand-in for the phone side of the Android build: UnityPlayer and its current activity, with the
// methods the scripts call in the forms they call them. Share, feedback and the game hall are
// services that are not rebuilt: AndroidJavaObject prints each call that reaches them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static UnityPlayerActivity currentActivity = new UnityPlayerActivity();

        public static void UnitySendMessage(string gameObject, string methodName, string message) =>
            GameObject.Find(gameObject)?.SendMessage(methodName, message);
    }

    public class UnityPlayerActivity
    {
        bool shareReady;
        readonly List<string> scores = new List<string>();

        public override string ToString() => "currentActivity";

        public void initShare(string appKey, string title, string content, string url, bool useQQ, bool useWeixin, bool useWeibo) => shareReady = true;

        /// <summary>Answers the game, as the share dialog does when it closes.</summary>
        public void openShare(string content, string title) =>
            UnityPlayer.UnitySendMessage("EasySDK", shareReady ? "ShareCallBack" : "ShareCallBackFailed", "");

        public void ShowFeedback() { }
        public void SSWInit(string appId, string secret) { }
        public void initSSWAD(string appId, string name) { }
        public void exitSSW() => Application.Quit();
        public void SSWUpdateScore(string score) => scores.Add(score);
        public void SSWShowRank() => SSWShowRank(true, "");
        public void SSWShowRank(bool order) => SSWShowRank(order, "");

        /// <summary>Lists the reported scores, lowest first when order is true, else highest first.</summary>
        public void SSWShowRank(bool order, string mode)
        {
            var ranked = order ? scores.OrderBy(float.Parse) : scores.OrderByDescending(float.Parse);
            Engine.Print("phone: ranking " + mode + ": " + string.Join(", ", ranked));
        }
    }
}
