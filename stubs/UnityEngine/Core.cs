// Stand-in for the Unity engine, not the engine: the members that the scripts, the start and the
// tests call, and the frame loop that the engine would run.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up => new Vector3(0f, 1f, 0f);
        public static Vector3 forward => new Vector3(0f, 0f, 1f);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

        internal float this[int i]
        {
            get => i == 0 ? x : i == 1 ? y : z;
            set
            {
                if (i == 0) x = value;
                else if (i == 1) y = value;
                else z = value;
            }
        }

        /// <summary>
        /// This divides by the length even when it is zero, which gives NaN, unlike Unity, which
        /// sets a near-zero vector to zero.
        /// </summary>
        public void Normalize() => this = this * (1f / magnitude);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
    }

    public static class Mathf
    {
        public static float Abs(float f) => MathF.Abs(f);
        public static float Min(float a, float b) => MathF.Min(a, b);

        // Shortest signed difference from current to target, in degrees.
        public static float DeltaAngle(float current, float target) => ((target - current) % 360f + 540f) % 360f - 180f;
    }

    public static class Time
    {
        public const float fixedDeltaTime = 0.02f;
    }

    public enum Space { Self }
    public enum RigidbodyInterpolation { Interpolate }
    public enum CollisionDetectionMode { Continuous }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class RequireComponentAttribute : Attribute
    {
        public RequireComponentAttribute(Type type, Type type2) { }
    }

    public class Object
    {
        public string name;
    }

    public class GameObject : Object
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();

        public Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        /// <summary>
        /// This only sets the flag: no OnEnable or OnDisable is sent, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => scene.FirstOrDefault(o => o.activeSelf && o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localEulerAngles;
        public Transform parent;

        public Vector3 forward => Turn(Vector3.forward);

        public void Translate(Vector3 translation, Space relativeTo) => position += Turn(translation);

        /// <summary>
        /// The angles are added straight to localEulerAngles, with no wrap into 0 to 360. Unity
        /// instead composes a rotation and reads the angles back within 0 to 360.
        /// </summary>
        public void Rotate(float x, float y, float z, Space relativeTo) => localEulerAngles += new Vector3(x, y, z);

        public bool IsChildOf(Transform t) => this == t || parent != null && parent.IsChildOf(t);

        // The engine's order: about z, then x, then y.
        internal Vector3 Turn(Vector3 v) => Around(Around(Around(v, 2, localEulerAngles.z), 0, localEulerAngles.x), 1, localEulerAngles.y);

        internal Vector3 TurnBack(Vector3 v) => Around(Around(Around(v, 1, -localEulerAngles.y), 0, -localEulerAngles.x), 2, -localEulerAngles.z);

        static Vector3 Around(Vector3 v, int axis, float degrees)
        {
            float a = degrees * MathF.PI / 180f, vj = v[(axis + 1) % 3], vk = v[(axis + 2) % 3];
            v[(axis + 1) % 3] = vj * MathF.Cos(a) - vk * MathF.Sin(a);
            v[(axis + 2) % 3] = vj * MathF.Sin(a) + vk * MathF.Cos(a);
            return v;
        }
    }

    // Orthographic: screen point (x, y, z) is position + x * right + y * up + z * forward.
    public class Camera : Component
    {
        public static Camera main => GameObject.scene.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + transform.Turn(position);

        public Vector3 WorldToScreenPoint(Vector3 position) => transform.TurnBack(position - transform.position);

        public Ray ScreenPointToRay(Vector3 position) => new Ray { origin = ScreenToWorldPoint(position), direction = transform.forward };
    }

    // The host sets mousePosition, buttons (0 left, 1 right, 2 middle) and scroll between frames.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool[] buttons = new bool[3];
        public static float scroll;

        static bool[] held = new bool[3], before = new bool[3];
        static float lastY, moveY, frameScroll;

        internal static void Read()
        {
            before = held;
            held = (bool[])buttons.Clone();
            moveY = mousePosition.y - lastY;
            lastY = mousePosition.y;
            frameScroll = scroll;
            scroll = 0f;
        }

        public static bool GetMouseButton(int button) => held[button];
        public static bool GetMouseButtonDown(int button) => held[button] && !before[button];
        public static bool GetMouseButtonUp(int button) => !held[button] && before[button];
        /// <summary>
        /// Any axis name other than Mouse Y gives the wheel value, unlike Unity, which throws for
        /// an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Mouse Y" ? moveY * 0.1f : frameScroll;
    }

    // Host side: the engine's frame loop; the messages are called by name, as the engine does.
    public static class Engine
    {
        public static void Clear()
        {
            GameObject.scene.Clear();
            Input.mousePosition = new Vector3();
            Input.buttons = new bool[3];
            Input.Read();
        }

        public static void Frame()
        {
            Input.Read();
            Send(GameObject.scene, "Start");
            // Exactly one FixedUpdate runs each frame, unlike Unity, where the count per frame
            // follows the elapsed time.
            Send(GameObject.scene, "FixedUpdate");
            if (Input.GetMouseButtonDown(0) && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit))
                Send(new[] { hit.transform.gameObject }, "OnMouseDown");
            Send(GameObject.scene, "Update");
        }

        static void Send(IEnumerable<GameObject> objects, string message)
        {
            foreach (MonoBehaviour b in objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList())
            {
                // Start comes once, before any other message.
                if (b.gameObject.activeSelf && b.started != (message == "Start"))
                {
                    b.started = true;
                    b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, null);
                }
            }
        }
    }
}
