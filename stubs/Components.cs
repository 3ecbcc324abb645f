// Stand-in for the Unity engine's other components and assets, its UI and events, and
// TextMeshPro: each keeps what is set. Leaves out rendering, sound output, animation clips,
// particles and layout.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>Keeps triggers and bools; GetBool reads either, as the engine's does.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        /// <summary>
        /// A trigger stays true here until SetBool clears it, unlike Unity, which resets a trigger
        /// once a transition consumes it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out bool v) && v;
    }

    public class AudioClip : Object { }
    public class Mesh : Object { }
    public class Material : Object { }
    public class ParticleSystem : Component { }
    public class Canvas : Behaviour { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop, mute;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main => Host.objects.Where(o => o.activeInHierarchy && o.CompareTag("MainCamera")).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
        /// <summary>
        /// Returns the screen point unchanged, unlike Unity, which maps it through the camera's
        /// view.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
    }

    public class SpriteRenderer : Behaviour
    {
        public Bounds bounds;
    }

    public static class Graphics
    {
        /// <summary>The matrices drawn this frame, for the host to read.</summary>
        public static readonly List<Matrix4x4> drawn = new List<Matrix4x4>();
        public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer) => drawn.Add(matrix);
    }
}

namespace UnityEngine.Audio
{
    /// <summary>Named by the scripts' usings only.</summary>
    public class AudioMixer : Object { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent<T0>
    {
        event UnityAction<T0> listeners;
        public void AddListener(UnityAction<T0> call) => listeners += call;
        public void Invoke(T0 arg0) => listeners?.Invoke(arg0);
    }
}

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        float _value;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        public float value
        {
            get => _value;
            // Nothing keeps the value in a range here, unlike Unity's Slider, which clamps it
            // between minValue and maxValue.
            set { if (value != _value) { _value = value; onValueChanged.Invoke(value); } }
        }
    }

    public class Toggle : MonoBehaviour
    {
        bool _isOn;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        public bool isOn
        {
            get => _isOn;
            set { if (value != _isOn) { _isOn = value; onValueChanged.Invoke(value); } }
        }
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TMP_Text : MonoBehaviour
    {
        public string text;
        public void SetText(string value) => text = value;
    }

    public class TextMeshPro : TMP_Text { }
    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_Dropdown : MonoBehaviour
    {
        public int value;
    }

    public abstract class TMP_InputValidator : ScriptableObject
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }
}
