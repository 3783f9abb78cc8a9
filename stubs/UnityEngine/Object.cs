// Stand-in for the Unity engine, written for this project: Object, GameObject and the components the scripts use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var clone = new GameObject(original.name + "(Clone)") { tag = original.tag };
            clone.active = original.active;
            var map = new Dictionary<object, object> { [original] = clone, [original.transform] = clone.transform };
            foreach (var c in original.components.Skip(1))
                map[c] = clone.AddComponent(c.GetType());
            // Every field is copied here, private ones included, while Unity copies only
            // serialized fields. Fields that point inside the original are redirected to the
            // clone, and other references stay shared.
            foreach (var c in original.components)
                for (var t = c.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var value = f.GetValue(c);
                        if (value is Dictionary<string, bool> bools) value = new Dictionary<string, bool>(bools);
                        else if (value != null && map.TryGetValue(value, out var own)) value = own;
                        f.SetValue(map[c], value);
                    }
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Engine.Join(clone);
            return clone;
        }

        public static void Destroy(GameObject obj, float t = 0f) => Engine.DestroyAfter(obj, t);

        public static void DontDestroyOnLoad(Object target) => ((target as GameObject) ?? ((Component)target).gameObject).keep = true;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true, keep, destroyed;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Scene.Where(g => g.active && g.tag == tag).ToArray();

        public void SendMessage(string methodName, object value)
        {
            if (destroyed) return;
            // A message no behaviour handles is silently ignored here, while Unity's SendMessage
            // logs an error when there is no receiver.
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(b, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class Behaviour : Component { }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
    }

    public class Camera : Behaviour { }

    public class Collider2D : Behaviour { }
    public class BoxCollider2D : Collider2D { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        /// <summary>
        /// The position is set at once in this stub, while Unity moves the body during the next
        /// physics step.
        /// </summary>
        public void MovePosition(Vector2 position) => transform.position = new Vector3(position.x, position.y, transform.position.z);
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.Audio
{
    // Nothing of this namespace is used; a namespace exists in an assembly only through a type.
    internal static class AudioNamespace { }
}
