/*
 * Tests for the SDK wrapper: the demo scene's share and feedback buttons, native callbacks
 * received as messages, the score and ranking calls, the analytics calls, and the EasySDK instance
 * lookup. Other tests check the config step, which rewrites the Android manifest and the iOS
 * header under Application.dataPath and writes a share image. Native calls show up in Output as
 * "phone:" lines, and Unity logs as "log:" or "error:" lines. Tests that touch files call
 * CopyAssets first.
 */
using System.IO;
using System.Linq;
using com.unity3d.player;
using UnityEngine;
using Xunit;

public class SdkTests : PlayerTest
{
    string Manifest => Path.Combine(Application.dataPath, "Plugins/Android/AndroidManifest.xml");
    string Header => Path.Combine(Application.dataPath, "Plugins/iOS/MyParameters.h");
    string ShareImage => Path.Combine(Application.dataPath, "Plugins/Android/res/drawable-ldpi/shareimg.jpg");

    [Fact]
    public void DemoSharesAndOpensFeedback()
    {
        Start("Demo");
        Do("gui Share", "gui Feedback");
        // Share logs the title, calls the native share with content and title, and the share
        // callback is logged before feedback opens.
        Assert.Contains("log: 标题\nphone: openShare(\"分享内容\", \"标题\")\nlog: UnityShareCallBack\nphone: ShowFeedback()", Output);
    }

    [Fact]
    public void ConfigRewritesBothPlatformsFiles()
    {
        CopyAssets();
        Start("Demo");
        Do("send EasySDK SSWSdkConfig LandscapeLeft");
        var manifest = File.ReadAllText(Manifest);
        Assert.Contains("\n<meta-data android:name=\"UMENG_APPKEY\" android:value=\"YOUR_UMENG_APP_KEY\"/>\n", manifest);
        Assert.Contains("\n<meta-data android:name=\"weixinAppSecret\" android:value=\"YOUR_WEIXIN_APP_SECRET\"/>\n", manifest);
        Assert.Contains("\n<meta-data android:name=\"qqAppID\" android:value=\"YOUR_QQ_APP_ID\"/>\n", manifest);
        Assert.Contains("\nandroid:screenOrientation=\"landscape\"\n", manifest);
        // The rewritten manifest must still parse as XML.
        System.Xml.Linq.XDocument.Parse(manifest);
        // The written share image must start with the PNG signature bytes.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(ShareImage).Take(4));
        var header = File.ReadAllText(Header);
        Assert.Contains("NSString *shareUrl = @\"http://www.sharesite.example\";", header);
        Assert.Contains("NSString *adsMogokey = @\"YOUR_ADSMOGO_KEY\";", header);
        Assert.Contains("log: commit succuss", Output);
    }

    [Theory]
    [InlineData("PortraitUpsideDown", "portrait")]
    [InlineData("AutoRotation", "landscape")]
    [InlineData("sensor", "sensor")]
    public void OrientationIsMapped(string given, string written)
    {
        CopyAssets();
        // PortraitUpsideDown maps to portrait and AutoRotation to landscape, while an unknown
        // value such as sensor is written unchanged.
        Assert.Contains("\nandroid:screenOrientation=\"" + written + "\"\n", SDKUtil.readAndriodFile(Manifest, "k", "w", "ws", "q", "qs", given));
    }

    [Fact]
    public void NullAndEmptyValues()
    {
        CopyAssets();
        // Null and empty keys are both written as empty attribute values.
        var manifest = SDKUtil.readAndriodFile(Manifest, null, "w", "ws", null, "", "Portrait");
        Assert.Contains("\n<meta-data android:name=\"UMENG_APPKEY\" android:value=\"\"/>\n", manifest);
        // The qqAppID line keeps its eight-space indentation, unlike the other rewritten lines.
        Assert.Contains("        <meta-data android:name=\"qqAppID\" android:value=\"\"/>\n", manifest);
        Assert.Contains("\n<meta-data android:name=\"qqAppSecret\" android:value=\"\"/>\n", manifest);
        var header = SDKUtil.readIOSFile(Header, "", null, "s", "q", "qs", "t", "u", "m");
        // In the header, an empty or null value becomes an empty string literal.
        Assert.Contains("\nNSString *umengAppKey = @\"\";\n", header);
        Assert.Contains("\nNSString *weixinAppId = @\"\";\n", header);
        Assert.Contains("\nNSString *weixinAppSecret = @\"s\";\n", header);
    }

    [Fact]
    public void MissingShareImageIsReported()
    {
        CopyAssets();
        SDKUtil.AndriodConfig(null, "k", "w", "ws", "q", "qs", "Portrait");
        // A null image logs the readable-image error and writes no share image, but the manifest
        // is still rewritten with the given key.
        Assert.Contains("error: 请先把要分享的图片设置成readable", Output);
        Assert.False(File.Exists(ShareImage));
        Assert.Contains("android:value=\"k\"", File.ReadAllText(Manifest));
    }

    [Fact]
    public void PhoneCallbacksAreLogged()
    {
        Start("Demo");
        Do("send EasySDK ShareCallBack", "send EasySDK ShareCallBackFailed", "send EasySDK PaySuccess coins", "send EasySDK PayFailed coins");
        // Pay callbacks log their argument after a dash.
        Assert.Contains("log: UnityShareCallBack\nlog: UnityShareCallBackFailed\nlog: PaySuccess-coins\nlog: PayFailed-coins\n", Output);
    }

    [Fact]
    public void GameHallCalls()
    {
        SSWPlatform.InitSSW("app", "secret");
        SSWPlatform.ReportScore("12.5");
        SSWPlatform.ReportScore("9.25");
        SSWPlatform.ShowRank();
        SSWPlatform.ShowRank(false);
        SSWPlatform.ShowRank(true, "week");
        // ShowRank() and ShowRank(true, "week") list scores from lowest to highest,
        // ShowRank(false) lists them from highest to lowest, and the period name appears after
        // "ranking".
        Assert.Contains("phone: SSWInit(\"app\", \"secret\")\nphone: SSWUpdateScore(\"12.5\")\nphone: SSWUpdateScore(\"9.25\")\n"
            + "phone: SSWShowRank()\nphone: ranking : 9.25, 12.5\nphone: SSWShowRank(false)\nphone: ranking : 12.5, 9.25\n"
            + "phone: SSWShowRank(true, \"week\")\nphone: ranking week: 9.25, 12.5\n", Output);
    }

    [Fact]
    public void AnalyticsCalls()
    {
        UmengController.UMGameAgentInit();
        UmengController.onResume();
        UmengController.onResume("key", "channel");
        UmengController.onPause();
        UmengController.onKillProcess();
        // Assert.Equal needs the exact output: each call passes the current activity, and the call
        // with key and channel adds them after it.
        Assert.Equal("phone: init(currentActivity)\nphone: onResume(currentActivity)\nphone: onResume(currentActivity, \"key\", \"channel\")\n"
            + "phone: onPause(currentActivity)\nphone: onKillProcess(currentActivity)\n", Output);
    }

    [Fact]
    public void InstanceIsTheScenesSdkOrANewOne()
    {
        Start("Demo");
        // When the scene has an EasySDK, Instance returns that object.
        Assert.Same(Get<EasySDK>("EasySDK"), EasySDK.Instance);
        Engine.Reset();
        // After a reset, Instance creates a new object named EasySDK, and its Awake writes the log
        // line checked below.
        var made = EasySDK.Instance;
        Assert.Same(made, Get<EasySDK>("EasySDK"));
        Assert.Contains("log: awake+++++++EasySDK", Output);
    }
}
