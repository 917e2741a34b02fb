// Stand-in for the Unity engine (UnityEngine, UnityEngine.SocialPlatforms, UnityEngine.SceneManagement),
// which is not rebuilt: only the members these scripts call, the engine's messages sent as Unity sends
// them, and the frame and key presses that the host drives. PlayerPrefs are kept in a plain text file in
// the data folder named by PERSISTENT_DATA_PATH.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class Component
    {
        public GameObject gameObject;

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class GameObject
    {
        public string name;
        public List<GameObject> children = new List<GameObject>();
        private List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name) {
            this.name = name;
        }

        public bool activeSelf {
            get { return active; }
        }

        public void SetActive(bool value) {
            active = value;
        }

        /// <summary>
        /// Adds a component; on an active object the new component gets OnEnable at once.
        /// </summary>
        public T AddComponent<T>() where T : Component, new() {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (active) {
                PlayerLoop.SendMessage(component, "OnEnable");
            }
            return component;
        }

        public T GetComponent<T>() {
            foreach (Component c in components) {
                if (c is T) {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        /// <summary>
        /// Looks on this object first, then on its children.
        /// </summary>
        public T GetComponentInChildren<T>() {
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < children.Count; i++) {
                found = children[i].GetComponentInChildren<T>();
            }
            return found;
        }

        internal void CollectBehaviours(List<MonoBehaviour> behaviours) {
            if (!active) {
                return;
            }
            foreach (Component c in components) {
                if (c is MonoBehaviour) {
                    behaviours.Add((MonoBehaviour)c);
                }
            }
            foreach (GameObject child in children) {
                child.CollectBehaviours(behaviours);
            }
        }
    }

    /// <summary>
    /// The engine's frame, run by the host: Start once before a behaviour's first Update, then every
    /// Update, then every LateUpdate, on the active objects under the root. Keys pressed before the
    /// frame are down only during it.
    /// </summary>
    public static class PlayerLoop
    {
        public static void RunFrame(GameObject root) {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            root.CollectBehaviours(behaviours);
            foreach (MonoBehaviour b in behaviours) {
                if (!b.started) {
                    b.started = true;
                    SendMessage(b, "Start");
                }
            }
            foreach (MonoBehaviour b in behaviours) {
                SendMessage(b, "Update");
            }
            foreach (MonoBehaviour b in behaviours) {
                SendMessage(b, "LateUpdate");
            }
            Input.keysDown.Clear();
        }

        // Messages go by name, to private methods too.
        internal static void SendMessage(Component component, string message) {
            MethodInfo method = component.GetType().GetMethod(message,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null) {
                method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }
    }

    /// <summary>
    /// A blank placeholder: the clips' art is not in this project.
    /// </summary>
    public class AnimationClip
    {
    }

    public class AnimationState
    {
        public float speed = 1f;
        public float time;
        public float length;
    }

    public class Animation : Component
    {
        private Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        private string playing;

        public AnimationState this[string name] {
            get { return states[name]; }
        }

        public void AddClip(AnimationClip clip, string newName) {
            states[newName] = new AnimationState();
        }

        public void Play(string animation) {
            playing = animation;
        }

        public bool IsPlaying(string name) {
            return playing == name;
        }
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() {
            isPlaying = true;
        }

        public void Pause() {
            isPlaying = false;
        }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, string> prefs;
        private static string loadedFrom;

        // The prefs of the data folder in use, read from its file on first use.
        private static Dictionary<string, string> Prefs {
            get {
                string file = Path.Combine(Application.persistentDataPath, "playerprefs.txt");
                if (file != loadedFrom) {
                    prefs = new Dictionary<string, string>();
                    if (File.Exists(file)) {
                        foreach (string line in File.ReadAllLines(file)) {
                            int split = line.IndexOf('=');
                            prefs[line.Substring(0, split)] = line.Substring(split + 1);
                        }
                    }
                    loadedFrom = file;
                }
                return prefs;
            }
        }

        public static int GetInt(string key) {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue) {
            string value;
            return Prefs.TryGetValue(key, out value) ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetInt(string key, int value) {
            Prefs[key] = value.ToString(CultureInfo.InvariantCulture);
        }

        public static float GetFloat(string key) {
            string value;
            return Prefs.TryGetValue(key, out value) ? float.Parse(value, CultureInfo.InvariantCulture) : 0f;
        }

        public static void SetFloat(string key, float value) {
            Prefs[key] = value.ToString("R", CultureInfo.InvariantCulture);
        }

        public static void Save() {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in Prefs) {
                lines.Add(pair.Key + "=" + pair.Value);
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(loadedFrom, lines);
        }
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        IPhonePlayer,
        LinuxPlayer
    }

    public static class Application
    {
        /// <summary>
        /// Raised by Quit, so that the host ends.
        /// </summary>
        public static event Action quitting;

        public static RuntimePlatform platform {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static string persistentDataPath {
            get {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "mainmenu");
                }
                return path;
            }
        }

        public static void Quit() {
            PlayerPrefs.Save();
            if (quitting != null) {
                quitting();
            }
        }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) {
            return keysDown.Contains(key);
        }

        /// <summary>
        /// Called by the host: the key is down during the next frame.
        /// </summary>
        public static void PressKey(KeyCode key) {
            keysDown.Add(key);
        }
    }

    public static class Debug
    {
        public static void Log(object message) {
            Console.WriteLine(message);
        }
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute() {
        }

        public SpaceAttribute(float height) {
        }
    }

    public static class Social
    {
        public static ISocialPlatform Active;

        public static ILocalUser localUser {
            get { return Active.localUser; }
        }

        public static void ReportScore(long score, string board, Action<bool> callback) {
            Active.ReportScore(score, board, callback);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }

        void ReportScore(long score, string board, Action<bool> callback);
    }

    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface IScore
    {
        long value { get; }

        string formattedValue { get; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The build index last asked for; the level scenes are not in this project, so nothing else is loaded.
        /// </summary>
        public static int buildIndexAskedFor;

        public static void LoadScene(int sceneBuildIndex) {
            buildIndexAskedFor = sceneBuildIndex;
            Debug.Log("LoadScene: build index " + sceneBuildIndex);
        }
    }
}
