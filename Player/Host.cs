// The start: what the Unity player does for this game. It makes a scene's root objects (as the
// scene file would hold them), runs the frame loop and passes typed clicks, text and taps on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using gungame;
using NetEngine;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    public class Host : IDisposable
    {
        const float FRAME = 1f / 30;
        public readonly GameServer.Server Server;

        /// <summary>Starts the server stand-in unless a server URL is given, then loads the scene.</summary>
        public Host(string scene, string serverUrl = null, string dataDir = null, IEnumerable<string> debug = null, string testAccount = null)
        {
            if (scene != "Game" && scene != "Main") throw new ArgumentException("no scene " + scene + " (Game or Main)");
            Application.persistentDataPath = dataDir ?? Path.Combine(Path.GetTempPath(), "GunGame");
            if (serverUrl == null) Server = new GameServer.Server(0, Path.Combine(Application.persistentDataPath, "server-state.json"));
            Config.loginURL = serverUrl ?? Server.BaseUrl;
            Engine.UnloadScene();
            Time.timeScale = 1;
            Load(scene, debug ?? new string[0], testAccount);
            Settle();
        }

        public void Dispose()
        {
            Engine.UnloadScene();
            if (Server != null) Server.Dispose();
        }

        // ---- the scenes ----

        static readonly Type[] GameRoots =
        {
            typeof(GameDebug), typeof(NetEngineManager), typeof(DateTimeUtils), typeof(UnityAdsManager), typeof(GameSound),
            typeof(BGMManager), typeof(SpriteManager), typeof(CameraManager), typeof(ModelManager), typeof(EndModelManager),
            typeof(BGManager), typeof(UIEffectManager), typeof(PropManager), typeof(PlayManager), typeof(MyGame),
        };

        static readonly Type[] MainRoots =
        {
            typeof(GameDebug), typeof(NetEngineManager), typeof(DateTimeUtils), typeof(DownManager), typeof(MyGame), typeof(Main),
        };

        void Load(string scene, IEnumerable<string> debug, string testAccount)
        {
            GameObject canvas = Engine.CreateSceneRoot("Canvas");
            canvas.tag = "_UICanvas";
            canvas.AddComponent<Canvas>();
            Engine.CreateSceneRoot("EventSystem").AddComponent<EventSystem>();
            GameObject camera = Engine.CreateSceneRoot("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            List<GameObject> roots = new List<GameObject>();
            foreach (Type type in scene == "Game" ? GameRoots : MainRoots)
            {
                GameObject root = Engine.CreateSceneRoot(type.Name);
                root.SetActive(false);
                Component component = root.AddComponent(type);
                if (type == typeof(GameSound)) for (int i = 0; i < 4; i++) root.AddComponent<AudioSource>();
                if (type == typeof(BGMManager)) root.AddComponent<AudioSource>();
                if (component is GameDebug gameDebug) SetSwitches(gameDebug, debug);
                if (component is NetEngineManager netEngine) netEngine.testAccount = testAccount;
                if (component is PropManager props)
                    foreach (string group in new[] { "AGroup", "BGroup", "CGroup", "DGroup", "EGroup" })
                        typeof(PropManager).GetField(group).SetValue(props,
                            new[] { Resources.Load<GameObject>("Props/" + group).GetComponent<PropController>() });
                roots.Add(root);
            }
            foreach (GameObject root in roots) root.SetActive(true);
            if (Main.instance != null) Main.instance.panel_pay._ip = Config.loginURL + "payService/trade/";
        }

        /// <summary>Turns on GameDebug's switches by name, as the scene's inspector would.</summary>
        static void SetSwitches(GameDebug gameDebug, IEnumerable<string> names)
        {
            foreach (string name in names)
            {
                FieldInfo field = typeof(GameDebug).GetField(name.Trim());
                if (field == null || field.FieldType != typeof(bool)) throw new ArgumentException("no debug switch " + name);
                field.SetValue(gameDebug, true);
            }
        }

        // ---- the frame loop ----

        static int PendingRequests()
        {
            int count = 0;
            foreach (string name in new[] { "gameMessageList", "gameNewList" })
                count += ((System.Collections.ICollection)typeof(Messager).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Count;
            return count;
        }

        /// <summary>
        /// Runs frames until the web requests started are answered, the downloads are done and the
        /// loading overlay is gone (at least a few frames, at most 30 seconds).
        /// </summary>
        public void Settle()
        {
            for (int frame = 0, quiet = 0; quiet < 3 && frame < 900; frame++)
            {
                Engine.RunFrame(FRAME);
                bool downloading = DownManager.instance != null && Engine.IsRunning(DownManager.instance);
                if (downloading) System.Threading.Thread.Sleep(1);
                quiet = PendingRequests() == 0 && !LoadingManager.NoHide && !downloading ? quiet + 1 : 0;
            }
        }

        // ---- the commands ----

        /// <summary>Carries out one command line and returns what it prints.</summary>
        public string Do(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return "";
            string rest = words.Length > 1 ? words[1] : "";
            string output = "";
            switch (words[0])
            {
                case "click": output = Click(Find(rest)); break;
                case "toggle":
                    {
                        int cut = rest.LastIndexOf(' ');
                        Find(rest.Substring(0, cut)).GetComponent<Toggle>().isOn = rest.Substring(cut + 1) == "on";
                        break;
                    }
                case "type":
                    {
                        string[] parts = rest.Split(new[] { ' ' }, 2);
                        Find(parts[0]).GetComponent<InputField>().text = parts.Length > 1 ? parts[1] : "";
                        break;
                    }
                case "send":
                    {
                        string[] parts = rest.Split(new[] { ' ' }, 3);
                        output = Send(Find(parts[0]), parts[1], parts.Length > 2 ? parts[2] : null);
                        break;
                    }
                case "tap": Engine.PressMouse(); break;
                case "wait":
                    for (float t = 0; t < float.Parse(rest); t += FRAME) Engine.RunFrame(FRAME);
                    break;
                case "show": return Show();
                default: return "unknown command " + words[0] + " (click, toggle, type, send, tap, wait, show, quit)\n";
            }
            Settle();
            return output;
        }

        /// <summary>
        /// The active object at PATH (root name, then child names; NAME[n] is the n-th active
        /// child of that name, from 0), without making any.
        /// </summary>
        public static GameObject Find(string path)
        {
            string[] names = path.Split('/');
            foreach (GameObject root in Engine.SceneRoots())
            {
                if (root.name != names[0] || !root.activeInHierarchy) continue;
                Transform t = root.transform;
                for (int i = 1; i < names.Length && t != null; i++)
                {
                    string name = names[i];
                    int skip = 0, open = name.LastIndexOf('[');
                    if (open > 0 && name.EndsWith("]") && int.TryParse(name.Substring(open + 1, name.Length - open - 2), out skip))
                        name = name.Substring(0, open);
                    Transform next = null;
                    for (int c = 0; c < t.childCount && next == null; c++)
                        if (t.GetChild(c).name == name && t.GetChild(c).gameObject.activeInHierarchy && skip-- == 0) next = t.GetChild(c);
                    t = next;
                }
                if (t != null) return t.gameObject;
            }
            throw new ArgumentException("no active object " + path);
        }

        static string Click(GameObject go)
        {
            Button button = go.GetComponent<Button>();
            Toggle toggle = go.GetComponent<Toggle>();
            EventTrigger trigger = go.GetComponent<EventTrigger>();
            if (button != null) button.onClick.Invoke();
            if (toggle != null) toggle.isOn = true;
            if (trigger != null)
                foreach (EventTrigger.Entry entry in trigger.triggers)
                    if (entry.eventID == EventTriggerType.PointerClick) entry.callback.Invoke(new PointerEventData());
            return button == null && toggle == null && trigger == null ? "nothing to click on " + go.name + "\n" : "";
        }

        static string Send(GameObject go, string method, string arg)
        {
            foreach (MonoBehaviour component in go.transform.GetComponents<MonoBehaviour>())
                foreach (MethodInfo m in component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (m.Name != method || ps.Length != (arg == null ? 0 : 1)) continue;
                    object[] args = arg == null ? new object[0] : new[] { Convert.ChangeType(arg, ps[0].ParameterType) };
                    m.Invoke(component, args);
                    return "";
                }
            return "no method " + method + " on " + go.name + "\n";
        }

        /// <summary>Each active, enabled Text (with text) and InputField as "PATH: text".</summary>
        public static string Show()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject root in Engine.SceneRoots()) ShowTree(root.transform, root.name, sb);
            return sb.ToString();
        }

        static void ShowTree(Transform t, string path, StringBuilder sb)
        {
            if (!t.gameObject.activeInHierarchy) return;
            foreach (Text text in t.GetComponents<Text>())
                if (text.enabled && text.text != "") sb.Append(path).Append(": ").Append(text.text.Replace("\n", "\\n")).Append('\n');
            foreach (InputField input in t.GetComponents<InputField>())
                if (input.enabled) sb.Append(path).Append(": ").Append(input.text).Append('\n');
            for (int i = 0; i < t.childCount; i++) ShowTree(t.GetChild(i), path + "/" + t.GetChild(i).name, sb);
        }
    }
}
