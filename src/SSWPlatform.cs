/*
 * Calls named Java methods on the current Android activity for setup, exit, score reporting and
 * the rank screen. Each method fetches UnityPlayer.currentActivity anew and passes its arguments
 * straight through, so the activity must define a method with the same name and argument types.
 */
using UnityEngine;

public class SSWPlatform
{

	public static void InitSSW(string appid, string secret)
	{

		AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jc = jo.GetStatic<AndroidJavaObject>("currentActivity");
		jc.Call("SSWInit", appid, secret);
	}

	public static void InitSSWADS(string appid)
	{
		AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jc = jo.GetStatic<AndroidJavaObject>("currentActivity");
		// Besides the app ID, the Java side always receives this fixed label as a second string.
		jc.Call("initSSWAD", appid, "游戏大厅");
	}

	public static void ExitSSWADS()
	{
		AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jc = jo.GetStatic<AndroidJavaObject>("currentActivity");
		jc.Call("exitSSW");
	}


	public static void ReportScore(string score)
	{

		AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jc = jo.GetStatic<AndroidJavaObject>("currentActivity");
		jc.Call("SSWUpdateScore", score);
	}


	public static void ShowRank()
	{

		AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jc = jo.GetStatic<AndroidJavaObject>("currentActivity");
		jc.Call("SSWShowRank");
	}

	/// <summary>
	/// The ShowRank overloads differ only in their arguments, so the Java side picks its
	/// SSWShowRank by argument count and types.
	/// </summary>
	public static void ShowRank(bool order)
	{

		AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jc = jo.GetStatic<AndroidJavaObject>("currentActivity");
		jc.Call("SSWShowRank", order);
	}

	public static void ShowRank(bool order ,string mode)
	{
		AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jc = jo.GetStatic<AndroidJavaObject>("currentActivity");
		jc.Call("SSWShowRank",order,mode);
	}
}
