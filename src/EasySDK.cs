/*
 * Keeps one persistent EasySDK object and routes the game's share, feedback and exit requests from
 * its static Call methods to UmengController, SocialSdkController and SSWPlatform, which call into
 * the Android activity. On Start it initialises analytics, then the share setup, then
 * SSWPlatform.InitSSWADS with the keys set in the inspector, and it reports pause, resume and quit
 * to analytics. SSWSdkConfig takes another path: it writes those keys into the Android manifest
 * and the iOS parameters header under Application.dataPath.
 */
using UnityEngine;
using System.Runtime.InteropServices; //DllImport

public class EasySDK : MonoBehaviour
{
    private static EasySDK instance = null;
    public static EasySDK Instance
    {
        get
        {
            // Looks for an existing EasySDK in the scene first and only builds a new GameObject
            // when none is found, so this getter never returns null.
            if (EasySDK.instance == null)
            {
                EasySDK.instance = (EasySDK)FindObjectOfType(typeof(EasySDK));
                if (EasySDK.instance == null)
                {
                    GameObject singleton = new GameObject("EasySDK");
                    EasySDK.instance = singleton.AddComponent<EasySDK>();

                }
            }
            return EasySDK.instance;
        }
    }
    public Texture2D shareimg;

    /// <summary>
    /// "__Internal" binds these to native functions linked into the app binary itself, as on iOS.
    /// </summary>
    [DllImport("__Internal")]
    public static extern void _umengShare(string shareContent);

    [DllImport("__Internal")]
    public static extern void _umengFeedBack();

    [DllImport("__Internal")]
    public static extern void _initAds(int adsPoint);

    [DllImport("__Internal")]
    public static extern void _showAds();

    [DllImport("__Internal")]
    public static extern void _hideAds();

    [DllImport("__Internal")]
    public static extern void _purchases(string productID);

	#region iOS / Android 配置信息
	
	#region 友盟
	/// <summary>
	/// 友盟的应用ID
	/// </summary>
    public string umengAppKey = "YOUR_UMENG_APP_KEY";


    #endregion

    #region 社交分享

    /// <summary>
    /// 是否开启QQ社交分享
    /// </summary>
    public bool shareUseQQ = true;

    /// <summary>
    /// 是否开启微信社交分享
    /// </summary>
    public bool shareUseWeixin = true;

    /// <summary>
    /// 是否开启微博社交分享
    /// </summary>
    public bool shareUseWeibo = true;

    /// <summary>
    /// 微信的AppId
    /// </summary>
	public string weixinAppId = "YOUR_WEIXIN_APP_ID"; 
	
	/// <summary>
	/// 微信的AppSecret
	/// </summary>
	public string weixinAppSecret = "YOUR_WEIXIN_APP_SECRET";
	
	/// <summary>
	/// qq的AppID
	/// </summary>
	public string qqAppId = "YOUR_QQ_APP_ID";

	/// <summary>
	/// qq的应用密钥
	/// </summary>
	public string qqAppSecret = "YOUR_QQ_APP_SECRET";

	/// <summary>
	/// 默认分享的标题
	/// </summary>
	public string shareTitle = "分享标题";

	/// <summary>
	/// 默认分享的内容
	/// </summary>
	private string shareContent = "分享内容";

	/// <summary>
	/// 分享的Url
	/// </summary>
	public string shareUrl = "http://www.sharesite.example";

    #endregion

    #region 广告
    /// <summary>
    /// Mogo的Key
    /// </summary>
    private string adsMogoKey = "YOUR_ADSMOGO_KEY";

	#endregion

	#endregion

	/// <summary>
	/// The state the last pause callback reported.
	/// </summary>
	private bool isPause = true;


    /// <summary>
    /// Empty unless set in the inspector; Start passes it to SSWPlatform.InitSSWADS.
    /// </summary>
    public string sswAppId = string.Empty;
    
