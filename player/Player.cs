// The start: plays Unity's part. It builds a scene, runs frames of 1/60 s and reads one command a
// line from standard input, each what a person did on the phone.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Player
{
    public static void Main(string[] args)
    {
        // --seed N fixes UnityEngine.Random so that runs repeat; a bad or missing N throws here,
        // outside the loop's catch.
        int seed = Array.IndexOf(args, "--seed");
        if (seed >= 0) UnityEngine.Random.seed = int.Parse(args[seed + 1]);
        PlayerPrefs.path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? PlayerPrefs.path;
        // The first argument other than --seed and its value names the scene, else Start: with
        // --seed 7 Game, Game loads.
        Start(args.Where((a, i) => seed < 0 || (i != seed && i != seed + 1)).FirstOrDefault() ?? "Start");
        string line;
        // Reading stops at the end of input or once the app has closed, whether by quit or by a
        // script during a frame.
        while (!Engine.Closed && (line = Console.ReadLine()) != null)
        {
            try
            {
                Do(line);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                // Unknown commands and bad numbers give FormatException, missing words
                // IndexOutOfRangeException; either prints the usage and reading goes on.
                Engine.Print("usage: press BUTTON | tap | mouse X Y | gui LABEL | back | background | foreground | send OBJECT MESSAGE [ARG] | wait SECONDS | look | quit");
            }
        }
        // End of input also closes the app, so scripts still get OnApplicationQuit once.
        if (!Engine.Closed) Engine.Quit();
    }

    /// <summary>
    /// Register must come before Load, which looks the name up and throws on an unknown one; the
    /// single frame runs each Start before any command is read.
    /// </summary>
    public static void Start(string scene)
    {
        Scenes.Register();
        Engine.Reset();
        Engine.Load(scene);
        Engine.Frame();
    }

    public static void Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string rest = string.Join(" ", words.Skip(1));
        switch (words[0])
        {
            case "press":
                // A name still in tapped after the frame means no button took the press; clearing
                // it keeps later frames from pressing again.
                tk2dButton.tapped = rest;
                Engine.Frame();
                if (tk2dButton.tapped != null) Engine.Print(rest + " does not respond");
                tk2dButton.tapped = null;
                break;
            case "tap":
                Input.mouseHeld = Input.mousePressed = true;
                Engine.Frame();
                Input.mouseHeld = Input.mousePressed = false;
                break;
            case "mouse":
                Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
                Engine.Frame();
                break;
            case "gui":
                GUI.pressed = rest;
                Engine.Frame();
                GUI.pressed = null;
                break;
            case "back":
                // Escape goes down for one frame and up the next, unless the first frame closed
                // the app.
                Input.keyPressed = KeyCode.Escape;
                Engine.Frame();
                Input.keyPressed = null;
                Input.keyReleased = KeyCode.Escape;
                if (!Engine.Closed) Engine.Frame();
                Input.keyReleased = null;
                break;
            case "background":
            case "foreground":
                Engine.Pause(words[0] == "background");
                break;
            case "send":
                // Words after the third form the argument, empty when absent; names with spaces
                // cannot be given, since the line splits on spaces.
                com.unity3d.player.UnityPlayer.UnitySendMessage(words[1], words[2], string.Join(" ", words.Skip(3)));
                Engine.Frame();
                break;
            case "wait":
                // Seconds become frames at 60 a second, rounded: wait 0.5 runs 30 frames, and zero
                // or a negative number runs none.
                for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * 60); i > 0 && !Engine.Closed; i--) Engine.Frame();
                break;
            case "look":
                Look();
                break;
            case "quit":
                Engine.Quit();
                break;
            default:
                throw new FormatException();
        }
    }

    // Each active object that shows something.
    static void Look()
    {
        Engine.Print("time " + Time.time.ToString("0.00") + (Time.timeScale == 0 ? ", paused" : ""));
        // Listed only when active in the hierarchy with an enabled Renderer; a missing Renderer
        // gives null, which is not true.
        foreach (var go in Engine.Objects.Where(go => go.activeInHierarchy && go.GetComponent<Renderer>()?.enabled == true))
        {
            var shown = go.name + " at " + go.transform.position;
            // Details appear only when they differ from the default, and scale reads x alone.
            if (!go.transform.rotation.Equals(Quaternion.identity)) shown += ", facing " + go.transform.forward;
            if (go.transform.localScale.x != 1) shown += ", scale " + go.transform.localScale.x.ToString("0.00");
            var sprite = go.GetComponent<tk2dSprite>();
            if (sprite != null) shown += ", sprite " + sprite.spriteName;
            if (sprite is tk2dClippedSprite clipped) shown += ", clipped from " + clipped.ClipRect.y.ToString("0.00");
            var text = go.GetComponent<tk2dTextMesh>();
            if (text != null) shown += ", text " + text.text;
            var animator = go.GetComponent<tk2dSpriteAnimator>();
            if (animator != null && animator.IsPlaying(animator.currentClip)) shown += ", plays " + animator.currentClip;
            if (go.GetComponent<ParticleSystem>()?.isPlaying == true) shown += ", playing";
            // Disabled shows only for a Collider that exists and is off.
            if (go.GetComponent<Collider>()?.enabled == false) shown += ", disabled";
            Engine.Print(shown);
        }
    }
}
