// Stand-in for the Unity engine: the player loop and the services that the game's scripts call
// (time, input, screen, GUI, sound, saved preferences, physics, level loading). Not Unity's code:
// written from the scripts' calls. The host drives it: it sets Screen, Input and Application.levelLoader,
// and calls Engine.Frame() once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int frame;
            public double until;
            public bool done;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Behaviour> behaviours = new List<Behaviour>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static int frameCount;
        private static double now;

        // A prefab: an object outside the scene that does not run itself; its clones do.
        public static GameObject Prefab(string name)
        {
            return new GameObject(name, false);
        }

        public static void Reset()
        {
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
            Application.pendingLevel = null;
            Application.quitRequested = false;
        }

        public static void Frame()
        {
            frameCount++;
            now += Time.deltaTime;
            Time.time = (float)now;
            foreach (Behaviour behaviour in behaviours.ToArray())
                if (!behaviour.started) { behaviour.started = true; Send(behaviour, "Start"); }
            foreach (Behaviour behaviour in behaviours.ToArray()) Send(behaviour, "Update");
            foreach (Routine routine in routines.ToArray())
                if (!routine.done && routine.frame < frameCount && now + 1E-6 >= routine.until) Step(routine);
            foreach (Behaviour behaviour in behaviours.ToArray()) Send(behaviour, "LateUpdate");
            GUI.BeginFrame();
            foreach (Behaviour behaviour in behaviours.ToArray()) Send(behaviour, "OnGUI");
            RemoveDestroyed();
            string level = Application.pendingLevel;
            if (level == null) return;
            Application.pendingLevel = null;
            foreach (GameObject root in objects.Where(go => go.transform.parent == null && !go.keepOnLoad)) root.MarkDestroyed();
            RemoveDestroyed();
            Application.levelLoader(level);
        }

        internal static void Add(Component component)
        {
            if (!(component is Behaviour behaviour)) return;
            behaviours.Add(behaviour);
            Send(behaviour, "Awake");
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Step(routine);
            return new Coroutine();
        }

        private static void Step(Routine routine)
        {
            try
            {
                routine.done = !routine.steps.MoveNext();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                routine.done = true;
            }
            routine.frame = frameCount;
            // Only a WaitForSeconds delays a routine here. Any other yielded value resumes it on
            // the next frame, including a Coroutine, which in Unity waits until that coroutine
            // ends.
            WaitForSeconds wait = routine.done ? null : routine.steps.Current as WaitForSeconds;
            routine.until = wait == null ? 0 : now + wait.seconds;
        }

        private static void Send(Behaviour behaviour, string message)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try
            {
                method?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        private static void RemoveDestroyed()
        {
            objects.RemoveAll(go => go.destroyed);
            behaviours.RemoveAll(behaviour => behaviour.gameObject.destroyed);
            routines.RemoveAll(routine => routine.done || routine.owner.gameObject.destroyed);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 1/40 s, whereas Unity's deltaTime is the measured length of the last frame.
        /// </summary>
        public static readonly float deltaTime = 1f / 40; // the game sets targetFrameRate 40
        public static float time;
        /// <summary>
        /// Engine.Frame never reads timeScale, so Time.time advances whatever its value, whereas
        /// Unity scales game time by it.
        /// </summary>
        public static float timeScale = 1;
    }

    public static class Screen
    {
        public static int width, height;
    }

    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static Vector3 acceleration;
        public static Vector3 mousePosition;
        public static string buttonDown, buttonUp;

        public static bool GetButtonDown(string buttonName) { return buttonDown == buttonName; }
        public static bool GetButtonUp(string buttonName) { return buttonUp == buttonName; }
    }

    public static class Application
    {
        public static RuntimePlatform platform;
        public static int targetFrameRate = -1;
        public static bool quitRequested;
        public static Action<string> levelLoader;
        internal static string pendingLevel;

        public static void Quit()
        {
            quitRequested = true;
            PlayerPrefs.Save();
        }

        public static void LoadLevel(string name)
        {
            pendingLevel = name;
        }
    }

    // Records what is drawn each frame for the host to show; a button is pressed by the frame's new touch.
    public static class GUI
    {
        public static readonly List<(string name, Rect rect)> textures = new List<(string, Rect)>();
        public static readonly List<(string text, Rect rect)> labels = new List<(string, Rect)>();
        private static readonly Stack<Vector2> groups = new Stack<Vector2>();
        private static Vector2 origin;
        private static bool tapTaken;

        internal static void BeginFrame()
        {
            textures.Clear();
            labels.Clear();
            origin = Vector2.zero;
            tapTaken = false;
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            textures.Add((image?.name, Shift(position)));
        }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend)
        {
            // scaleMode and alphaBlend are ignored here, and so is the style in Label; Unity uses
            // them when drawing.
            DrawTexture(position, image);
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            labels.Add((text, Shift(position)));
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            // Only a touch in its Began phase presses, and only one button a frame. Unity's
            // GUI.Button reports a press on release over the button.
            if (tapTaken) return false;
            foreach (Touch touch in Input.touches)
                if (touch.phase == TouchPhase.Began && Shift(position).Contains(new Vector2(touch.position.x, Screen.height - touch.position.y)))
                    return tapTaken = true;
            return false;
        }

        public static void BeginGroup(Rect position)
        {
            groups.Push(origin);
            origin = new Vector2(origin.x + position.x, origin.y + position.y);
        }

        public static void EndGroup()
        {
            origin = groups.Pop();
        }

        private static Rect Shift(Rect position)
        {
            return new Rect(position.x + origin.x, position.y + origin.y, position.width, position.height);
        }
    }

    // There is no speaker: the names of the clips played are kept for the host.
    public class AudioSource : Behaviour
    {
        public static readonly List<string> played = new List<string>();

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            played.Add(clip?.name);
        }
    }

    // Kept in a text file, one "key=value" a line: read at first use, written by Save() and on Quit.
    public static class PlayerPrefs
    {
        private static string file = "PlayerPrefs.txt";
        private static Dictionary<string, string> values;

        public static string path
        {
            get { return file; }
            set { file = value; values = null; }
        }

        private static Dictionary<string, string> Values()
        {
            if (values != null) return values;
            values = new Dictionary<string, string>();
            if (File.Exists(file))
                foreach (string[] pair in File.ReadLines(file).Select(line => line.Split('=', 2)).Where(pair => pair.Length == 2))
                    values[pair[0]] = pair[1];
            return values;
        }

        public static int GetInt(string key)
        {
            int.TryParse(Values().GetValueOrDefault(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value);
            return value;
        }

        public static float GetFloat(string key)
        {
            float.TryParse(Values().GetValueOrDefault(key), NumberStyles.Float, CultureInfo.InvariantCulture, out float value);
            return value;
        }

        public static void SetInt(string key, int value) { Values()[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static void SetFloat(string key, float value) { Values()[key] = value.ToString("R", CultureInfo.InvariantCulture); }

        public static void Save()
        {
            File.WriteAllLines(file, Values().Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    public static class Physics
    {
        // The nearest live box collider that the ray enters within maxDistance.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            // Only BoxColliders are tested here, as axis-aligned boxes centred on the transform
            // position, with rotation and scale ignored. Unity tests every collider in its actual
            // shape and pose.
            hitInfo = new RaycastHit { distance = maxDistance };
            foreach (BoxCollider box in Object.FindObjectsOfType(typeof(BoxCollider)))
            {
                if (box.gameObject.destroyed) continue;
                float near = 0, far = hitInfo.distance;
                for (int axis = 0; axis < 3; axis++)
                {
                    float low = box.transform.position[axis] - box.size[axis] / 2 - ray.origin[axis];
                    float high = low + box.size[axis];
                    if (ray.direction[axis] == 0) { if (low > 0 || high < 0) far = -1; continue; }
                    near = Math.Max(near, Math.Min(low / ray.direction[axis], high / ray.direction[axis]));
                    far = Math.Min(far, Math.Max(low / ray.direction[axis], high / ray.direction[axis]));
                }
                if (near <= far)
                    hitInfo = new RaycastHit { transform = box.transform, distance = near, point = ray.origin + ray.direction * near };
            }
            return hitInfo.transform != null;
        }
    }
}
