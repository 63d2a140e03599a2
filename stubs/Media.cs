// Stand-in for the game engine's rendering, animation, sound, GUI, logging and input
// (UnityEngine). Nothing is drawn, animated or heard: each call that a player would see or hear
// writes one trace line through Host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);

        public Material(string name)
        {
            this.name = name;
        }
    }

    public class Renderer : Component
    {
        Material current;

        /// <summary>
        /// Reading material returns this renderer's own Material without making a copy, unlike
        /// Unity, whose getter instantiates a copy for the renderer on first use; here a copy is
        /// made only when the component is cloned.
        /// </summary>
        public Material material
        {
            get { return current; }
            set
            {
                current = value;
                Host.Trace("material " + name + " " + value.name);
            }
        }

        // Each renderer owns its material, so a copy fades on its own.
        internal override Component Clone()
        {
            Renderer copy = (Renderer)base.Clone();
            copy.current = new Material(current.name) { color = current.color };
            return copy;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Whether the Camera component is enabled is not checked, unlike Unity's Camera.main,
        /// which gives the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Host.objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera")
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c is not null);
    }

    public class GUISkin : Object
    {
    }

    public static class GUI
    {
        public static GUISkin skin;
        internal static HashSet<string> drawn = new HashSet<string>(), drawing = new HashSet<string>();

        // Traced only when the frame before did not draw the same label.
        public static void Label(Rect position, string text)
        {
            if (drawing.Add(text) && !drawn.Contains(text))
            {
                Host.Trace("gui " + text);
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Trace("log " + message);
        public static void LogWarning(object message) => Host.Trace("log " + message);
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

        public void SetBool(string name, bool value)
        {
            if (GetBool(name) != value)
            {
                bools[name] = value;
                Host.Trace("anim " + this.name + " " + name + "=" + value);
            }
        }

        public void SetTrigger(string name) => Host.Trace("anim " + this.name + " " + name + "!");
    }

    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string name, float length = 1)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        float playingUntil = -1;

        public bool isPlaying => Time.time < playingUntil;

        public void Play()
        {
            Host.Trace("sound " + clip.name);
            playingUntil = Time.time + clip.length;
        }

        public void Stop() => playingUntil = -1;

        /// <summary>
        /// volumeScale is ignored here, while Unity scales the sound by it.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) => Host.Trace("sound " + clip.name);
    }

    public struct Touch
    {
        public Vector2 deltaPosition;
    }

    /// <summary>
    /// Axes, buttons and the finger are set by the host (Host.SetAxis, PressButton, SetTouch).
    /// </summary>
    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<string> buttonsDown = new HashSet<string>();
        internal static float touchDelta;

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
        public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);
        public static int touchCount => touchDelta == 0 ? 0 : 1;
        public static Touch GetTouch(int index) => new Touch { deltaPosition = new Vector2(touchDelta, 0) };
    }
}
