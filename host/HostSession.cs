// The host's commands: the launcher app's messages, pointer events, typing, keys, the editor's `add`,
// the player loop, and a view of the hierarchy.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using AndroidHost;
using GamesMedia.Server;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace GamesMedia.Host
{
    public sealed class HostSession : IDisposable
    {
        public const string FirstScene = "Splash";

        ServerHandle server;

        public bool Finished { get { return EngineLoop.QuitRequested; } }

        // The server stand-in started here, or null where GAME_SERVER names one already.
        public ServerHandle Server { get { return server; } }

        // Starts the server stand-in (unless GAME_SERVER is set), registers the launcher app, and loads
        // the first scene, whose root carries AppInit as that scene does.
        public static HostSession Start()
        {
            Assembly.Load("Assembly-CSharp");
            var session = new HostSession();
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER")) || ownServer)
            {
                // The same data folder gets its server back at the same port (a saved download's address), with the tokens it issued.
                string portFile = Path.Combine(Application.DataFolder, "server-port.txt");
                int port;
                int.TryParse(File.Exists(portFile) ? File.ReadAllText(portFile) : "", out port);
                try { session.server = ServerHost.Start(port, null, Application.DataFolder); }
                catch (IOException) { session.server = ServerHost.Start(0, null, Application.DataFolder); }
                File.WriteAllText(portFile, session.server.Port.ToString());
                Environment.SetEnvironmentVariable("GAME_SERVER", session.server.BaseUrl);
                ownServer = true;
            }
            LauncherApp.Register();
            EngineLoop.Reset();
            gazed = null;
            EngineLoop.FrameUpdate += Hover;
            if (started) ResetStatics();
            started = true;
            SceneManager.sceneLoaded += (scene, mode) =>
            {
                if (scene.name != FirstScene) return;
                Type appInit = FindType("AppInit");
                if (appInit != null) EngineLoop.FindPath(scene.name).AddComponent(appInit);
            };
            // The football viewer's splash scene (ContextDefine.scene_soccerVR_Splash) carries VRSplash on its root.
            SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == "SoccerVRSplash") EngineLoop.FindPath(scene.name).AddComponent(FindType("VRSplash")); };
            SceneManager.LoadScene(FirstScene);
            EngineLoop.RunFrame();
            return session;
        }

        static bool ownServer, started;

        // A later session in the same process starts as a new app would: no observer of the last
        // session's objects is left on the app-wide notification center, and the football viewer's
        // singletons no longer count the app as quitting.
        static void ResetStatics()
        {
            NotificationCenter.GetInstance().notificationDelegateDict.Clear();
            foreach (Type t in typeof(NotificationCenter).Assembly.GetTypes())
                if (t.BaseType != null && t.BaseType.IsGenericType && t.BaseType.GetGenericTypeDefinition() == typeof(SoccerVR.VRSingleton<>))
                    t.BaseType.GetProperty("IsAppQuitting").GetSetMethod(true).Invoke(null, new object[] { false });
        }

        public void Execute(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) return;
            string rest = words.Length > 1 ? words[1] : "";
            switch (words[0])
            {
                case "msg": Message(rest); break;
                case "send": Send(rest); break;
                case "wait": EngineLoop.RunSeconds(float.Parse(rest, CultureInfo.InvariantCulture)); return;
                case "frames": EngineLoop.RunFrames(int.Parse(rest)); return;
                case "click": Pointer(rest, true, true); break;
                case "enter": Pointer(rest, true, false); break;
                case "exit": Pointer(rest, false, false); break;
                case "call": Call(rest); break;
                case "type": Type(rest); break;
                case "net": Application.internetReachability = (NetworkReachability)Enum.Parse(typeof(NetworkReachability), rest, true); break;
                case "focus": EngineLoop.Focus(bool.Parse(rest)); break;
                case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); break;
                case "add": Add(rest); break;
                case "post": Post(rest); break;
                case "tree": Console.Write(Tree(rest)); return;
                case "quit": EngineLoop.Quit(); return;
                default: throw new ArgumentException("unknown command " + words[0]);
            }
            EngineLoop.RunFrame();
        }

        static Type FindType(string name)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies().Reverse())
            {
                Type t = a.GetType(name) ?? a.GetTypes().FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
                if (t != null) return t;
            }
            return null;
        }

        static GameObject Need(string path)
        {
            return EngineLoop.FindPath(path) ?? throw new ArgumentException("no object " + path);
        }

        // The launcher app's UnitySendMessage to PluginInterface's object, method MessageFromPlugin.
        void Message(string text)
        {
            Type plugin = FindType("PluginInterface") ?? throw new InvalidOperationException("PluginInterface is not in the build");
            Object target = Object.FindObjectOfType(plugin) ?? throw new InvalidOperationException("PluginInterface has no object yet");
            ((Component)target).SendMessage("MessageFromPlugin", text);
        }

        void Send(string rest)
        {
            string[] p = rest.Split(new[] { ' ' }, 3);
            GameObject go = Need(p[0]);
            Refuse(p[1]);
            if (p.Length > 2) go.SendMessage(p[1], p[2]);
            else go.SendMessage(p[1]);
        }

        // What the host never runs: what only a paid answer from billing runs (BuyConfirm's callback, and the
        // success window it opens), and the engine's own lifecycle messages.
        static readonly string[] Refused = { "PayToPlayVedio", "BuySuccessToContinuePlay", "Awake", "Start", "OnEnable", "OnDisable", "OnDestroy" };

        static void Refuse(string method)
        {
            if (Refused.Contains(method)) throw new InvalidOperationException(method + " is not the host's to run");
        }

        // The object the gaze rests on, from `enter` to `exit`.
        static GameObject gazed;

        static void Pointer(string path, bool enter, bool click)
        {
            GameObject go = Need(path);
            PointerEventData data = Gaze(go);
            if (!enter) { if (gazed == go) gazed = null; ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerExitHandler); return; }
            ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerEnterHandler);
            if (!click) { gazed = go; return; }
            data.pointerPress = ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerDownHandler) ?? go;
            ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerUpHandler);
            ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerClickHandler);
        }

        // What an Inspector-wired OnClick does: `call <path> <Component>.<Method> [args]`; a value it returns is printed.
        static void Call(string rest)
        {
            string[] p = rest.Split(new[] { ' ' }, 3);
            GameObject go = Need(p[0]);
            int dot = p[1].LastIndexOf('.');
            Type type = FindType(p[1].Substring(0, dot)) ?? throw new ArgumentException("no component type " + p[1]);
            Component c = go.GetComponent(type) ?? throw new ArgumentException(p[0] + " has no " + type.Name);
            // A button runs a public method of an enabled component on an active object (an inactive button can't be clicked).
            if (!go.activeInHierarchy || (c as Behaviour)?.enabled == false) throw new InvalidOperationException(p[0] + " is inactive or its " + type.Name + " disabled");
            Refuse(p[1].Substring(dot + 1));
            string[] args = p.Length > 2 ? p[2].Split(' ') : new string[0];
            MethodInfo[] ms = type.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public)
                .Where(x => x.Name == p[1].Substring(dot + 1) && x.GetParameters().Length == args.Length).ToArray();
            if (ms.Length == 0) throw new ArgumentException("no public method " + p[1] + " with " + args.Length + " arguments");
            Func<MethodInfo, object[]> convert = x => x.GetParameters().Select((pi, i) => typeof(BaseEventData).IsAssignableFrom(pi.ParameterType) && args[i] == "pointer"
                ? Pointed(go) : Convert(args[i], pi.ParameterType)).ToArray();
            // Of overloads (Transform.LookAt of a Transform or of a point), the first the arguments give.
            MethodInfo m = ms.FirstOrDefault(x => { try { convert(x); return true; } catch (Exception) { return false; } }) ?? ms[0];
            object[] values = convert(m);
            object result = m.Invoke(m.IsStatic ? null : c, values);
            if (m.ReturnType != typeof(void)) Console.WriteLine(p[1] + " -> " + result);
        }

        // An EventTrigger's event data: the pointer on that object.
        static PointerEventData Pointed(GameObject go)
        {
            PointerEventData data = Gaze(go);
            data.pointerPress = go;
            data.pointerCurrentRaycast = new RaycastResult { gameObject = go };
            return data;
        }

        // The gaze pointer, as the app's gaze input gave it: the head camera's object as its drag object, the screen's centre as its position.
        static PointerEventData Gaze(GameObject go)
        {
            return new PointerEventData(EventSystem.current) { pointerEnter = go, pointerDrag = Camera.main?.gameObject, position = new Vector2(Screen.width / 2f, Screen.height / 2f) };
        }

        // Each frame while the gaze rests on an object, its hover handlers get the pointer.
        static void Hover()
        {
            if (gazed == null) return;
            PointerEventData data = Gaze(gazed);
            ExecuteEvents.ExecuteHierarchy<CustomEvent.IHoverHandler>(gazed, data, (h, d) => h.OnHover((PointerEventData)d));
            ExecuteEvents.ExecuteHierarchy<SoccerVR.IPointerHoverHandler>(gazed, data, (h, d) => h.OnHover((PointerEventData)d));
        }

        static object Convert(string s, Type t)
        {
            if (t == typeof(string)) return s;
            int colon = s.IndexOf(':');
            if (colon > 0 && !t.IsPrimitive && !t.IsEnum && !typeof(Object).IsAssignableFrom(t))
            {
                // "<path>:<Component>.<Member>": the value another script holds.
                string[] cm = s.Substring(colon + 1).Split('.');
                Component c = Need(s.Substring(0, colon)).GetComponent(FindType(cm[0]));
                MemberInfo member = c.GetType().GetMember(cm[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)[0];
                return member is PropertyInfo pi ? pi.GetValue(c) : ((FieldInfo)member).GetValue(c);
            }
            if (t.IsEnum) return Enum.Parse(t, s, true);
            if (t == typeof(Vector3)) { float[] v = s.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray(); return new Vector3(v[0], v[1], v[2]); }
            if (typeof(Object).IsAssignableFrom(t)) return t == typeof(GameObject) ? Need(s) : (object)Need(s).GetComponent(t);
            return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
        }

        // Sets an InputField's text, raising its events as typing and leaving the field do.
        static void Type(string rest)
        {
            string[] p = rest.Split(new[] { ' ' }, 2);
            InputField field = Need(p[0]).GetComponent<InputField>() ?? throw new ArgumentException(p[0] + " has no InputField");
            field.text = p.Length > 1 ? p[1] : "";
            field.onEndEdit.Invoke(field.text);
        }

        // What a script that is not in the project would post: `post <key> [object path | text]`, the key an int or
        // Type.Name of a constant or enum value (NotificationId.LightOn).
        static void Post(string rest)
        {
            string[] p = rest.Split(new[] { ' ' }, 2);
            int key;
            if (!int.TryParse(p[0], out key))
            {
                int dot = p[0].LastIndexOf('.');
                Type t = FindType(p[0].Substring(0, dot)) ?? throw new ArgumentException("no type " + p[0]);
                key = System.Convert.ToInt32(t.IsEnum ? Enum.Parse(t, p[0].Substring(dot + 1)) : t.GetField(p[0].Substring(dot + 1)).GetValue(null));
            }
            object arg = p.Length < 2 ? null : (object)EngineLoop.FindPath(p[1]) ?? p[1];
            Type center = FindType("NotificationCenter") ?? throw new InvalidOperationException("NotificationCenter is not in the build");
            center.GetMethod("PostNotification", new[] { typeof(int), typeof(object) }).Invoke(center.GetMethod("GetInstance").Invoke(null, null), new[] { key, arg });
        }

        // The editor's part: puts a script on an object, making the object where it is missing.
        static void Add(string rest)
        {
            // "<object> <Component>(field=value; ...)": the Inspector's values, as a prefab line gives them.
            string[] p = rest.Split(new[] { ' ' }, 2);
            int open = p[1].IndexOf('(');
            string values = open > 0 ? p[1].Substring(open + 1).TrimEnd(')') : null;
            if (open > 0) p[1] = p[1].Substring(0, open);
            Type type = FindType(p[1]) ?? throw new ArgumentException("no component type " + p[1]);
            EngineLoop.AddComponent(Made(p[0]), type, values);
        }

        // Under a placeholder (a scene's root) Find makes a blank child, as a prefab's object would be; so for a missing parent.
        static GameObject Made(string path)
        {
            GameObject go = EngineLoop.FindPath(path);
            if (go != null) return go;
            int slash = path.LastIndexOf('/');
            Transform parent = slash > 0 ? Made(path.Substring(0, slash)).transform : null;
            go = parent?.Find(path.Substring(slash + 1))?.gameObject ?? new GameObject(path.Substring(slash + 1));
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        public static string Tree(string path)
        {
            var sb = new StringBuilder();
            if (string.IsNullOrWhiteSpace(path))
                foreach (GameObject root in EngineLoop.RootObjects()) Write(sb, root.transform, 0);
            else Write(sb, Need(path.Trim()).transform, 0);
            return sb.ToString();
        }

        static void Write(StringBuilder sb, Transform t, int depth)
        {
            if (!t.gameObject.activeInHierarchy) return;
            sb.Append(' ', depth * 2).Append(t.gameObject.name);
            var parts = t.GetComponents<Component>().Where(c => !(c is Transform)).Select(Describe).ToArray();
            if (parts.Length > 0) sb.Append(": ").Append(string.Join(", ", parts));
            sb.AppendLine();
            foreach (Transform child in t) Write(sb, child, depth + 1);
        }

        static string Describe(Component c)
        {
            string name = c.GetType().Name;
            switch (c)
            {
                case Text text: return name + " \"" + text.text + "\"";
                case InputField field: return name + " \"" + field.text + "\"";
                case Toggle toggle: return name + (toggle.isOn ? " on" : " off");
                default: return name;
            }
        }

        public void Dispose()
        {
            EngineLoop.Quit();
            server?.Dispose();
        }
    }
}
