// Stand-in for the Unity engine (UnityEngine.dll): scene objects, components and the plain ones the scripts use.
// No rendering, sound or animation playback: each component only keeps what the scripts give it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        /// <summary>A destroyed object tests false.</summary>
        public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;

        public static void Destroy(Object obj, float t = 0) => Engine.DestroyLater(obj, t);

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Instantiate(original, go => { go.transform.position = position; go.transform.rotation = rotation; });

        static T Instantiate<T>(T original, Action<GameObject> place) where T : Object
        {
            // Only a GameObject can be copied here, since the cast throws for anything else; Unity
            // also accepts a component and returns the matching component on the copy.
            var copy = Engine.Copy((GameObject)(Object)original, null);
            copy.name = original.name + "(Clone)";
            place?.Invoke(copy);
            copy.AwakeTree();
            return (T)(Object)copy;
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Any string is accepted here; Unity throws when a tag that is not defined in the project
        /// is assigned.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public bool activeSelf { get; internal set; } = true;
        internal readonly List<Component> components = new List<Component>();

        /// <summary>A new object joins the scene; a RectTransform among the types makes it a UI object.</summary>
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            Engine.Scene.Add(this);
            foreach (var t in types.Where(t => !typeof(Transform).IsAssignableFrom(t)))
                AddComponent(t);
        }

        public bool active => activeSelf;
        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Camera camera => GetComponent<Camera>();

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value && !Engine.Loading) AwakeTree();
        }

        /// <summary>Awake for every component of this object and its children that is active and has not had it.</summary>
        internal void AwakeTree()
        {
            if (!activeInHierarchy) return;
            foreach (var c in components.OfType<MonoBehaviour>().Where(c => !c.awoken).ToList())
            {
                c.awoken = true;
                Engine.Send(c, "Awake");
            }
            foreach (Transform child in transform) child.gameObject.AwakeTree();
        }

        public T GetComponent<T>() => transform is T t ? t : components.OfType<T>().FirstOrDefault();
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (!Engine.Loading) AwakeTree();
            return c;
        }

        /// <summary>
        /// The name is matched whole here, while Unity reads a name containing '/' as a path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.Scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Scene.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;
        public Collider collider => GetComponent<Collider>();
        public GUIText guiText => GetComponent<GUIText>();
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal Component Copy() => (Component)MemberwiseClone();
    }

    /// <summary>Scripts: the engine calls their messages by name (see Engine); they invoke and run coroutines in game time.</summary>
    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        Quaternion local = Quaternion.identity;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Quaternion localRotation { get => local; set => local = value.normalized; }

        /// <summary>A new parent keeps the world position and rotation.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? local : parent.rotation * local;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value.normalized;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;

        /// <summary>Moves in the object's own space.</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;

        /// <summary>Turns about the object's own axes.</summary>
        public void Rotate(Vector3 eulers) => localRotation = local * Quaternion.Euler(eulers);

        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform { }

    /// <summary>A box trigger of the given size, centred on its object and aligned with the world axes.</summary>
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Camera : Component
    {
        public float fieldOfView = 60;
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> flags = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => flags[name] = value;
        public bool GetBool(string name) => flags.TryGetValue(name, out var v) && v;
        public override string ToString() => string.Join(", ", flags.Select(f => f.Key + "=" + f.Value));
    }

    public class AudioSource : Component
    {
        public bool mute;
        /// <summary>
        /// Plays nothing in this stub; Unity starts the source's clip.
        /// </summary>
        public void Play() { }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class GUIText : Component
    {
        public string text = "";
        public Material material = new Material();
    }

    public class Sprite : Object { }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Component
    {
        public Color color = Color.white;
    }

    public class InputField : Component { }
}
