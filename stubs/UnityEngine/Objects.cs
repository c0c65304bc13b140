// Stand-in for the Unity engine: the object model that the game's scripts use (objects, components,
// transforms, renderers, colliders, coroutine waits). Not Unity's code: written from the scripts' calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// This stub marks the object and its children destroyed at once, where Unity waits until
        /// the end of the frame. The cast also makes passing a component throw here, where Unity
        /// removes just that component.
        /// </summary>
        public static void Destroy(Object obj)
        {
            ((GameObject)obj).MarkDestroyed();
        }

        /// <summary>
        /// Copies only this object's own non-Transform components, and no child objects are cloned,
        /// unlike Unity, which copies the whole hierarchy.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component component in source.components.Where(c => !(c is Transform))) copy.Attach(component.Copy());
            foreach (Component component in copy.components) Engine.Add(component);
            return copy;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).keepOnLoad = true;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return Engine.objects.SelectMany(go => go.components).Where(type.IsInstanceOfType).ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform = new Transform();
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene, destroyed, keepOnLoad;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            Attach(transform);
            if (inScene) Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            if (inScene) Engine.Add(component);
            return component;
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        internal void MarkDestroyed()
        {
            destroyed = true;
            foreach (Transform child in transform.children) child.gameObject.MarkDestroyed();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public Component GetComponent(Type type)
        {
            return gameObject.GetComponent(type);
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)gameObject.GetComponent(typeof(T));
        }

        public Component GetComponentInChildren(Type type)
        {
            Component found = GetComponent(type);
            foreach (Transform child in transform.children) found = found ?? child.GetComponentInChildren(type);
            return found;
        }

        internal virtual Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
        internal bool started;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        // As in Unity, this stops only coroutines started by name; the game starts none that way.
        public void StopCoroutine(string methodName) { }
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation;

        /// <summary>
        /// This stub takes the world position as the parent's position plus the local offset,
        /// ignoring the parent's rotation and scale, unlike Unity.
        /// </summary>
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 stays = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = stays;
            }
        }

        public Vector3 forward
        {
            get
            {
                float x = rotation.eulerAngles.x * Mathf.Deg2Rad, y = rotation.eulerAngles.y * Mathf.Deg2Rad;
                return new Vector3(Mathf.Sin(y) * Mathf.Cos(x), -Mathf.Sin(x), Mathf.Cos(y) * Mathf.Cos(x));
            }
        }

        public Transform FindChild(string name)
        {
            return children.FirstOrDefault(child => child.gameObject.name == name);
        }
    }

    public class Renderer : Component
    {
        public Material material = new Material();

        internal override Component Copy()
        {
            Renderer copy = (Renderer)base.Copy();
            copy.material = new Material { color = material.color, renderQueue = material.renderQueue };
            return copy;
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public int renderQueue;
        private readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
        private readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public void SetTextureScale(string name, Vector2 scale) { scales[name] = scale; }
        public Vector2 GetTextureScale(string name) { return scales.GetValueOrDefault(name, new Vector2(1, 1)); }
        public void SetTextureOffset(string name, Vector2 offset) { offsets[name] = offset; }
        public Vector2 GetTextureOffset(string name) { return offsets.GetValueOrDefault(name); }
    }

    public class Camera : Behaviour
    {
        public float fov = 60;
        public Rect rect = new Rect(0, 0, 1, 1);
    }

    public class BoxCollider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Texture : Object { }

    public class AudioClip : Object { }

    public class GUIStyle { }

    public sealed class Coroutine { }

    public sealed class WaitForEndOfFrame { }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
