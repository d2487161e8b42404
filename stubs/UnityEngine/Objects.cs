// A plain stand-in for the game engine's objects, not the engine: only what the scripts in src/
// call, plus the little that the host (the example and the tests) needs to build a scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static Object[] FindObjectsOfType(Type type)
        {
            Component[] found = GameObject.live.SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
            // Created with the asked element type, so the caller may cast it to, say, AudioSource[].
            Array array = Array.CreateInstance(type, found.Length);
            Array.Copy(found, array, found.Length);
            return (Object[])array;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public Renderer renderer => gameObject.renderer;
        public AudioSource audio => gameObject.audio;
        public GUITexture guiTexture => gameObject.guiTexture;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class GameObject : Object
    {
        /// <summary>The objects of the loaded scene, in the order the host made them.</summary>
        public static readonly List<GameObject> live = new List<GameObject>();

        public readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public string tag;

        /// <summary>For the host: a new object in the loaded scene.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            live.Add(this);
        }

        public Renderer renderer => GetComponent<Renderer>();
        public AudioSource audio => GetComponent<AudioSource>();
        public GUITexture guiTexture => GetComponent<GUITexture>();
        public Camera camera => GetComponent<Camera>();
        public Light light => GetComponent<Light>();
        public ParticleSystem particleSystem => GetComponent<ParticleSystem>();

        public static GameObject Find(string name) => live.FirstOrDefault(o => o.name == name);

        public static GameObject[] FindGameObjectsWithTag(string tag) => live.Where(o => o.tag == tag).ToArray();

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        /// <summary>For the host.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>For the host: calls the method of that name on every component that has one.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in components.ToList())
            {
                Engine.Call(component, methodName, value);
            }
        }
    }

    /// <summary>
    /// Positions follow the parent's position only, and Translate moves along the parent's axes;
    /// angles are Euler angles kept within 0-360, as the engine reports them, and a parent's
    /// angles are not passed on.
    /// </summary>
    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        Vector3 angles;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 localEulerAngles
        {
            get => angles;
            set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        public Vector3 eulerAngles
        {
            get => localEulerAngles;
            set => localEulerAngles = value;
        }

        public Quaternion localRotation => Quaternion.Euler(angles);

        public void Rotate(float x, float y, float z) => localEulerAngles = angles + new Vector3(x, y, z);

        public void Translate(float x, float y, float z) => localPosition = localPosition + new Vector3(x, y, z);

        static float Wrap(float angle) => (angle % 360 + 360) % 360;
    }
}
