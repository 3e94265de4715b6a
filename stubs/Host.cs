// Stand-in for the Unity engine: the host's part that no script calls. It builds and clears
// scenes, clones objects, sets serialized fields by name, and steps frames: Awake, Start,
// FixedUpdate with the physics step, Update, coroutines, LateUpdate, end-of-frame coroutines
// and the frame's Destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        public const float step = 0.02f;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroying = new List<Object>();
        static List<Routine> routines = new List<Routine>();
        static bool loading;
        static double time;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double until;
        }

        /// <summary>
        /// All objects are gone, and so are the input and what was recorded. Scripts added until the
        /// next frame wake together at its start, as a loaded scene's do.
        /// </summary>
        public static void NewScene()
        {
            foreach (GameObject o in objects.ToList())
            {
                Remove(o);
            }
            routines.Clear();
            destroying.Clear();
            Input.axes.Clear();
            Input.keys.Clear();
            Input.lastFrame.Clear();
            Input.mouseButtons.Clear();
            Input.mousePosition = Vector3.zero;
            Gizmos.drawn.Clear();
            AudioSource.played.Clear();
            SceneManager.loaded.Clear();
            loading = true;
        }

        /// <summary>
        /// An object outside the scene, to be cloned by Instantiate; its children are parented to it.
        /// </summary>
        public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

        /// <summary>
        /// Sets serialized fields by name, as a scene file does: Set(target, "field", value, ...).
        /// </summary>
        public static void Set(Object target, params object[] namesAndValues)
        {
            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                Field(target.GetType(), (string)namesAndValues[i]).SetValue(target, namesAndValues[i + 1]);
            }
        }

        static FieldInfo Field(Type type, string name) => type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) ?? Field(type.BaseType, name);

        /// <summary>
        /// The components of type T on the scene's active objects, or on those within one object.
        /// </summary>
        public static List<T> All<T>(GameObject within = null) => Scene().Where(o => within == null || Within(o.transform, within.transform)).SelectMany(o => o.components.OfType<T>()).ToList();

        static bool Within(Transform t, Transform root) => t == root || t.parent != null && Within(t.parent, root);

        internal static List<GameObject> Scene() => objects.Where(o => o.inScene && o.activeInHierarchy).ToList();

        public static void Frame(int count = 1)
        {
            for (int i = 0; i < count; i++)
            {
                loading = false;
                // Unlike Unity, every frame here lasts exactly 0.02 s and runs FixedUpdate and the
                // physics step exactly once. Unity's frame time varies, and its fixed step can run
                // zero or several times in one frame.
                Time.deltaTime = step;
                time += step;
                foreach (GameObject o in Scene())
                {
                    Wake(o);
                }
                foreach (MonoBehaviour script in Scripts().Where(s => !s.started))
                {
                    script.started = true;
                    Send(script, "Start");
                }
                Each("FixedUpdate");
                Physics.Step();
                Each("Update");
                Resume(false);
                Each("LateUpdate");
                Resume(true);
                foreach (Object o in destroying.ToList())
                {
                    Remove(o);
                }
                destroying.Clear();
                Input.lastFrame = new HashSet<KeyCode>(Input.keys);
            }
        }

        /// <summary>
        /// What the editor does for the selected object: its scripts draw their gizmos.
        /// </summary>
        public static void DrawGizmos(GameObject selected) => SendAll(selected, "OnDrawGizmosSelected");

        static List<MonoBehaviour> Scripts() => Scene().SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => s.enabled).ToList();

        static void Each(string message)
        {
            foreach (MonoBehaviour script in Scripts().Where(s => s.started))
            {
                Send(script, message);
            }
        }

        internal static void SendAll(GameObject o, string message, params object[] args)
        {
            foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour>().Where(s => s.enabled).ToList())
            {
                Send(script, message, args);
            }
        }

        static void Send(MonoBehaviour script, string message, params object[] args)
        {
            MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void Wake(GameObject o)
        {
            if (loading || !o.inScene || !o.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour>().Where(s => !s.awoken).ToList())
            {
                script.awoken = true;
                Send(script, "Awake");
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) => Advance(new Routine { owner = owner, body = body });

        static void Advance(Routine routine)
        {
            routines.Remove(routine);
            if (routine.owner == null || !routine.body.MoveNext())
            {
                return;
            }
            routine.until = routine.body.Current is WaitForSeconds wait ? time + wait.seconds : 0;
            routines.Add(routine);
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Routine routine in routines.ToList())
            {
                if ((routine.body.Current is WaitForEndOfFrame) == endOfFrame && time + 1e-6 >= routine.until)
                {
                    Advance(routine);
                }
            }
        }

        internal static void Remove(Object o)
        {
            o.destroyed = true;
            if (o is GameObject g)
            {
                objects.Remove(g);
                g.components.ForEach(c => c.destroyed = true);
                g.transform.children.ToList().ForEach(t => Remove(t.gameObject));
                g.transform.parent?.children.Remove(g.transform);
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
            }
        }

        /// <summary>
        /// Instantiate: the object with its children and components, serialized fields copied, and
        /// references into the original pointing into the clone.
        /// </summary>
        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(original, null, map);
            foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (Type type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                        {
                            field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), map));
                        }
                    }
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (GameObject o in map.Values.OfType<GameObject>())
            {
                Wake(o);
            }
            return(copy);
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name) { tag = original.tag, layer = original.layer };
            copy.SetActive(original.activeSelf);
            map[original] = copy;
            foreach (Component component in original.components)
            {
                map[component] = component is Transform && component.GetType() == typeof(Transform) ? copy.transform : copy.Add(component.GetType());
            }
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.parent = parent;
            parent?.children.Add(copy.transform);
            foreach (Transform child in original.transform.children)
            {
                CloneTree(child.gameObject, copy.transform, map);
            }
            return(copy);
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object mapped))
            {
                return(mapped);
            }
            // Only generic lists are copied here with their items remapped. An array, or any other
            // object that is not a Unity Object, stays shared with the original, whereas Unity's
            // Instantiate gives the clone its own copies of serialized arrays and serializable
            // classes.
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return(copy);
            }
            return(value);
        }
    }
}
