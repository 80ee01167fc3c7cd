// Stand-in for the Unity engine: Time, Input, Debug, Application, Screen, SystemInfo and
// PlayerPrefs (kept in a file). Input.anyKeyDown is set by the start program's `tap`.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float timeScale = 1f;
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
        internal static void Advance(float dt)
        {
            deltaTime = dt * timeScale;
            time += deltaTime;
            frameCount++;
        }
    }

    public static class Input
    {
        static bool tapped, tapNow;
        public static bool anyKeyDown { get { return tapNow; } }
        /// <summary>A touch anywhere on the screen: it is seen during the next frame.</summary>
        public static void Tap() { tapped = true; tapNow = true; }
        internal static void EndFrame() { if (tapped) tapped = false; else tapNow = false; }
    }

    public static class Debug
    {
        /// <summary>
        /// Fixed at true here; Unity reports whether the player is a development build.
        /// </summary>
        public static bool isDebugBuild = true;
        /// <summary>Where the game's log goes; the start program may quiet it.</summary>
        public static TextWriter Out = Console.Error;
        public static void Log(object m) { Out.WriteLine("[log] " + m); }
        public static void LogWarning(object m) { Out.WriteLine("[warning] " + m); }
        public static void LogError(object m) { Out.WriteLine("[error] " + m); }
        public static void LogException(Exception e) { Out.WriteLine("[exception] " + e); }
    }

    public enum RuntimePlatform { IPhonePlayer, Android }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public static class Application
    {
        /// <summary>Where the game keeps its files here: a folder of the start program's choice.</summary>
        public static string DataRoot = Path.Combine(Path.GetTempPath(), "kart-game");
        public static string dataPath { get { return Path.Combine(DataRoot, "data"); } }
        public static string persistentDataPath { get { return Path.Combine(DataRoot, "persistent"); } }
        public static string temporaryCachePath { get { return Path.Combine(DataRoot, "cache"); } }
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static string unityVersion = "3.5.7f6";
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static readonly List<string> OpenedUrls = new List<string>();

        public static void OpenURL(string url) { OpenedUrls.Add(url); Debug.Log("OpenURL " + url); }
        public static void LoadLevel(string name) { Engine.RequestScene(name); }
        public static AsyncOperation LoadLevelAdditiveAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.Post(() => { Engine.LoadScene(name, true); op.isDone = true; });
            return op;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Settable fields with a fixed 800 by 480 screen; Unity reports the real screen size
        /// through read-only properties.
        /// </summary>
        public static int width = 800;
        public static int height = 480;
    }

    public static class iPhoneKeyboard
    {
        public static bool hideInput;
        public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeRight, autorotateToLandscapeLeft;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Fixed strings here; Unity reads them from the device the game runs on.
        /// </summary>
        public static string deviceUniqueIdentifier = "device-0001";
        public static string deviceModel = "stand-in phone";
        public static string operatingSystem = "Android OS (stand-in)";
    }

    /// <summary>PlayerPrefs kept in one file under Application.DataRoot, written by Save.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string FilePath { get { return Path.Combine(Application.DataRoot, "PlayerPrefs.txt"); } }
        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int i = line.IndexOf('\t');
                            if (i > 0) values[Uri.UnescapeDataString(line.Substring(0, i))] = Uri.UnescapeDataString(line.Substring(i + 1));
                        }
                }
                return values;
            }
        }
        public static void SetString(string k, string v) { Values[k] = "s" + v; }
        public static void SetInt(string k, int v) { Values[k] = "i" + v; }
        public static void SetFloat(string k, float v) { Values[k] = "f" + v.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        public static string GetString(string k) { return GetString(k, ""); }
        public static string GetString(string k, string d) { string v; return Values.TryGetValue(k, out v) && v[0] == 's' ? v.Substring(1) : d; }
        public static int GetInt(string k) { return GetInt(k, 0); }
        public static int GetInt(string k, int d) { string v; return Values.TryGetValue(k, out v) && v[0] == 'i' ? int.Parse(v.Substring(1)) : d; }
        public static float GetFloat(string k) { return GetFloat(k, 0f); }
        public static float GetFloat(string k, float d)
        {
            string v;
            return Values.TryGetValue(k, out v) && v[0] == 'f' ? float.Parse(v.Substring(1), System.Globalization.CultureInfo.InvariantCulture) : d;
        }
        public static void DeleteKey(string k) { Values.Remove(k); }
        /// <summary>
        /// Only this writes the file here; Unity also saves PlayerPrefs by itself when the
        /// application quits.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Application.DataRoot);
            File.WriteAllLines(FilePath, Values.Select(kv => Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value)));
        }
    }
}
