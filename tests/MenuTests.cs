/*
 * Plays the Start scene, the menu, through the player and checks animation timing, the sound
 * setting and its button, sharing, the delayed start of the game, the back key in every scene, the
 * single SDK instance, pause and resume reports, drifting clouds and the camera's scale mode.
 * Times in each test add up across Do calls, and prefs persist between Start calls within one
 * test.
 */
using UnityEngine;
using Xunit;

public class MenuTests : PlayerTest
{
    [Fact]
    public void DolphinLoopsWithSplashes()
    {
        Start("Start");
        Assert.True(Get<tk2dSpriteAnimator>("water_2").IsPlaying("Water1"));
        // The times add up: the dolphins play by 0.7 s, water_2 plays again by 2.1 s and water_1
        // by 2.15 s.
        Do("wait 0.7");
        Assert.True(Get<tk2dSpriteAnimator>("dolphins").IsPlaying("Dolphins"));
        Assert.False(Get<tk2dSpriteAnimator>("water_2").IsPlaying("Water1"));
        Do("wait 1.4");
        Assert.True(Get<tk2dSpriteAnimator>("water_2").IsPlaying("Water1"));
        Do("wait 0.05");
        Assert.True(Get<tk2dSpriteAnimator>("water_1").IsPlaying("Water1"));
        Assert.True(Get<tk2dSpriteAnimator>("dolphins").IsPlaying("Dolphins"));
    }

    [Fact]
    public void SoundSettingAtStart()
    {
        Start("Start");
        Assert.Equal(1, PlayerPrefs.GetInt("voice"));
        Assert.Contains("sound: play startback, volume 0.2, loop", Output);
        Assert.Equal("10", Get<tk2dSprite>("voice").spriteName);
        Assert.Equal(1, Obj("voice").transform.localScale.x);

        // Another script's Start may run before Sound's and play through Instance.
        new GameObject("early").AddComponent<Sound>();
        // The call must not throw, since any printed exception fails the test in Dispose.
        Sound.Instance.StartbackSound();

        PlayerPrefs.SetInt("voice", -1);
        // Clearing the output leaves only the second start's lines for the next assertion.
        Clear();
        Start("Start");
        Assert.DoesNotContain("sound: play", Output);
        Assert.Equal("$RFX9Q09(2)", Get<tk2dSprite>("voice").spriteName);
        // With the setting off, the voice button shows the other sprite at a scale of 3.3 instead
        // of 1.
        Assert.Equal(3.3f, Obj("voice").transform.localScale.x);
    }

    [Fact]
    public void VoiceButtonFlipsTheSettingAcrossRestarts()
    {
        Start("Start");
        Do("press voice");
        Assert.Equal("$RFX9Q09(2)", Get<tk2dSprite>("voice").spriteName);
        Assert.Contains("sound: stop startback", Output);
        // No Clear here, and the next assertion shows that the setting persisted through the prefs
        // file.
        Start("Start");
        Assert.Equal(-1, PlayerPrefs.GetInt("voice"));
        Assert.False(Get<Sound>("Sound").SoundSource.isPlaying);
        Do("press voice");
        Assert.Equal("10", Get<tk2dSprite>("voice").spriteName);
        Assert.True(Get<Sound>("Sound").SoundSource.isPlaying);
    }

    [Fact]
    public void ShareReachesThePhoneAndComesBack()
    {
        Start("Start");
        Do("press share");
        Assert.Contains("phone: openShare(\"快和我一起玩海豚酷跑吧，更多欢乐等着你！！http://store.keke.cn/product/0000/552/403_1.html?from=1152_1\", \"\")\nlog: UnityShareCallBack", Output);
    }

