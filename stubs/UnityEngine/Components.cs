// Stand-in for the Unity engine's built-in components and assets that the scripts use: Renderer,
// Collider, Camera, AudioSource, AudioClip, ParticleSystem and Texture2D. Nothing is drawn or heard:
// a sound that starts or stops is printed, and the player's "look" reads the rest.
using System.IO;
using System.Linq;
using StbImageWriteSharp;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    /// <summary>Looks straight down (-y), orthographic.</summary>
    public class Camera : Behaviour
    {
        public float pixelWidth = 960, pixelHeight = 640, orthographicSize = 5;

        public static Camera main => (Camera)Object.FindObjectOfType(typeof(Camera));

        public Ray ScreenPointToRay(Vector3 position)
        {
            float unit = 2 * orthographicSize / pixelHeight;
            var at = transform.position;
            return new Ray(new Vector3(at.x + (position.x - pixelWidth / 2) * unit, at.y, at.z + (position.y - pixelHeight / 2) * unit), Vector3.down);
        }
    }

    public class AudioClip : Object
    {
        /// <summary>In seconds; clips here have no samples, so the scene may set it.</summary>
        public float length = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        bool playing;
        float startTime;
        /// <summary>A clip that does not loop ends after its length.</summary>
        public bool isPlaying => playing && (loop || Time.time < startTime + clip.length);

        /// <summary>Without a clip nothing plays.</summary>
        public void Play()
        {
            if (clip is null) return;
            playing = true;
            startTime = Time.time;
            Engine.Print("sound: play " + clip.name + ", volume " + volume + (loop ? ", loop" : ""));
        }

        public void Stop()
        {
            if (isPlaying) Engine.Print("sound: stop " + clip.name);
            playing = false;
        }

        public void Pause()
        {
            if (isPlaying) Engine.Print("sound: pause " + clip.name);
            playing = false;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Texture2D : Object
    {
        readonly byte[] pixels;
        public readonly int width, height;

        /// <summary>A new texture is white here.</summary>
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = Enumerable.Repeat((byte)255, width * height * 4).ToArray();
        }

        public byte[] EncodeToPNG()
        {
            var png = new MemoryStream();
            new ImageWriter().WritePng(pixels, width, height, ColorComponents.RedGreenBlueAlpha, png);
            return png.ToArray();
        }
    }
}
