// A plain stand-in for the Unity engine, not the engine itself: the objects of a scene and their
// components, with only the members that the scripts in src/ and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        // True once the object is destroyed: it then compares equal to null.
        internal virtual bool Gone => false;

        public static bool operator ==(Object a, Object b) => a is null || a.Gone ? b is null || b.Gone : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => this == other as Object;
        public override int GetHashCode() => base.GetHashCode();

        // Takes effect at the end of the frame.
        public static void Destroy(GameObject obj) => Engine.doomed.Add(obj);

        // Puts a copy of the prefab's object and of each of its components into the scene.
        public static Transform Instantiate(Transform original, Vector3 position, Quaternion rotation)
        {
            var source = original.gameObject;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag, active = source.active };
            foreach (var component in source.components.Skip(1))
                copy.Attach((Component)component.MemberwiseClone());
            copy.transform.position = position;
            return copy.transform;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new();
        internal readonly bool inScene;
        internal bool active = true, destroyed;

        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        // A new object is part of the scene, unless it is made as a prefab (inScene false).
        public GameObject(string name, bool inScene = true)
        {
            this.name = name;
            this.inScene = inScene;
            transform = (Transform)Attach(new Transform());
            if (inScene)
                Engine.scene.Add(this);
        }

        internal override bool Gone => destroyed;

        // In the scene, not destroyed, and active with all its parents.
        internal bool Live => inScene && !destroyed && active && (transform.parent is null || transform.parent.gameObject.Live);

        public void SetActive(bool value) => active = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type) => Attach((Component)Activator.CreateInstance(type));

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        internal override bool Gone => gameObject.Gone;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new();
        Transform parentTransform;

        // World position: it stays as it is when the parent changes.
        public Vector3 position { get; set; }
        public int childCount => children.Count;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        // Runs the routine to its first yield at once; the frames resume it from there.
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    }

    public class Camera : Component
    {
        public static Camera main => Engine.Objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        // A screen point is the world point of the same x and y.
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class Collider2D : Component
    {
        // The box's width and height, centred on the object's position.
        public Vector2 size = new Vector2(1, 1);

        internal bool Holds(Vector2 point) =>
            Math.Abs(point.x - transform.position.x) <= size.x / 2 && Math.Abs(point.y - transform.position.y) <= size.y / 2;
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip, float volumeScale) => Console.WriteLine("sound " + clip.name);
    }
}
