/*
 * Base for the player tests. It gives each test a temporary folder for its prefs, seed 1 for the
 * random numbers and a capture of everything printed to the console. Dispose puts the console
 * back, deletes the folder and fails the test if any exception was printed. The tests share this
 * static state, so they run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the player as a person would, with its prefs in a temporary file and the printed lines
/// kept. Any exception a script threw fails the test.
/// </summary>
public abstract class PlayerTest : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    protected readonly string folder = Directory.CreateTempSubdirectory().FullName;

    protected PlayerTest()
    {
        PlayerPrefs.path = Path.Combine(folder, "prefs.txt");
        UnityEngine.Random.seed = 1;
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(folder, true);
        // This runs after the cleanup, so the console and folder are restored even when it fails.
        Assert.DoesNotContain("exception:", Output);
    }

    protected string Output => output.ToString();
    protected void Clear() => output.GetStringBuilder().Clear();
    protected static void Start(string scene) => Player.Start(scene);
    protected static void Do(params string[] commands) { foreach (var c in commands) Player.Do(c); }
    /// <summary>
    /// First throws when no object has that name.
    /// </summary>
    protected static GameObject Obj(string name) => Engine.Objects.First(go => go.name == name);
    protected static T Get<T>(string name) where T : Component => Obj(name).GetComponent<T>();
    /// <summary>
    /// Only non-public instance fields are found, and a wrong name makes GetField return null,
    /// which fails the call.
    /// </summary>
    protected static T Field<T>(object on, string name) => (T)on.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(on);

    /// <summary>The project's Assets, copied for SDKUtil to rewrite.</summary>
    protected void CopyAssets()
    {
        var root = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(root, "Assets"))) root = Path.GetDirectoryName(root);
        foreach (var file in Directory.GetFiles(Path.Combine(root, "Assets"), "*", SearchOption.AllDirectories))
        {
            var copy = Path.Combine(folder, Path.GetRelativePath(root, file));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(file, copy);
        }
        Application.dataPath = Path.Combine(folder, "Assets");
    }
}
