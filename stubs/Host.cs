// Stand-in for the engine's own part: the frame loop, messages found by name, Invoke and coroutines,
// a plain physics step, Instantiate and Destroy. The start (play/) and the tests call Reset, Prefab,
// Step and Run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// Every Step is one frame and one fixed step of 0.02 s, so FixedUpdate runs exactly once a
        /// frame. In Unity, frame time varies and FixedUpdate may run zero or several times a
        /// frame.
        /// </summary>
        public const float step = 0.02f;
        const BindingFlags declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Timer> timers = new List<Timer>();
        internal static List<Func<bool>> tweens = new List<Func<bool>>();
        static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static int steps;

        /// <summary>
        /// A due Invoke, coroutine or Destroy.
        /// </summary>
        internal class Timer
        {
            public float due;
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public Object destroy;
        }

        /// <summary>
        /// Empties the scene and sets the clock and the random sequence back to their start.
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            timers.Clear();
            tweens.Clear();
            touching.Clear();
            steps = 0;
            Time.time = 0;
            Random.generator = new System.Random(0);
        }

        /// <summary>
        /// Keeps the object and its children out of the loop, as a prefab asset; copies of it join.
        /// </summary>
        public static void Prefab(GameObject gameObject)
        {
            gameObject.prefab = true;
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / step); i > 0; i--)
                Step();
        }

        public static void Step()
        {
            Time.time = ++steps * step;
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled && !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            Each("FixedUpdate");
            Physics();
            Each("Update");
            foreach (Timer timer in Due(t => t.destroy == null).Where(t => !t.owner.destroyed && Live(t.owner.gameObject) && t.owner.gameObject.activeInHierarchy))
            {
                if (timer.routine != null)
                    Resume(timer.owner, timer.routine);
                else
                    Send(timer.owner, timer.method);
            }
            tweens.RemoveAll(tween => !tween());
            Each("LateUpdate");
            foreach (Timer timer in Due(t => t.destroy != null))
                Remove(timer.destroy);
            Input.EndFrame();
        }

        public static bool Live(GameObject gameObject)
        {
            Transform root = gameObject.transform;
            while (root != null && root.parent != null)
                root = root.parent;
            return !gameObject.destroyed && (root == null || !root.gameObject.prefab);
        }

        /// <summary>
        /// Calls the named method, private or public, of the component's class or a base class. As in
        /// the engine, a script's exception is logged and the frame goes on.
        /// </summary>
        internal static void Send(Component component, string method, params object[] args)
        {
            var key = (component.GetType(), method, args.Length);
            MethodInfo found;
            if (!methods.TryGetValue(key, out found))
            {
                for (Type type = key.Item1; type != null && found == null; type = type.BaseType)
                    found = type.GetMethods(declared).FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
                methods[key] = found;
            }
            if (found == null)
                return;
            try { found.Invoke(component, args); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (!routine.MoveNext())
                return;
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            timers.Add(new Timer { due = Time.time + (wait != null ? wait.seconds : step), owner = owner, routine = routine });
        }

        /// <summary>
        /// The world bounds of a box of size around center, turned with the transform.
        /// </summary>
        internal static Bounds Box(Transform transform, Vector3 center, Vector3 size)
        {
            Quaternion rotation = transform.rotation;
            Vector3 extents = Vector3.zero;
            foreach (Vector3 axis in new[] { new Vector3(size.x, 0, 0), new Vector3(0, size.y, 0), new Vector3(0, 0, size.z) })
            {
                Vector3 turned = rotation * axis;
                extents = extents + new Vector3(Math.Abs(turned.x), Math.Abs(turned.y), Math.Abs(turned.z));
            }
            return new Bounds(transform.position + rotation * center, extents);
        }

        /// <summary>
        /// Copies the object with its children and components, points references inside the copy at
        /// the copy, and runs Awake on it.
        /// </summary>
        internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, null, copies);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component component in copies.Values.OfType<Component>())
                for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (FieldInfo field in type.GetFields(declared))
                    {
                        Object value = field.GetValue(component) as Object;
                        if (value != null && copies.ContainsKey(value))
                            field.SetValue(component, copies[value]);
                    }
            // Awake is sent to every copied script, even on an inactive object; Unity defers Awake
            // until the object is first active.
            foreach (MonoBehaviour behaviour in copies.Values.OfType<MonoBehaviour>())
                Send(behaviour, "Awake");
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = (GameObject)original.Copy();
            copy.prefab = false;
            copy.components = new List<Component>();
            copies[original] = copy;
            objects.Add(copy);
            foreach (Component component in original.components)
            {
                Component clone = (Component)(copies[component] = component.Copy());
                clone.gameObject = copy;
                copy.components.Add(clone);
                if (clone is MonoBehaviour)
                    ((MonoBehaviour)clone).started = false;
            }
            copy.transform = (Transform)copies[original.transform];
            copy.transform.children = new List<Transform>();
            copy.transform.parent = parent;
            if (parent != null)
                parent.children.Add(copy.transform);
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, copy.transform, copies);
            return copy;
        }

        static void Each(string method)
        {
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled && b.started))
                Send(behaviour, method);
        }

        static List<Timer> Due(Func<Timer, bool> kind)
        {
            List<Timer> due = timers.Where(t => kind(t) && t.due <= Time.time + 0.001f).ToList();
            timers.RemoveAll(due.Contains);
            return due;
        }

        static void Remove(Object target)
        {
            target.destroyed = true;
            Component component = target as Component;
            GameObject gameObject = target as GameObject;
            if (component != null)
                component.gameObject.components.Remove(component);
            else
            {
                objects.Remove(gameObject);
                if (gameObject.transform.parent != null)
                    gameObject.transform.parent.children.Remove(gameObject.transform);
                foreach (Transform child in gameObject.transform.children.ToList())
                    Remove(child.gameObject);
            }
        }

        static bool Moving(Collider collider)
        {
            for (Transform t = collider.transform; t != null; t = t.parent)
            {
                Rigidbody body = t.GetComponent<Rigidbody>();
                if (body != null)
                    return !body.isKinematic;
            }
            return false;
        }

        /// <summary>
        /// Moves the bodies by gravity and velocity, kept to their freeze constraints. Then each pair of
        /// colliders that begins to overlap while one of them moves gets OnCollisionEnter on both sides,
        /// or OnTriggerEnter where either is a trigger, with the contact at the centre of the overlap.
        /// There is no other collision response.
        /// </summary>
        static void Physics()
        {
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>().Where(b => !b.isKinematic))
            {
                Vector3 v = body.velocity + new Vector3(0, body.useGravity ? -9.81f * step : 0, 0);
                Func<RigidbodyConstraints, float, float> free = (axis, value) => (body.constraints & axis) != 0 ? 0 : value;
                body.velocity = new Vector3(free(RigidbodyConstraints.FreezePositionX, v.x), free(RigidbodyConstraints.FreezePositionY, v.y), free(RigidbodyConstraints.FreezePositionZ, v.z));
                body.transform.position = body.transform.position + body.velocity * step;
            }
            Collider[] colliders = Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToArray();
            Bounds[] bounds = colliders.Select(c => c.bounds).ToArray();
            bool[] moving = colliders.Select(Moving).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Vector3 min = Max(bounds[i].min, bounds[j].min), max = Min(bounds[i].max, bounds[j].max);
                    // A pair counts only if one side has a non-kinematic body. Unlike Unity, a
                    // trigger meeting a kinematic body gets no OnTriggerEnter here.
                    if (a.gameObject == b.gameObject || !(moving[i] || moving[j]) || min.x >= max.x || min.y >= max.y || min.z >= max.z)
                        continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                        continue;
                    ContactPoint[] contacts = { new ContactPoint { point = (min + max) * 0.5f } };
                    bool trigger = a.isTrigger || b.isTrigger;
                    SendAll(a.gameObject, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)b : new Collision { collider = b, contacts = contacts });
                    SendAll(b.gameObject, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)a : new Collision { collider = a, contacts = contacts });
                }
            touching = now;
        }

        static void SendAll(GameObject gameObject, string method, object arg)
        {
            // Messages go only to scripts on the collider's own object; Unity also sends them to
            // the object of the Rigidbody that owns a child collider.
            foreach (MonoBehaviour behaviour in gameObject.GetComponents<MonoBehaviour>())
                Send(behaviour, method, arg);
        }

        static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z)); }

        static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z)); }
    }
}
