// Stand-in for the phone's native side: AndroidJavaClass / AndroidJavaObject are answered by the
// method name called, whatever class name the game gives, by Device below. Each call is printed,
// and a call the phone answers later sends its callback back through UnitySendMessage.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public string ClassName { get; private set; }
        public AndroidJavaObject(string className, params object[] args) { ClassName = className; }
        public T CallStatic<T>(string method, params object[] args) { return Device.Answer<T>(method, args); }
        public void CallStatic(string method, params object[] args) { Device.Answer<object>(method, args); }
        public T Call<T>(string method, params object[] args) { return Device.Answer<T>(method, args); }
        public void Call(string method, params object[] args) { Device.Answer<object>(method, args); }
        public T GetStatic<T>(string field) { return Device.Answer<T>(field, new object[0]); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    /// <summary>
    /// The phone: answers each native call by its name. Values are plain settings a test or the
    /// start program may change; callbacks go to the game as UnitySendMessage(object, method, arg).
    /// </summary>
    public static class Device
    {
        public static TextWriter Log = Console.Out;
        public static string Language = "ko";
        public static string Locale = "kr";
        /// <summary>The store this phone was bought from, as the game's StoredType numbers it.</summary>
        public static int Carrier = 1;
        public static string LteMember = "no";
        /// <summary>Whether the phone is an LTE phone (IsLTEDevice); LTE service membership is LteMember.</summary>
        public static bool LteDevice;
        /// <summary>The push registration id the phone hands out, and the object it answers (the menu scene's).</summary>
        public static string PushToken = "push-" + SystemInfo.deviceUniqueIdentifier;
        public static string PushReceiver = "MenuScene";
        public static readonly List<string> Calls = new List<string>();
        /// <summary>Answers by method name: the value returned, or null to return the default.</summary>
        public static readonly Dictionary<string, Func<object[], object>> Answers = new Dictionary<string, Func<object[], object>>();

        public static T Answer<T>(string method, object[] args)
        {
            string call = method + "(" + string.Join(", ", Array.ConvertAll(args ?? new object[0], a => a == null ? "null" : a.ToString())) + ")";
            Calls.Add(call);
            Func<object[], object> f;
            object ret = null;
            if (Answers.TryGetValue(method, out f)) ret = f(args);
            else if (method == "getLanguage") ret = Language;
            else if (method == "getLocale") ret = Locale;
            else if (method == "getCarrier") ret = Carrier;
            else if (method == "IsLTEDevice") ret = LteDevice ? 1 : 0;
            else if (method == "IsLTEService") ret = LteMember == "yes" ? 1 : 0;
            else if (method == "ShowNotice") ShowPage((string)args[0]);
            else if (method == "NXMPFriendListLaunch") ret = 1;   // the phone opens its friend list
            Log.WriteLine("[phone] " + call + (ret != null ? " -> " + ret : ""));
            if (method == "RequestPushToken") Send(PushReceiver, "OnRegistPush", PushToken);
            if (ret == null) return default(T);
            return (T)Convert.ChangeType(ret, typeof(T));
        }

        /// <summary>The phone calling back into the game, on the game's thread at the next frame.</summary>
        public static void Send(string objectName, string method, string arg)
        {
            Log.WriteLine("[phone] UnitySendMessage(" + objectName + ", " + method + ", " + arg + ")");
            Engine.Post(() => Engine.SendNative(objectName, method, arg));
        }

        /// <summary>The phone's own web view opening a page (ShowNotice): only pages of the local servers can be reached here.</summary>
        static void ShowPage(string url)
        {
            Uri u;
            if (!Uri.TryCreate(url, UriKind.Absolute, out u) || !u.IsLoopback) return;
            System.Threading.Tasks.Task.Run(async () =>
            {
                try { Log.WriteLine("[phone] web view " + url + " -> " + (int)(await web.GetAsync(url)).StatusCode); }
                catch (Exception e) { Log.WriteLine("[phone] web view " + url + " -> " + e.Message); }
            });
        }
        static readonly System.Net.Http.HttpClient web = new System.Net.Http.HttpClient();

        /// <summary>What the phone does on launch: it tells the first scene its LTE membership.</summary>
        public static void Launch() { Send("InitScene", "joinLteService", LteMember); }
    }
}
