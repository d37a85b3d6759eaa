// A plain stand-in for Unity's time, input, logging, animator, renderers, cameras, audio, resources,
// scenes, tilemaps and sprite atlases, written from how this game's scripts call them; not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public static class Application
    {
        public static void Quit() => UnityHost.Quit = true;
    }

    public static class Handheld
    {
        public static void Vibrate() => UnityHost.Vibrations++;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Writes to standard output just as Log does, where Unity marks the entry as an error.
        /// </summary>
        public static void LogError(object message) => Console.WriteLine(message);
        /// <summary>
        /// Draws nothing here; in Unity it draws a line in the editor's Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }

    public class AsyncOperation
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation = true;
    }

    // Parameters only: no clips. A trigger is told to the host, which plays the clip's events.
    public class Animator : Behaviour
    {
        Dictionary<string, object> values = new Dictionary<string, object>();
        internal override void Cloned() => values = new Dictionary<string, object>(values);
        public void SetBool(string n, bool value) => values[n] = value;
        public bool GetBool(string n) => values.TryGetValue(n, out var v) && (bool)v;
        public void SetFloat(string n, float value) => values[n] = value;
        public void SetTrigger(string n) => UnityHost.Trigger(this, n);
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public static Camera main => UnityHost.AllObjects().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        internal string played;
        internal float playedVolume, until;
        bool looping;

        public bool isPlaying => looping || Time.time < until;

        public void Play()
        {
            played = clip.name;
            playedVolume = volume;
            looping = loop;
            until = Time.time + clip.length;
        }

        public void Stop()
        {
            looping = false;
            until = 0f;
        }

        public void PlayOneShot(AudioClip c, float volumeScale = 1f)
        {
            played = c.name;
            playedVolume = volumeScale;
            until = Math.Max(until, Time.time + c.length);
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    // Reads the game's Resources folder, copied beside the program: text assets (.txt, .csv), sprites (.png),
    // audio clips (.wav) and sprite atlases (a folder of .png); prefabs are the ones the host registered.
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(GameObject)) return prefabs.TryGetValue(path, out var p) ? p as T : null;
            string key = typeof(T).Name + ":" + path;
            if (cache.TryGetValue(key, out var o)) return (T)o;
            string file = Path.Combine(Root, path), n = Path.GetFileName(path);
            if (typeof(T) == typeof(U2D.SpriteAtlas) && Directory.Exists(file)) o = new U2D.SpriteAtlas { name = n, folder = path };
            else if (typeof(T) == typeof(Sprite) && File.Exists(file + ".png")) o = new Sprite { name = n };
            else if (typeof(T) == typeof(AudioClip) && File.Exists(file + ".wav"))
            {
                var b = File.ReadAllBytes(file + ".wav");
                // The length is the byte count after a 44-byte header divided by the WAV byte rate
                // read at offset 28, so any extra header chunk counts as sound; for example, 44 +
                // 88200 bytes at a byte rate of 88200 give 1 second. Unity gives the clip's real
                // duration.
                o = new AudioClip { name = n, length = (b.Length - 44f) / BitConverter.ToInt32(b, 28) };
            }
            else if (typeof(T) == typeof(TextAsset))
            {
                var f = new[] { ".txt", ".csv" }.Select(e => file + e).FirstOrDefault(File.Exists);
                if (f != null) o = new TextAsset { name = n, text = File.ReadAllText(f) };
            }
            if (o == null) return null;
            return (T)(cache[key] = o);
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(GameObject))
                return prefabs.Where(p => p.Key.StartsWith(path + "/")).Select(p => p.Value as T).ToArray();
            string dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir).Select(f => Load<T>(path + "/" + Path.GetFileNameWithoutExtension(f)))
                .Where(o => o != null).Distinct().ToArray();
        }
    }

    namespace U2D
    {
        public class SpriteAtlas : Object
        {
            internal string folder;
            public Sprite GetSprite(string n) => Resources.Load<Sprite>(folder + "/" + n);
        }
    }

    namespace SceneManagement
    {
        public static class SceneManager
        {
            public static void LoadScene(string sceneName) => UnityHost.loading = new AsyncOperation { scene = sceneName, progress = 0.9f };

            public static AsyncOperation LoadSceneAsync(string sceneName) => UnityHost.loading = new AsyncOperation { scene = sceneName };
        }
    }

    namespace Tilemaps
    {
        public class TileBase : Object { }

        public class Tilemap : Component
        {
            readonly Dictionary<(int, int, int), TileBase> tiles = new Dictionary<(int, int, int), TileBase>();
            public Vector3Int WorldToCell(Vector3 p)
            {
                var l = p - transform.position;
                // Cells are one unit square with the map's position as origin, and z is always 0;
                // Unity uses the grid's cell size and layout.
                return new Vector3Int(Mathf.FloorToInt(l.x), Mathf.FloorToInt(l.y), 0);
            }

            public void SetTile(Vector3Int cell, TileBase tile) => tiles[(cell.x, cell.y, cell.z)] = tile;
            public TileBase GetTile(Vector3Int cell) => tiles.TryGetValue((cell.x, cell.y, cell.z), out var t) ? t : null;
        }
    }
}
