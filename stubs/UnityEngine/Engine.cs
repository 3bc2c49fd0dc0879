// A plain stand-in for the Unity engine, not the engine itself: the frame loop, scenes, mouse input and
// 2D hits. Engine is not Unity's: it lets the host (example/) load scenes, click and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        const int FramesPerSecond = 60;

        // The builders of the scenes, by name.
        public static readonly Dictionary<string, Action> Scenes = new();

        internal static readonly List<GameObject> scene = new();
        internal static readonly List<GameObject> doomed = new();
        static readonly List<(MonoBehaviour owner, IEnumerator body, double due)> routines = new();
        internal static string activeScene, sceneToLoad;
        static long frame;

        static double time => (double)frame / FramesPerSecond;

        // The scene's objects that get calls, can be found and can be hit.
        public static IEnumerable<GameObject> Objects => scene.Where(o => o.Live);

        // Destroys every object of the scene and builds the named one.
        public static void Load(string name)
        {
            foreach (var o in scene)
                o.destroyed = true;
            scene.Clear();
            doomed.Clear();
            routines.Clear();
            sceneToLoad = null;
            activeScene = name;
            Console.WriteLine("scene " + name);
            Scenes[name]();
            // A new scene shows as its Starts leave it, as it does in its first frame.
            StartAll();
        }

        // Presses the left mouse button at a screen point, and runs the frame of the press.
        public static void Press(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.pressed = true;
            Frame();
            Input.pressed = false;
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * FramesPerSecond); i > 0; i--)
                Frame();
        }

        public static void Frame()
        {
            frame++;
            var behaviours = StartAll();
            if (Input.pressed)
            {
                var hit = Physics2D.Raycast(Input.mousePosition, Vector2.zero).collider;
                if (hit != null)
                    foreach (var b in hit.gameObject.components.OfType<MonoBehaviour>().ToList())
                        Call(b, "OnMouseDown");
            }
            foreach (var b in behaviours.Where(b => b.gameObject.Live))
                Call(b, "Update");
            foreach (var routine in routines.ToList())
            {
                if (routine.due > time + 1e-6)
                    continue;
                routines.Remove(routine);
                if (!routine.owner.Gone)
                    Resume(routine.owner, routine.body);
            }
            foreach (var o in doomed.ToList())
                Remove(o);
            doomed.Clear();
            if (sceneToLoad != null)
                Load(sceneToLoad);
        }

        // Start of every behaviour not yet started, all before any Update.
        static List<MonoBehaviour> StartAll()
        {
            var behaviours = Objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            return behaviours;
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator body)
        {
            if (body.MoveNext())
                routines.Add((owner, body, time + (body.Current is WaitForSeconds wait ? wait.seconds : 0)));
        }

        // Start, Update and OnMouseDown are private in the scripts, and not every script has each.
        static void Call(MonoBehaviour behaviour, string method) =>
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(behaviour, null);

        static void Remove(GameObject o)
        {
            foreach (var child in scene.Where(c => c.transform.parent == o.transform).ToList())
                Remove(child);
            o.transform.parent = null;
            o.destroyed = true;
            scene.Remove(o);
        }
    }

    public static class Input
    {
        internal static bool pressed;

        public static Vector3 mousePosition { get; internal set; }

        // True only in the frame of a press.
        public static bool GetMouseButtonDown(int button) => button == 0 && pressed;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        // Hits the collider whose box holds the point, the one nearest the camera (lowest z) where several do.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => new RaycastHit2D
        {
            collider = Engine.Objects.Select(o => o.GetComponent<Collider2D>())
                .Where(c => c != null && c.Holds(origin))
                .OrderBy(c => c.transform.position.z)
                .FirstOrDefault()
        };
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        // Takes effect at the end of the frame.
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;

        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
