/*
 * Wraps the analytics agent Java class with static calls that pass the current Android activity.
 * The class and activity handles sit in a nested holder that loads them on first use, so the first
 * access to Agent or Context pays that cost, and any failure in loading surfaces there.
 */
using UnityEngine;
using UMGameAnalyticsLibForAndroid;

public class UmengController
{

    public static string channel = null;
    public static void InitUmeng(string appkey)
    {
        // InitUmeng sets channel before anything reads it; later onResume calls send this value,
        // and before this call it is null.
        channel = "xiaomi";
        UMGameAgentInit();
        Agent.CallStatic("startLevel", "Game");
    }

	public static void UmengFeedBack()
	{
        AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jc = jo.GetStatic<AndroidJavaObject>("currentActivity");
        jc.Call("ShowFeedback");
	}


	private static class SingletonHolder
	{
		public static AndroidJavaClass instance_mobclick;
		public static AndroidJavaObject instance_context;



		/// <summary>
		/// Runs once, on the first access to a holder field, as C# guarantees for an explicit
		/// static constructor.
		/// </summary>
		static SingletonHolder()
		{
            instance_mobclick = new AndroidJavaClass("com.umeng.analytics.game.UMGameAgent");
            UMGameAnalyticsTool.Init(instance_mobclick);
			// The using block releases the UnityPlayer class handle; the activity object it
			// returned stays held.
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				instance_context = jc.GetStatic<AndroidJavaObject>("currentActivity");
			}

		}
    }

    protected static AndroidJavaClass Agent
    {
        get
        {
            return SingletonHolder.instance_mobclick;
        }
    }

    protected static AndroidJavaObject Context
    {
        get
        {
            return SingletonHolder.instance_context;
        }
    }

    public static void UMGameAgentInit()
    {
        Agent.CallStatic("init", Context);
    }

    public static void onResume()
    {
        Agent.CallStatic("onResume", Context);
    }

    public static void onResume(string appkey, string channelId)
    {
        Agent.CallStatic("onResume", Context, appkey, channelId);
    }

    public static void onPause()
    {
        Agent.CallStatic("onPause", Context);
    }

    public static void onKillProcess()
	{
        Agent.CallStatic("onKillProcess", Context);
	}

}
