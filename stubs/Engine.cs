// Stand-in for the Unity engine (UnityEngine), not the game's code: the objects, frames, rendering, sound and
// input that the game's scripts call, kept as plain state that a run can read, plus the host's part (Host).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly List<Component> s_world = new List<Component>();

        public virtual string name { get; set; }

        public static T FindObjectOfType<T>()
        {
            // This stub matches inactive objects too and gives the first in creation order,
            // whereas Unity's FindObjectOfType skips objects that are not active.
            return s_world.OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        public int layer;
        public readonly Transform transform;
        private readonly List<Component> m_components = new List<Component>();

        public GameObject(string _name)
        {
            name = _name;
            transform = AddComponent<Transform>();
        }

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool _value)
        {
            activeSelf = _value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Here Awake waits for the next Host.RunFrame, whereas Unity calls it inside
            // AddComponent when the object is active.
            T component = new T { gameObject = this };
            m_components.Add(component);
            s_world.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return m_components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;
        internal bool m_started;

        internal bool Runs
        {
            // Only the object's own flag counts here, whereas Unity also stops behaviours whose
            // parent object is inactive.
            get { return enabled && gameObject.activeSelf; }
        }

        internal void Send(string _message)
        {
            MethodInfo method = GetType().GetMethod(_message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    // The host's part: what Unity's player loop does with a loaded scene.
    public static class Host
    {
        // Awake of every behaviour added since the last frame, Start of each running one not yet started,
        // then Update of each running one, in order of creation.
        public static void RunFrame(float _deltaTime)
        {
            Time.deltaTime = _deltaTime;
            List<MonoBehaviour> behaviours = Object.s_world.OfType<MonoBehaviour>().ToList();
            // Here Awake runs even on inactive objects, whereas Unity holds it back until the
            // object is first active.
            foreach (MonoBehaviour b in behaviours.Where(_b => !_b.m_awoken))
            {
                b.m_awoken = true;
                b.Send("Awake");
            }
            foreach (MonoBehaviour b in behaviours.Where(_b => !_b.m_started && _b.Runs))
            {
                b.m_started = true;
                b.Send("Start");
            }
            foreach (MonoBehaviour b in behaviours.Where(_b => _b.Runs))
            {
                b.Send("Update");
            }
            Input.SetMouse(0f, 0f, false);
        }

        public static void Clear()
        {
            Object.s_world.Clear();
            Input.SetMouse(0f, 0f, false);
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain field, so setting it keeps localPosition and the world position moves, whereas
        /// Unity's parent setter keeps the world position.
        /// </summary>
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Vector3 position
        {
            // Scale is left out here, whereas in Unity a parent's localScale also scales the
            // child's offset.
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public void Rotate(float _x, float _y, float _z)
        {
            localRotation = localRotation * Quaternion.Euler(_x, _y, _z);
        }
    }

    public class Material : Object
    {
        public Color color = new Color(1f, 1f, 1f);
        public Vector2 mainTextureOffset;
        public readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string _name, Color _value)
        {
            colors[_name] = _value;
        }
    }

    public class Renderer : Behaviour
    {
        /// <summary>
        /// Every read gets the same instance, whereas Unity's material getter makes a copy for the
        /// renderer on first use.
        /// </summary>
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        public Vector3[] points = new Vector3[0];

        public void SetVertexCount(int _count)
        {
            Array.Resize(ref points, _count);
        }

        public void SetPositions(Vector3[] _positions)
        {
            Array.Copy(_positions, points, Math.Min(_positions.Length, points.Length));
        }
    }

    public class LensFlare : Behaviour
    {
    }

    public class Sprite : Object
    {
    }

    public class ParticleSystem : Component
    {
        private bool m_emitting = true;

        public EmissionModule emission
        {
            get { return new EmissionModule { m_system = this }; }
        }

        public struct EmissionModule
        {
            internal ParticleSystem m_system;

            public bool enabled
            {
                get { return m_system.m_emitting; }
                set { m_system.m_emitting = value; }
            }
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public float pitch = 1f;
        public readonly List<AudioClip> oneShots = new List<AudioClip>();

        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true until Stop, whereas in Unity it turns false when the clip ends.
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip _clip)
        {
            oneShots.Add(_clip);
        }
    }

    public static class Input
    {
        private static float s_mouseX;
        private static float s_mouseY;
        private static bool s_button;

        // The host's part: the mouse's movement and left button for the next frame only.
        public static void SetMouse(float _x, float _y, bool _button)
        {
            s_mouseX = _x;
            s_mouseY = _y;
            s_button = _button;
        }

        public static bool GetMouseButtonDown(int _button)
        {
            return _button == 0 && s_button;
        }

        public static float GetAxis(string _axis)
        {
            return _axis == "Mouse X" ? s_mouseX : _axis == "Mouse Y" ? s_mouseY : 0f;
        }
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    // The editor draws these; a run has nothing to draw on.
    public static class Debug
    {
        public static void DrawRay(Vector3 _start, Vector3 _direction)
        {
        }
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawLine(Vector3 _from, Vector3 _to)
        {
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string _header)
        {
        }
    }
}
