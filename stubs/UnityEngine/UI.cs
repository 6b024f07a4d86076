// Stand-in for the Unity engine's UI, audio mixer, event and scene modules, not the engine: plain
// components and events that keep their values; a scene load asks the host to build the scene.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour { public string text = ""; }

    public class Image : MonoBehaviour { public Sprite sprite; }

    public class Selectable : MonoBehaviour { public bool interactable = true; }

    public class Button : Selectable { public UnityEvent onClick = new UnityEvent(); }

    public class Slider : Selectable
    {
        float _value;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        /// <summary>A new value fires onValueChanged.</summary>
        public float value
        {
            get => _value;
            set
            {
                if (_value == value) return;
                _value = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        Action _calls;
        public void AddListener(Action call) => _calls += call;
        public void Invoke() => _calls?.Invoke();
    }

    public class UnityEvent<T0>
    {
        Action<T0> _calls;
        public void AddListener(Action<T0> call) => _calls += call;
        public void Invoke(T0 arg0) => _calls?.Invoke(arg0);
    }
}

namespace UnityEngine.Audio
{
    /// <summary>Only the exposed parameters can be set; each starts at 0 dB.</summary>
    public class AudioMixer : Object
    {
        Dictionary<string, float> _values;

        public AudioMixer(params string[] exposedParameters) { _values = exposedParameters.ToDictionary(name => name, name => 0f); }

        public bool SetFloat(string name, float value)
        {
            if (!_values.ContainsKey(name)) return false;
            _values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => _values.TryGetValue(name, out value);
    }

    public class AudioMixerGroup : Object { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name { get; internal set; } }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        static Scene _active;

        /// <summary>The host builds the named scene's objects here.</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => _active;

        /// <summary>Unloads the objects of the scene, then brings up the named one.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.Unload();
            _active = new Scene { name = sceneName };
            sceneLoaded?.Invoke(_active, LoadSceneMode.Single);
        }
    }
}
