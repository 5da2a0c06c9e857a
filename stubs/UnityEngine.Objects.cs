// Stand-in for UnityEngine's scene objects, components, assets, Input and PlayerPrefs: only the
// members the game scripts use. Host.cs drives them as the engine would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) { return Host.Instantiate(original, position, rotation); }

        /// <summary>
        /// Takes effect at the end of the frame in which t seconds have passed.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) { Host.timers.Add(new Host.Timer { due = Time.time + t, destroy = obj }); }

        public static T[] FindObjectsOfType<T>() { return Host.objects.Where(o => o.activeInHierarchy && Host.Live(o)).SelectMany(o => o.GetComponents<T>()).ToArray(); }

        internal Object Copy() { return (Object)MemberwiseClone(); }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool prefab;
        internal List<Component> components = new List<Component>();
        public Transform transform { get; internal set; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            Host.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value) { activeSelf = value; }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        /// <summary>
        /// Awake runs at once on an object in the scene, as the engine does.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (Host.Live(this))
                Host.Send(component, "Awake");
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
    }

    /// <summary>
    /// Keeps its pose relative to its parent, so children ride with it. Scale is not kept.
    /// </summary>
    public class Transform : Component
    {
        Vector3 localPosition;
        Quaternion localRotation = Quaternion.identity;
        public Transform parent { get; internal set; }
        internal List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        /// <summary>
        /// The world pose is kept.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            if (parent != null)
                parent.children.Remove(this);
            parent = newParent;
            if (newParent != null)
                newParent.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
        }

        public void Rotate(Vector3 eulers) { rotation = rotation * Quaternion.Euler(eulers); }

        public void Translate(Vector3 translation) { position = position + rotation * translation; }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time) { Host.timers.Add(new Host.Timer { due = Time.time + time, owner = this, method = methodName }); }

        public void StartCoroutine(IEnumerator routine) { Host.Resume(this, routine); }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The first camera in the scene tagged "MainCamera".
        /// </summary>
        public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera"); } }
    }

    public class Animator : Behaviour
    {
        Dictionary<int, bool> bools = new Dictionary<int, bool>();

        public static int StringToHash(string name) { return name.GetHashCode(); }

        public void SetBool(int id, bool value) { bools[id] = value; }

        public bool GetBool(string name)
        {
            bool value;
            return bools.TryGetValue(StringToHash(name), out value) && value;
        }
    }

    /// <summary>
    /// A rectangle of size, centred on its transform and turned with it.
    /// </summary>
    public class SpriteRenderer : Component
    {
        public Vector2 size = new Vector2(1, 1);

        public Bounds bounds { get { return Host.Box(transform, Vector3.zero, size); } }
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class Material : Object { }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    /// <summary>
    /// The mouse button 0, which the engine also raises for a touch. The caller presses and releases
    /// it as a device would; each change is seen for one frame.
    /// </summary>
    public static class Input
    {
        static bool down, up;
        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }

        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

        public static void PressMouse(Vector3 position)
        {
            mousePosition = position;
            down = true;
        }

        public static void ReleaseMouse(Vector3 position)
        {
            mousePosition = position;
            up = true;
        }

        internal static void EndFrame() { down = up = false; }
    }

    /// <summary>
    /// Kept in memory for as long as the process runs.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, float> floats = new Dictionary<string, float>();

        public static float GetFloat(string key, float defaultValue = 0)
        {
            float value;
            return floats.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetFloat(string key, float value) { floats[key] = value; }

        public static void Save() { }
    }
}
