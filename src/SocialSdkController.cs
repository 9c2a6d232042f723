/*
 * Forwards share setup and share requests to Java methods on the current Android activity.
 */
using UnityEngine;

public class SocialSdkController
{

    public static void InitSocial(string umengAppKey, string title, string content, string url, bool useQQ, bool useWeixin, bool useWeibo)
    {
        object[] objarr = { umengAppKey, title, content, url, useQQ, useWeixin, useWeibo };

        AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jc = jo.GetStatic<AndroidJavaObject>("currentActivity");
        // The array fills Call's params argument, so initShare receives seven separate arguments,
        // with the three flags as booleans.
        jc.Call("initShare", objarr);
    }

    public static void OpenShare(string shareContent, string shareTitle)
    {
        Debug.Log(shareTitle);

        AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jc = jo.GetStatic<AndroidJavaObject>("currentActivity");
        jc.Call("openShare", shareContent, shareTitle);
    }

    public static void OpenShare(string shareContent)
    {
        // Sends an empty title rather than null to the two-argument Java method.
        OpenShare(shareContent, string.Empty);
    }
}
