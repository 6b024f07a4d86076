// Stand-in for the Unity engine, not the engine: physics without gravity or collision detection
// (the host delivers contacts), animators whose state the host's controller sets, sound that is
// only recorded, and the engine's static services.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1 }

    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezePosition = 14 }

    /// <summary>A body of mass 1.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) =>
            velocity = velocity + (mode == ForceMode.Impulse ? force : force * Time.deltaTime);

        internal void Step()
        {
            if (constraints.HasFlag(RigidbodyConstraints.FreezePosition)) velocity = Vector3.zero;
            else transform.position = transform.position + velocity * Time.deltaTime;
        }
    }

    public class Collider : Component { }

    public class Collision
    {
        public Collision(GameObject gameObject) { this.gameObject = gameObject; }
        public GameObject gameObject { get; }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> _bools = new Dictionary<string, bool>();
        string _state = "";

        /// <summary>The host's part of the animator controller: the state to be in, given the parameters.</summary>
        public Func<Animator, string> controller;

        public bool GetBool(string name) => _bools.TryGetValue(name, out bool value) && value;
        public void SetBool(string name, bool value) => _bools[name] = value;
        public void Play(string stateName) => _state = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(_state);

        void Update()
        {
            if (controller != null) _state = controller(this);
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string _name;
        internal AnimatorStateInfo(string name) { _name = name; }
        public bool IsName(string name) => name == _name;
    }

    public class CanvasGroup : Component
    {
        public bool interactable = true, blocksRaycasts = true;
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    /// <summary>Keeps the clips it was asked to play.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public Audio.AudioMixerGroup outputAudioMixerGroup;
        /// <summary>
        /// Never acted on in this stub; Unity starts the clip by itself when this is set.
        /// </summary>
        public bool playOnAwake = true;
        public List<AudioClip> played = new List<AudioClip>();

        public void Play() => played.Add(clip);
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class Random
    {
        static System.Random _random = new System.Random();

        public static void InitState(int seed) => _random = new System.Random(seed);

        /// <summary>max is excluded.</summary>
        public static int Range(int min, int max) => min < max ? _random.Next(min, max) : min;

        /// <summary>
        /// Returns values below max only; Unity's float Range can also return max itself.
        /// </summary>
        public static float Range(float min, float max) => min + (float)_random.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> _prefs = new Dictionary<string, object>();

        public static bool HasKey(string key) => _prefs.ContainsKey(key);
        public static int GetInt(string key) => _prefs.TryGetValue(key, out var value) && value is int i ? i : 0;
        public static float GetFloat(string key) => _prefs.TryGetValue(key, out var value) && value is float f ? f : 0f;
        public static void SetInt(string key, int value) => _prefs[key] = value;
        public static void SetFloat(string key, float value) => _prefs[key] = value;
        public static void DeleteAll() => _prefs.Clear();
    }

    /// <summary>The levels are named in the project's ProjectSettings/QualitySettings.asset, copied beside the program.</summary>
    public static class QualitySettings
    {
        static int _level;

        public static string[] names => File.ReadLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "QualitySettings.asset"))
            .Select(line => line.Trim()).Where(line => line.StartsWith("- name: ")).Select(line => line.Substring(8)).ToArray();

        /// <summary>
        /// Only the index is stored and applyExpensiveChanges is ignored; Unity applies the level's
        /// settings.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => _level = index;
        public static int GetQualityLevel() => _level;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// The bounds are dropped in this stub; Unity's RangeAttribute keeps them in its min and
        /// max fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }
}
