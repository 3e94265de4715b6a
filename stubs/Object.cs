// Stand-in for the Unity engine: objects, components and scripts, as plain as the game's scripts need.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661
    public class Object
    {
        internal bool destroyed;
        public virtual string name {get; set;}

        // A destroyed object compares equal to null, as the engine's objects do.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return(aNull || bNull ? aNull && bNull : ReferenceEquals(a, b));
        }
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Host.Clone(original, position, rotation);
        public static void Destroy(Object o) => Host.destroying.Add(o);
    }
#pragma warning restore CS0660, CS0661

    public class Component : Object
    {
        public GameObject gameObject {get; internal set;}
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public void StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool prefab;
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf {get; private set;} = true;
        public Transform transform {get; private set;}

        public GameObject(string name)
        {
            this.name = name;
            Add(typeof(Transform));
            Host.objects.Add(this);
        }

        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool inScene => !destroyed && (transform.parent == null ? !prefab : transform.parent.gameObject.inScene);

        /// <summary>
        /// Only the flag changes in this stub; Unity's SetActive also sends OnEnable or OnDisable
        /// to the object's enabled scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Add(typeof(T));
            Host.Wake(this);
            return(component);
        }

        internal Component Add(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            if (component is Transform added)
            {
                // A RectTransform takes the place of the plain Transform.
                components.Remove(transform);
                transform = added;
            }
            components.Add(component);
            return(component);
        }

        public static GameObject FindGameObjectWithTag(string tag) => Host.Scene().FirstOrDefault(o => o.tag == tag);
    }

    public class SerializeField : Attribute {}
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) {} }
    public class SpaceAttribute : Attribute {}
    /// <summary>
    /// The required types are dropped, so adding a script here adds nothing with it, whereas
    /// Unity's AddComponent also adds each required component that is missing.
    /// </summary>
    public class RequireComponent : Attribute { public RequireComponent(Type first, Type second) {} }
}
