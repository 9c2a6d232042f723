// Stand-in for 2D Toolkit (tk2d): sprites, the sprite animator, text meshes, the clipped sprite,
// the camera's resolution overrides and the button. Nothing is drawn: the player's "look" reads them.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public string spriteName;
    public void SetSprite(string name) => spriteName = name;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    /// <summary>Clip name to its length in seconds, as the scene sets them.</summary>
    public Dictionary<string, float> clips = new Dictionary<string, float>();
    public string currentClip;
    float endTime;

    /// <summary>Plays the clip from its start; it plays for its length, in scaled time.</summary>
    public void Play(string name)
    {
        if (!clips.TryGetValue(name, out var length))
        {
            Debug.LogError("tk2dSpriteAnimator: no clip " + name);
            return;
        }
        currentClip = name;
        endTime = Time.time + length;
    }

    public bool IsPlaying(string name) => currentClip == name && Time.time < endTime;
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text;
}

public class tk2dClippedSprite : tk2dSprite
{
    public Rect ClipRect = new Rect(0, 0, 1, 1);
}

public class tk2dCameraResolutionOverride
{
    public enum AutoScaleMode { None, FitWidth, FitHeight }
    public AutoScaleMode autoScaleMode;
}

public class tk2dCamera : MonoBehaviour
{
    public tk2dCameraResolutionOverride[] resolutionOverride = { new tk2dCameraResolutionOverride() };
}

/// <summary>Sends its message to the target when tapped, while its object is active and its collider enabled.</summary>
public class tk2dButton : MonoBehaviour
{
    public GameObject targetObject;
    public string messageName;

    /// <summary>Not tk2d's: set by the player, the name of the button a person taps this frame.</summary>
    public static string tapped;

    void Update()
    {
        if (tapped != name || collider == null || !collider.enabled) return;
        tapped = null;
        targetObject.SendMessage(messageName);
    }
}
