// Stand-in for the Unity engine: assets and Resources.Load over a Resources folder (text files are
// TextAssets, a ".view" file is a prefab, an image path with no file is a blank Texture2D), the
// renderer-side components as plain holders (no drawing), and WWW doing real HTTP.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text, byte[] bytes) { this.text = text; this.bytes = bytes; }
        public string text { get; private set; }
        public byte[] bytes { get; private set; }
    }

    public class Texture : Object { public int width = 1, height = 1; }
    public class Texture2D : Texture
    {
        public Texture2D(int w, int h) { width = w; height = h; }
        public byte[] Data;
        public void LoadImage(byte[] data) { Data = data; }
        public void Apply() { }
    }
    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public Color color = Color.white;
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public void SetTexture(string prop, Texture t) { textures[prop] = t; }
        public Texture GetTexture(string prop) { Texture t; return textures.TryGetValue(prop, out t) ? t : null; }
    }
    public class Renderer : Component
    {
        public bool enabled = true;
        Material material_;
        public Material material { get { return material_ ?? (material_ = new Material()); } set { material_ = value; } }
        /// <summary>Nothing is drawn: the bounds are the object's place and scale.</summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.localScale); } }
        internal override void CopyFrom(Component c) { enabled = ((Renderer)c).enabled; }
    }
    public class MeshRenderer : Renderer { }
    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
    }
    public class Collider : Component { public bool enabled = true; }
    public class BoxCollider : Collider { }
    public class Rigidbody : Component { public Vector3 velocity; }
    public class GUIText : Behaviour { public string text = ""; public Material material = new Material(); }
    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public bool Play() { isPlaying = true; return true; }
        public bool Play(string clip) { isPlaying = true; return true; }
        public void Stop() { isPlaying = false; }
        public void CrossFade(string clip) { Play(clip); }
    }
    public class AudioClip : Object { }
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop, mute;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
    }
    /// <summary>The listener: volume 0 silences every sound.</summary>
    public class AudioListener : Behaviour { public static float volume = 1f; }
    /// <summary>A bundle file on disk, known by its name; its content is not read.</summary>
    public class AssetBundle : Object
    {
        public static AssetBundle CreateFromFile(string path)
        {
            if (!File.Exists(path)) return null;
            return new AssetBundle { name = Path.GetFileNameWithoutExtension(path) };
        }
    }
    public class ScriptableObject : Object { }

    public static class Resources
    {
        /// <summary>The game's Resources folder; set by the start program.</summary>
        public static string Root = "Resources";
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        static readonly string[] images = { ".png", ".jpg", ".jpeg", ".tga", ".psd" };

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type type)
        {
            string key = path.Replace('\\', '/').Trim('/') + "|" + type.Name;
            Object o;
            if (cache.TryGetValue(key, out o) && o) return o;
            o = LoadFile(path.Replace('\\', '/').Trim('/'), type);
            if (o != null) cache[key] = o;
            return o;
        }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        static Object LoadFile(string path, Type type)
        {
            string file = FindFile(path);
            string name = Path.GetFileName(path);
            if (file == null)
                return typeof(Texture).IsAssignableFrom(type) || (type == typeof(Object) && path.StartsWith("image", StringComparison.OrdinalIgnoreCase))
                    ? new Texture2D(1, 1) { name = name } : null;
            string ext = Path.GetExtension(file).ToLowerInvariant();
            if (images.Contains(ext)) { Texture2D t = new Texture2D(1, 1) { name = name }; t.LoadImage(File.ReadAllBytes(file)); return t; }
            if (ext == ".view") { GameObject go = View.Build(File.ReadAllText(file), false); go.name = name; return go; }
            byte[] bytes = File.ReadAllBytes(file);
            return new TextAsset(System.Text.Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'), bytes) { name = name };
        }

        static string FindFile(string path)
        {
            string dir = Root;
            string[] parts = path.Split('/');
            for (int i = 0; i < parts.Length - 1; i++)
            {
                if (!Directory.Exists(dir)) return null;
                dir = Directory.GetDirectories(dir).FirstOrDefault(d => string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase));
                if (dir == null) return null;
            }
            if (!Directory.Exists(dir)) return null;
            return Directory.GetFiles(dir).FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), parts[parts.Length - 1], StringComparison.OrdinalIgnoreCase));
        }

        public static void UnloadUnusedAssets() { }
    }

    /// <summary>
    /// A view file: one object a line, indented two spaces a level: "name: Component Component
    /// key=value", "-name" for an object that starts inactive. Keys: tag, text (the rest of the
    /// line) and any other key=value (e.g. methodToInvoke=Name), handed to SetKey for the controls.
    /// </summary>
    public static class View
    {
        /// <summary>Sets a view key on a built component (the controls stand-in sets its members: text, methodToInvoke…).</summary>
        public static Action<Component, string, string> SetKey;

        public static GameObject Build(string text, bool live) { return Parse(text, live)[0]; }

        static List<GameObject> Parse(string text, bool live)
        {
            var roots = new List<GameObject>();
            var stack = new List<KeyValuePair<int, GameObject>>();
            foreach (string raw in text.Replace("\r", "").Split('\n'))
            {
                if (raw.Trim().Length == 0 || raw.TrimStart().StartsWith("#")) continue;
                int depth = (raw.Length - raw.TrimStart().Length) / 2;
                string line = raw.Trim();
                string textValue = null;
                int ti = line.IndexOf(" text=");
                if (ti >= 0) { textValue = line.Substring(ti + 6); line = line.Substring(0, ti); }
                string[] head = line.Split(new[] { ':' }, 2);
                string name = head[0].Trim();
                bool inactive = name.StartsWith("-");
                GameObject go = new GameObject(name.TrimStart('-'), live);
                go.activeSelf_ = !inactive;
                while (stack.Count > 0 && stack[stack.Count - 1].Key >= depth) stack.RemoveAt(stack.Count - 1);
                if (stack.Count > 0) go.transform.SetParentQuiet(stack[stack.Count - 1].Value.transform);
                else roots.Add(go);
                stack.Add(new KeyValuePair<int, GameObject>(depth, go));
                if (head.Length < 2) continue;
                var keys = new List<string>();
                foreach (string token in head[1].Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (token.StartsWith("tag=")) { go.tag = token.Substring(4); continue; }
                    if (token.Contains("=")) { keys.Add(token); continue; }
                    Type t = Engine.FindType(token);
                    if (t == null) { Debug.LogError("View: no component type " + token); continue; }
                    Component c = (Component)Activator.CreateInstance(t, true);
                    c.owner = go;
                    go.components.Add(c);
                }
                if (textValue != null) keys.Add("text=" + textValue);
                if (SetKey != null)
                    foreach (string k in keys)
                        foreach (Component c in go.components.ToArray())
                            SetKey(c, k.Substring(0, k.IndexOf('=')), k.Substring(k.IndexOf('=') + 1));
            }
            return roots;
        }

        /// <summary>Builds a view's root objects into the scene and wakes their behaviours.</summary>
        public static GameObject Spawn(string text)
        {
            List<GameObject> roots = Parse(text, true);
            foreach (GameObject go in roots) go.Activate();
            return roots[0];
        }
    }

    /// <summary>A request over real HTTP (or a file:// read); isDone turns true when it ends.</summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task task;
        public string url { get; private set; }
        public byte[] bytes { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return task.IsCompleted; } }
        public string text { get { return bytes == null ? "" : System.Text.Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); } }
        public Texture2D texture { get { Texture2D t = new Texture2D(1, 1); t.LoadImage(bytes); return t; } }

        public WWW(string url)
        {
            this.url = url;
            bytes = new byte[0];
            task = Task.Run(async () =>
            {
                try
                {
                    if (url.StartsWith("file://")) { bytes = File.ReadAllBytes(url.Substring(7)); return; }
                    HttpResponseMessage r = await http.GetAsync(url);
                    byte[] body = await r.Content.ReadAsByteArrayAsync();
                    if (r.IsSuccessStatusCode) bytes = body;
                    else error = (int)r.StatusCode + " " + r.ReasonPhrase;
                }
                catch (Exception e) { error = e.Message; }
            });
        }
        public void Dispose() { }
    }

    public sealed class Ping
    {
        public string ip { get; private set; }
        public bool isDone { get { return true; } }
        public Ping(string address) { ip = address; }
    }
}
