// Stand-in for the Unity engine, which cannot run here: the members that the scripts and the start
// call, with the engine rules they rely on. Its addition, Frames.Step, runs a frame. It prints what a
// player would see or hear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable 660, 661
    public class Object {

        public string name;
        internal bool destroyed;

        // A destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        static bool Alive(Object obj) { return !ReferenceEquals(obj, null) && !obj.destroyed; }

        public static void Destroy(Object obj) { ((GameObject)obj).Destroy(); }
        public static void DontDestroyOnLoad(Object target) { ((GameObject)target).kept = true; }
        public static Object Instantiate(Object original) { return Resources.prefabs[original.name](); }
        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.all.Where(obj => obj.activeInHierarchy).SelectMany(obj => obj.components).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object {

        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool kept;
        public bool activeSelf { get; private set; }
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            all.Add(this);
            transform = AddComponent<Transform>();
        }

        internal bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public static GameObject Find(string name) { return all.FirstOrDefault(obj => obj.name == name && obj.activeInHierarchy); }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public void SetActive(bool value)
        {
            if (activeSelf != value) Console.WriteLine(name + (value ? " shown" : " hidden"));
            activeSelf = value;
        }

        // Awake runs at once, Start on the next frame.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            component.Send("Awake");
            if (component is MonoBehaviour) Frames.starts.Add(component);
            return component;
        }

        internal void Destroy()
        {
            if (destroyed) return;
            destroyed = true;
            all.Remove(this);
            foreach (Transform child in transform.children) child.gameObject.Destroy();
            foreach (Component component in components)
            {
                component.Send("OnDisable");
                component.destroyed = true;
            }
        }
    }

    public class Component : Object {

        public GameObject gameObject { get; internal set; }

        // Unity messages are found by name, private ones too.
        internal void Send(string message)
        {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }
    }

    public class Transform : Component {

        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent { get { return parentTransform; } set { parentTransform = value; value.children.Add(this); } }

        public Transform Find(string name) { return children.FirstOrDefault(child => child.gameObject.name == name); }
    }

    public class MonoBehaviour : Component {

        public void StartCoroutine(IEnumerator routine) { Frames.Run(this, routine, false); }
    }

    public class WaitForSeconds {

        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Frames {

        internal class Routine { public MonoBehaviour owner; public IEnumerator steps; public double wake; }

        internal static double time;
        internal static List<Component> starts = new List<Component>();
        internal static List<Routine> routines = new List<Routine>();

        // Runs the routine up to its first yield; one with no owner outlives every object. Tweens
        // go first, as DOTween's update comes before the coroutines in Unity.
        internal static void Run(MonoBehaviour owner, IEnumerator steps, bool first)
        {
            Routine routine = new Routine { owner = owner, steps = steps };
            if (Resume(routine)) routines.Insert(first ? 0 : routines.Count, routine);
        }

        static bool Resume(Routine routine)
        {
            if (!routine.steps.MoveNext()) return false;
            routine.wake = time + ((routine.steps.Current as WaitForSeconds)?.seconds ?? 0);
            return true;
        }

        // One frame of the given length: the Starts due, the routines due, then time advances.
        public static void Step(float seconds)
        {
            Routine[] due = routines.ToArray();
            foreach (Component component in starts.ToArray())
            {
                starts.Remove(component);
                if (component != null) component.Send("Start");
            }
            foreach (Routine routine in due)
            {
                if (routine.owner?.destroyed == true || time >= routine.wake && !Resume(routine)) routines.Remove(routine);
            }
            time += seconds;
        }
    }

    // Kept in a file beside the program, written when the application quits.
    public static class PlayerPrefs {

        static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, int> values = File.Exists(file)
            ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) { return values.GetValueOrDefault(key, defaultValue); }
        public static void DeleteAll() { values.Clear(); }
        internal static void Save() { File.WriteAllLines(file, values.Select(pair => pair.Key + "=" + pair.Value)); }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            Console.WriteLine("PlayerPrefs " + key + " = " + value);
        }
    }

    public static class Resources {

        // The prefab builders by path, handed in by the program that plays Unity's part.
        public static Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();

        public static Object Load(string path)
        {
            if (prefabs.ContainsKey(path)) return new Object { name = path };
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            switch (Path.GetExtension(file))
            {
                case ".csv":
                case ".txt":
                    return new TextAsset { text = File.ReadAllText(file) };
                case ".wav":
                    return new AudioClip { name = Path.GetFileName(path) };
            }
            return null;
        }
    }

    public class TextAsset : Object { public string text; }

    public class AudioClip : Object { }

    public class AudioSource : Component {

        public AudioClip clip;
        public bool loop;
        public void Play() { Console.WriteLine("sound " + clip.name + (loop ? " playing in a loop" : " played")); }
    }

    public class CanvasGroup : Component { public float alpha = 1f; }

    public enum SystemLanguage { English, Japanese, Unknown }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application {

        public static NetworkReachability internetReachability = NetworkInterface.GetIsNetworkAvailable()
            ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
                return lang == "ja" ? SystemLanguage.Japanese : lang == "en" ? SystemLanguage.English : SystemLanguage.Unknown;
            }
        }

        public static void Quit()
        {
            foreach (GameObject obj in GameObject.all.ToArray()) obj.Destroy();
            Frames.starts.Clear();
            Frames.routines.Clear();
            PlayerPrefs.Save();
        }
    }

    public static class Debug {

#if DEBUG
        public static bool isDebugBuild = true;
#else
        public static bool isDebugBuild = false;
#endif
    }

    public static class Social {

        public static void ShowLeaderboardUI() { Console.WriteLine("leaderboard opened"); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component {

        string value;
        public string text { get { return value; } set { this.value = value; Console.WriteLine(gameObject.name + ": " + value); } }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager {

        // The scene builders by name, handed in by the program that plays Unity's part.
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static void LoadScene(string sceneName)
        {
            foreach (GameObject obj in GameObject.all.ToArray())
            {
                if (!obj.kept && obj.transform.parent == null) obj.Destroy();
            }
            scenes[sceneName]();
            Console.WriteLine("scene " + sceneName + " loaded");
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }
}
