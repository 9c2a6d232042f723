/*
 * Plays the Game scene through the player as a person would and checks the printed lines, object
 * states, PlayerPrefs and two private arrays of GameControl read by reflection. Each test begins
 * with the voice setting on, then calls Start("Game") and feeds Do commands such as tap, wait and
 * press. Most tests read the jump sequence after Start and press the matching jump buttons, so
 * every run follows the course that the seed built.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : PlayerTest
{
    // As the menu leaves it on a first run.
    public GameTests() => PlayerPrefs.SetInt("voice", 1);

    static GameControl Control => Get<GameControl>("GameControl");
    static int[] Sequence => Field<int[]>(Control, "jumpSequence");
    static int[] TileTypes => Field<int[]>(Control, "tileTypes");
    /// <summary>
    /// tk2dButton ignores taps while its collider is disabled, so this tells whether a person could
    /// use the button now.
    /// </summary>
    static bool Responds(string button) => Get<Collider>(button).enabled;

    /// <summary>
    /// The tap dismisses the help, and the 0.3 s wait lets the jump buttons respond. Each 0.4 s gap
    /// is longer than the 0.3 s a jump takes, so no press is lost to a jump still in the air. The
    /// 20 presses span 8 s, which matches the 8 to 9 s record checked below.
    /// </summary>
    static void WinCourse()
    {
        Do("tap", "wait 0.3");
        var sequence = Sequence;
        // Each entry is a step of 1 to 3 tiles, named after the button that makes it.
        for (int i = 0; i < 20; i++) Do("press jump_" + sequence[i], "wait 0.4");
        Do("wait 3");
    }

    [Fact]
    public void NewCourse()
    {
        // The key is spelled as the game stores it.
        PlayerPrefs.SetFloat("FristRecord", 12.5f);
        Start("Game");
        Assert.Contains("sound: play gameback, volume 0.2, loop", Output);
        Assert.True(Get<Sound>("Sound").SoundSource1.isPlaying);
        // Cloned, active objects are the course's tiles, and six are laid out at the start.
        var tiles = Engine.Objects.Where(go => go.name.EndsWith("(Clone)") && go.activeSelf).ToList();
        Assert.Equal(6, tiles.Count);
        Assert.Equal("water(Clone)", tiles[0].name);
        Assert.True(Obj("help").activeSelf);
        Assert.False(Responds("jump_1") || Responds("jump_2") || Responds("jump_3"));
        Assert.Equal("12.50", Get<tk2dTextMesh>("best_1").text);
        // A record that was never set reads 0, so the second place shows 0.00.
        Assert.Equal("0.00", Get<tk2dTextMesh>("best_2").text);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    public void CourseFollowsTheSegmentRules(int seed)
    {
        // The seed is set after the base constructor's seed 1 and before Start, so each case
        // builds its own course.
        UnityEngine.Random.seed = seed;
        Start("Game");
        var sequence = Sequence;
        for (int i = 1; i < 22; i++)
        {
            // A step of 1 is always followed by a 3, and a 2 by a 2 or 3. The loop checks entries
            // 1 to 21, so at least 22 are expected.
            if (sequence[i - 1] == 1) Assert.Equal(3, sequence[i]);
            if (sequence[i - 1] == 2) Assert.InRange(sequence[i], 2, 3);
        }
        // The loop walks tiles 1 to 5, where left counts the tiles still ahead in the current
        // step. The tile where left is 1 is the landing tile and must be type 5, and any other
        // tile is 1 to 4. With a sequence of 2, 3, tiles 2 and 5 are landings and tiles 1, 3 and 4
        // are not.
        for (int tile = 1, segment = 0, left = sequence[0]; tile <= 5; tile++, left--)
        {
            if (left == 0) left = sequence[++segment];
            if (left == 1) Assert.Equal(5, TileTypes[tile]);
            else Assert.InRange(TileTypes[tile], 1, 4);
        }
    }

    [Fact]
    public void TapOnHelpStartsTheClock()
    {
        Start("Game");
        Do("tap");
        Assert.False(Obj("help").activeSelf);
        Assert.Equal("00.00", Get<tk2dTextMesh>("clock").text);
        Assert.False(Responds("jump_1"));
        Do("wait 0.5");
        Assert.True(Responds("jump_1") && Responds("jump_2") && Responds("jump_3"));
        // The clock reads about 0.3 after a 0.5 s wait, so it starts counting later than the tap.
        Assert.InRange(float.Parse(Get<tk2dTextMesh>("clock").text), 0.25f, 0.35f);
    }

    [Fact]
    public void RightJumpMovesTheView()
    {
        Start("Game");
        Do("tap", "wait 0.3");
        int step = Sequence[0];
        float distance = GameControl.distance;
        // The second press comes while the first jump is still in the air. The single jump_up
        // sound shows that it is ignored.
        Do("press jump_" + step, "press jump_" + Sequence[1]);
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(Output, "sound: play jump_up"));
        Assert.True(Get<Renderer>("dolphin").enabled);
        Do("wait 0.2");
        Assert.DoesNotContain("jump_down", Output);
        Do("wait 0.1");
        Assert.Contains("sound: play jump_down", Output);
        Assert.Equal(step * distance, Control.transform.position.x, 3);
        // The jump advances tileIndex by the step from its starting value of 6.
        Assert.Equal(6 + step, Field<int>(Control, "tileIndex"));
        Do("wait 0.1");
        Assert.False(Get<Renderer>("dolphin").enabled);
        Assert.Equal(1, ObjectPoolExtensions.Count(Control.water));
    }

    [Fact]
    public void WrongJumpOnAnObstacleEndsTheGame()
    {
        Start("Game");
        Do("tap", "wait 0.3");
        // If the first step is longer than 1, tile 1 is an obstacle. Otherwise the sequence
        // continues with a 3, so tile 2 is an obstacle.
        int step = Sequence[0] > 1 ? 1 : 2;
        // Obstacle types 1 to 4 index this list of miss sprites, offset by one.
        string miss = new[] { "锚miss", "船只miss", "椰子树miss", "石头miss" }[TileTypes[step] - 1];
        Do("press jump_" + step, "wait 1");
        string clock = Get<tk2dTextMesh>("clock").text;
        Assert.False(Responds("jump_1") || Responds("jump_2") || Responds("jump_3") || Responds("stop"));
        Assert.Contains(Engine.Objects, go => go.GetComponent<tk2dSprite>()?.spriteName == miss);
        Assert.False(Get<Renderer>("dolphin").enabled);
        Assert.Contains("sound: play miss", Output);
        Do("wait 2");
        Assert.Contains("sound: play resultback, volume 0.2, loop", Output);
        Assert.InRange(Obj("result").transform.position.y, 2.5f, 3);
        Assert.Equal(Vector3.one, Obj("defeat").transform.localScale);
        // The clock stays frozen at the moment of the miss.
        Assert.Equal(clock, Get<tk2dTextMesh>("clock").text);
    }

    [Fact]
    public void TwentiethRightJumpWins()
    {
        Start("Game");
        WinCourse();
        float time = PlayerPrefs.GetFloat("FristRecord");
        Assert.InRange(time, 8, 9);
        Assert.Equal(time.ToString("f2"), Get<tk2dTextMesh>("score").text);
        Assert.Equal(time.ToString("f2"), Get<tk2dTextMesh>("record_1").text);
        Assert.Contains("sound: play goal", Output);
        Assert.Equal(0, Get<tk2dClippedSprite>("rainbow").ClipRect.y);
        Assert.InRange(Obj("victory").transform.position.y, 2.5f, 3);
        Assert.True(Get<ParticleSystem>("stars").isPlaying);
        Assert.Contains("sound: play victory, volume 0.2, loop", Output);
        Assert.Equal(Vector3.one, Obj("new_record").transform.localScale);
        Assert.True(Get<Renderer>("new_record").enabled);
        // A fresh start shows the saved record, so it was written to the prefs file.
        Start("Game");
        Assert.Equal(time.ToString("f2"), Get<tk2dTextMesh>("best_1").text);
    }

    [Theory]
    [InlineData(1, 100, 200, "1.00", "time", "100.00")]
    [InlineData(1, 2, 0, "1.00", "2.00", "time")]
    [InlineData(1, 2, 3, "1.00", "2.00", "3.00")]
    public void TimesAreRankedIntoTheTopThree(float first, float second, float third, params string[] expected)
    {
        PlayerPrefs.SetFloat("FristRecord", first);
        PlayerPrefs.SetFloat("SecondRecord", second);
        PlayerPrefs.SetFloat("ThirdRecord", third);
        Start("Game");
        WinCourse();
        string time = Get<tk2dTextMesh>("score").text;
        Assert.Equal(expected.Select(e => e == "time" ? time : e), new[] { "FristRecord", "SecondRecord", "ThirdRecord" }.Select(k => PlayerPrefs.GetFloat(k).ToString("f2")));
        Assert.False(Get<Renderer>("new_record").enabled);
    }

    [Fact]
    public void PauseFreezesAndResumeUndoes()
    {
        Start("Game");
        // Stop is pressed mid-jump, so the jump must freeze and then finish after resume.
        Do("tap", "wait 0.3", "press jump_" + Sequence[0], "press stop");
        float x = Control.transform.position.x;
        string clock = Get<tk2dTextMesh>("clock").text;
        Assert.Contains("sound: pause gameback", Output);
        Assert.True(Obj("pause").activeSelf);
        Assert.False(Responds("jump_1"));
        Do("wait 1");
        Assert.Equal(x, Control.transform.position.x);
        Assert.Equal(clock, Get<tk2dTextMesh>("clock").text);
        Do("press resume", "wait 0.4");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Obj("pause").activeSelf);
        Assert.True(Responds("jump_1"));
        Assert.Equal(Sequence[0] * GameControl.distance, Control.transform.position.x, 3);
        Assert.NotEqual(clock, Get<tk2dTextMesh>("clock").text);
    }

    [Fact]
    public void HomeGoesToTheMenuAndReplayStartsAgain()
    {
        Start("Game");
        Do("press replay");
        Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(Output, "scene Game loaded").Count);
        // Leaving through the paused state checks that the time scale is restored on the way to
        // the menu.
        Do("press stop", "press home");
        Assert.Contains("scene Start loaded", Output);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ShareInTheGameSendsTheBestRecord()
    {
        PlayerPrefs.SetFloat("FristRecord", 12.5f);
        Start("Game");
        // The message ends with the best record as a float prints, here 12.5 followed by the
        // seconds label.
        Do("press share");
        Assert.Contains("phone: openShare(\"又通关了，快来挑战我的记录吧！！http://store.example/product/0000/552/403_1.html?from=1152_1" + 12.5f + "秒\", \"\")", Output);
    }

    [Fact]
    public void NoSoundPlaysWhenTheSettingIsOff()
    {
        PlayerPrefs.SetInt("voice", -1);
        Start("Start");
        Do("press start", "wait 0.4");
        // The seed is reset before the replay builds the course that is then won.
        UnityEngine.Random.seed = 1;
        Do("press replay");
        WinCourse();
        // This replays, misses, pauses and resumes, so every sound cue is reached with the setting
        // off.
        Do("press replay", "tap", "wait 0.3", "press jump_" + (Sequence[0] > 1 ? 1 : 2), "wait 3", "press stop", "press resume");
        Assert.DoesNotContain("sound: play", Output);
    }
}