    [Fact]
    public void StartLoadsTheGameAfterTheEnterSound()
    {
        Start("Start");
        // The enter sound plays at once, and the scene loads between 0.25 and 0.35 s after the
        // press.
        Do("press start", "wait 0.25");
        Assert.Contains("sound: play enter", Output);
        Assert.DoesNotContain("scene Game loaded", Output);
        Do("wait 0.1");
        Assert.Contains("scene Game loaded", Output);
    }

    [Theory]
    [InlineData("Start")]
    [InlineData("Game")]
    [InlineData("Demo")]
    public void BackClosesTheApp(string scene)
    {
        Start(scene);
        Do("back");
        Assert.True(Engine.Closed);
        // The phone calls must come in this order, just before the app closes.
        Assert.Contains("phone: exitSSW()\nphone: onKillProcess(currentActivity)\napp closed", Output);
    }

    [Fact]
    public void SdkStartsOnceAndSurvivesSceneLoads()
    {
        Start("Start");
        var sdk = EasySDK.Instance;
        Assert.Contains("phone: init(currentActivity)\nphone: startLevel(\"Game\")\nphone: onResume(currentActivity, \"YOUR_UMENG_APP_KEY\", \"xiaomi\")\n"
            + "phone: initShare(\"YOUR_UMENG_APP_KEY\", \"分享标题\", \"分享内容\", \"http://www.sharesite.example\", true, true, true)\n"
            + "phone: initSSWAD(\"YOUR_SSW_APP_ID\", \"游戏大厅\")", Output);
        // The test goes to the game and back to the menu, so the Start scene is loaded a second
        // time.
        Do("press start", "wait 0.4", "press home", "wait 0.1");
        Assert.Contains("scene Start loaded", Output.Substring(Output.IndexOf("scene Game loaded")));
        // One init call, the same instance and a single EasySDK object show that the second menu
        // load made no new SDK.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(Output, @"phone: init\("));
        Assert.Same(sdk, EasySDK.Instance);
        Assert.Single(Engine.Objects, go => go.name == "EasySDK");
    }

    [Fact]
    public void AnalyticsPauseAndResumeAlternate()
    {
        Start("Start");
        Assert.DoesNotContain("onPause", Output);
        // Clearing the output lets the exact comparison below see only these three events.
        Clear();
        Do("background", "foreground", "background");
        Assert.Equal("phone: onPause(currentActivity)\nphone: onResume(currentActivity, \"YOUR_UMENG_APP_KEY\", \"xiaomi\")\nphone: onPause(currentActivity)\n", Output);
    }

    [Fact]
    public void CloudsDriftLeftAndWrap()
    {
        Start("Start");
        float x = Obj("cloud_1").transform.position.x;
        Do("wait 1");
        // The cloud moves left by about 1 unit per second.
        Assert.Equal(x - 1, Obj("cloud_1").transform.position.x, 2);
        Do("wait 3.1");
        // After 4.1 s in all, the cloud has wrapped to the right, between 8.9 and 9.
        Assert.InRange(Obj("cloud_1").transform.position.x, 8.9f, 9);
    }

    [Fact]
    public void CameraFitsHeightOnWideScreensAndWidthOnNarrowOnes()
    {
        Start("Start");
        Assert.Equal(tk2dCameraResolutionOverride.AutoScaleMode.FitHeight, Get<tk2dCamera>("Main Camera").resolutionOverride[0].autoScaleMode);
        var narrow = new GameObject("narrow");
        var camera = narrow.AddComponent<Camera>();
        // The pixel sizes are set before CameraController is added, because the mode is read right
        // after AddComponent, with no frame run between. A 600 by 960 screen is narrower than it
        // is tall, so FitWidth is expected.
        camera.pixelWidth = 600;
        camera.pixelHeight = 960;
        narrow.AddComponent<tk2dCamera>();
        narrow.AddComponent<CameraController>();
        Assert.Equal(tk2dCameraResolutionOverride.AutoScaleMode.FitWidth, narrow.GetComponent<tk2dCamera>().resolutionOverride[0].autoScaleMode);
    }
}