    public string sswAppkey = string.Empty;

	
	void Awake()
    {
        Debug.Log("awake+++++++EasySDK");
        // The first instance to wake keeps itself across scene loads; any later copy destroys its
        // own GameObject.
        if (EasySDK.instance == null)
        {
            EasySDK.instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else if (EasySDK.instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
    }

	// Use this for initialization
	void Start ()
	{
        // InitUmeng must run before onResume because it fills UmengController.channel, which
        // onResume passes along; with the order swapped the channel sent would be null.
        UmengController.InitUmeng(umengAppKey);
		UmengController.onResume(umengAppKey, UmengController.channel);
		SocialSdkController.InitSocial(umengAppKey, shareTitle, shareContent, shareUrl, shareUseQQ, shareUseWeixin, shareUseWeibo);
        SSWPlatform.InitSSWADS(sswAppId);
	}

	/// <summary>
	/// The engine says whether the app is paused, once as it starts and then on each change.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
        // True sends onPause to analytics; false sends onResume with the same key and channel as
        // Start.
        isPause = pauseStatus;
        if (isPause)
        {
            UmengController.onPause();
        }
        else
        {
            UmengController.onResume(umengAppKey, UmengController.channel);
        }
	}

	void OnApplicationQuit()
	{
		UmengController.onKillProcess ();
	}

    #region OC 调 Unity

    /// <summary>
    /// 打开社交分享
    /// </summary>
    private void UmengShare(string shareContent)
    {
        SocialSdkController.OpenShare(shareContent);
    }

    /// <summary>
    /// 打开社交分享，并指定标题
    /// </summary>
    private void UmengShare(string shareContent,string shareTitle)
    {
        SocialSdkController.OpenShare(shareContent, shareTitle);
    }

	/// <summary>
	/// Umeng的用户反馈
	/// </summary>
	private void UmengFeedBack()
	{
		UmengController.UmengFeedBack ();
	}

	private void ExitSSW()
	{
		SSWPlatform.ExitSSWADS ();
	}


	#endregion
	
	#region Android调用unity
    /// <summary>
    /// The static Call methods read the instance field, not the Instance property, so they need an
    /// EasySDK that has already run Awake; otherwise instance is null and the call throws.
    /// </summary>
    public static void CallShare(string shareContent)
    {
        instance.UmengShare(shareContent);
    }

    /// <summary>
    /// This overload passes the title through; the one-argument form ends up sending an empty
    /// title.
    /// </summary>
    public static void CallShare(string shareContent,string shareTitle)
    {
        instance.UmengShare(shareContent, shareTitle);
    }

	public static void CallFeedBack()
	{
		instance.UmengFeedBack ();
	}

    public static void CallInitAds(int adsPoint)
    {
    }

	public static void CallShowAds()
	{
	}

	public static void CallHideAds()
	{
	}

	/// <summary>
	/// 购买商品
	/// </summary>
	public static void CallPurchases(string productID)
	{
	}
	#endregion

	#region Unity调用

	/// <summary>
	/// 社交分享默认设置
	/// </summary>
	public void SSWSdkConfig(string orientationStr)
	{
        // The Android step runs first; if its manifest file is missing, File.OpenText throws and
        // the iOS header is never written.
        SDKUtil.AndriodConfig(this.shareimg, umengAppKey, weixinAppId, weixinAppSecret, qqAppId, qqAppSecret,orientationStr);
        SDKUtil.IOSConfig(umengAppKey, weixinAppId, weixinAppSecret, qqAppId, qqAppSecret, shareTitle, shareUrl, adsMogoKey);
	}

    /// <summary>
    /// These four only log, each with a fixed prefix, so the outcome and any product ID show in the
    /// log.
    /// </summary>
    public void ShareCallBack()
    {
        Debug.Log("UnityShareCallBack");
    }

    public void ShareCallBackFailed()
    {
        Debug.Log("UnityShareCallBackFailed");
    }

    public void PaySuccess(string productID)
    {
        Debug.Log("PaySuccess-"+productID);
    }

    public void PayFailed(string productID)
    {
        Debug.Log("PayFailed-" + productID);
    }

	/// <summary>
	/// Like the other Call methods, this goes through the instance field and ends in
	/// SSWPlatform.ExitSSWADS.
	/// </summary>
	public static void CallExit()
	{
		instance.ExitSSW ();
	}
	#endregion
}
