// A plain stand-in for the Unity engine, written from what src/ calls: time, keys, logs, screen and assets.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => 0.02f;
        public static float fixedDeltaTime => 0.02f;
        public static float timeSinceLevelLoad => (Host.frame - Host.loadFrame) * deltaTime;
    }

    public static class Input
    {
        internal static HashSet<string> held = new HashSet<string>(), last = new HashSet<string>();

        public static bool GetKey(string name) => held.Contains(name);
        public static bool GetKeyDown(string name) => held.Contains(name) && !last.Contains(name);
        public static bool GetKeyUp(string name) => !held.Contains(name) && last.Contains(name);
        public static bool anyKeyDown => held.Any(key => !last.Contains(key));

        /// <summary>
        /// Gives -1, 0 or 1 at once from the keys held, unlike Unity's default Horizontal axis,
        /// which eases toward those values over several frames.
        /// </summary>
        public static float GetAxis(string axisName) =>
            axisName != "Horizontal" ? 0 : (GetKey("right") || GetKey("d") ? 1 : 0) - (GetKey("left") || GetKey("a") ? 1 : 0);
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
    }

    public static class Application
    {
        public static void Quit() => Host.quit = true;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    // Art, sound and fonts are blank placeholders with a name.
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Font : Object { }

    public enum TextAnchor { MiddleRight }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite { get; set; }
        public bool flipX { get; set; }
    }

    public class Animator : Behaviour
    {
        internal string state;

        public float speed { get; set; } = 1;

        public void Play(string stateName) => state = stateName;
    }

    /// <summary>Its loudspeaker is the host's sound log.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        /// <summary>
        /// Stays true until Stop is called, unlike Unity, where it turns false once the clip has
        /// finished.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play()
        {
            if (clip is null) return;
            isPlaying = true;
            Host.sounds.Add(clip.name);
        }

        public void Stop()
        {
            if (isPlaying) Host.sounds.Add("stop " + clip?.name);
            isPlaying = false;
        }
    }

    public class ParticleSystem : Component
    {
        internal bool playing;

        public void Play() => playing = true;
        public void Stop() => playing = false;
    }

    public class Canvas : Behaviour { }

    public class CanvasRenderer : Component { }
}
