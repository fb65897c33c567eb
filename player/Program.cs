// The start: the game server stand-in, the first scene, the frame loop and the typed commands (the device stand-in).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string root = FindRepoRoot();
            Application.persistentDataPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH")
                ?? Path.Combine(root, ".playerdata");
            Resources.Root = Path.Combine(root, "src", "Resources");
            using (GameServer.GameServerStandIn server = new GameServer.GameServerStandIn())
            {
                server.Start(Path.Combine(root, "cms"), 0);
                Scenes.Register(server.BaseUrl);
                Engine.LoadSceneNow(Scenes.First, LoadSceneMode.Single);
                Commands commands = new Commands(Console.Out) { Server = server, ContentRoot = Path.Combine(root, "cms") };
                string line;
                while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
                {
                    if (!commands.Run(line))
                    {
                        break;
                    }
                }
                Engine.SendToAll("OnApplicationQuit", null);
            }
            return 0;
        }

        /// <summary>The folder that holds Game.sln (the player runs from its build folder); GAME_ROOT names it for a build elsewhere.</summary>
        public static string FindRepoRoot()
        {
            string named = Environment.GetEnvironmentVariable("GAME_ROOT");
            if (!string.IsNullOrEmpty(named) && Directory.Exists(named))
            {
                return Path.GetFullPath(named);
            }
            DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Game.sln")))
            {
                dir = dir.Parent;
            }
            return dir == null ? Directory.GetCurrentDirectory() : dir.FullName;
        }
    }

    /// <summary>The typed commands of the device stand-in: wait, click, press, set, key, swipe, axis, server, background, foreground, screen, quit; and add (what a developer does in the editor: drop one of the game's scripts into the open scene).</summary>
    public sealed class Commands
    {
        private readonly TextWriter mOut;

        /// <summary>The game server stand-in that `server stop` and `server start` stop and start again (on its port).</summary>
        public GameServer.GameServerStandIn Server { get; set; }

        public string ContentRoot { get; set; }

        private int mServerPort;

        public Commands(TextWriter output)
        {
            mOut = output;
        }

        /// <summary>Runs one command line; returns false at quit.</summary>
        public bool Run(string line)
        {
            string[] parts = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0 || parts[0].StartsWith("#"))
            {
                return true;
            }
            switch (parts[0])
            {
                case "quit":
                    return false;
                case "wait":
                    Engine.Run(parts.Length > 1 ? float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture) : Engine.FrameTime);
                    return true;
                case "key":
                    KeyCode key = parts[1].Length == 1 && char.IsLetter(parts[1][0])
                        ? (KeyCode)Enum.Parse(typeof(KeyCode), parts[1].ToUpperInvariant())
                        : (KeyCode)Enum.Parse(typeof(KeyCode), parts[1], true);
                    Input.PressKey(key);
                    Engine.Step();
                    return true;
                case "swipe":
                    Input.Swipe(new Vector3(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 8f, 0f),
                        new Vector3(float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(parts[2], System.Globalization.CultureInfo.InvariantCulture), 0f));
                    Engine.Step();
                    Engine.Step();
                    return true;
                case "axis":
                    Input.SetAxis(parts[1], float.Parse(parts[2], System.Globalization.CultureInfo.InvariantCulture));
                    return true;
                case "screen":
                    Screen();
                    return true;
                case "click":
                    Click(parts[1], parts.Skip(2).ToArray());
                    Engine.Step();
                    return true;
                case "add":
                    mOut.WriteLine(Scenes.AddToScene(parts[1]) ? "added " + parts[1] : "add: no component " + parts[1]);
                    Engine.Step();
                    return true;
                case "press":
                    Press(parts[1], parts.Length > 2 ? int.Parse(parts[2]) : 1);
                    Engine.Step();
                    return true;
                case "set":
                    Set(parts[1], string.Join(" ", parts.Skip(2)));
                    Engine.Step();
                    return true;
                case "server":
                    ServerCommand(parts[1]);
                    return true;
                case "background":
                    // The player leaves the game (home button): focus lost, then paused.
                    Engine.SendToAll("OnApplicationFocus", false);
                    Engine.SendToAll("OnApplicationPause", true);
                    return true;
                case "foreground":
                    Engine.SendToAll("OnApplicationPause", false);
                    Engine.SendToAll("OnApplicationFocus", true);
                    Engine.Step();
                    return true;
                case "seed":
                    UnityEngine.Random.InitState(int.Parse(parts[1]));
                    return true;
                default:
                    mOut.WriteLine("unknown command: " + parts[0]);
                    return true;
            }
        }

        /// <summary>What a person sees: the loaded scenes, every active text, the signs shown (the umpire's and the timing decision), and the sliders, toggles and input fields.</summary>
        private void Screen()
        {
            mOut.WriteLine("scenes: " + string.Join(", ", Engine.LoadedSceneNames()) + " (active: " + SceneManager.GetActiveScene().name + ")");
            foreach (UnityEngine.UI.Text text in UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>())
            {
                if (text.enabled && !string.IsNullOrEmpty(text.text))
                {
                    mOut.WriteLine("  [" + text.name + "] " + text.text);
                }
            }
            foreach (Slider slider in UnityEngine.Object.FindObjectsOfType<Slider>())
            {
                mOut.WriteLine("  [" + slider.name + "] " + slider.value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            foreach (Toggle toggle in UnityEngine.Object.FindObjectsOfType<Toggle>())
            {
                mOut.WriteLine("  [" + toggle.name + "] " + (toggle.isOn ? "on" : "off"));
            }
            foreach (InputField field in UnityEngine.Object.FindObjectsOfType<InputField>())
            {
                mOut.WriteLine("  [" + field.name + "] " + field.text);
            }
            foreach (SpriteRenderer sprite in UnityEngine.Object.FindObjectsOfType<SpriteRenderer>())
            {
                if (sprite.enabled && sprite.sprite != null)
                {
                    mOut.WriteLine("  [" + sprite.name + "] sprite " + sprite.sprite.name);
                }
            }
        }

        /// <summary>What a UI button wired in the scene does: calls that public handler on the live instance of the type.</summary>
        public void Click(string target, string[] args)
        {
            int dot = target.LastIndexOf('.');
            string typeName = target.Substring(0, dot);
            string methodName = target.Substring(dot + 1);
            Type type = FindType(typeName);
            if (type == null)
            {
                mOut.WriteLine("click: no type " + typeName);
                return;
            }
            // The live instance of that very type first (a dialog rather than another dialog derived from it).
            UnityEngine.Object[] live = UnityEngine.Object.FindObjectsOfType(type);
            UnityEngine.Object instance = live.FirstOrDefault(o => o.GetType() == type) ?? live.FirstOrDefault();
            MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            if (instance == null || method == null)
            {
                mOut.WriteLine("click: no live " + typeName + " with " + methodName + "/" + args.Length);
                return;
            }
            object[] values = method.GetParameters()
                .Select((p, i) => p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, args[i])
                    : Convert.ChangeType(args[i], p.ParameterType, System.Globalization.CultureInfo.InvariantCulture))
                .ToArray();
            try
            {
                method.Invoke(instance, values);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        /// <summary>
        /// A pointer click on the active UI element of that name (the nth of them, in the order screen lists them): a Button
        /// runs its onClick listeners, a Toggle flips.
        /// </summary>
        public void Press(string name, int nth = 1)
        {
            GameObject target = UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Selectable>()
                .Select(s => s.gameObject).Where(go => go.name == name).Skip(nth - 1).FirstOrDefault();
            if (target == null)
            {
                mOut.WriteLine("press: no active " + name);
                return;
            }
            UnityEngine.EventSystems.ExecuteEvents.Execute(target, new UnityEngine.EventSystems.PointerEventData(null),
                UnityEngine.EventSystems.ExecuteEvents.pointerClickHandler);
        }

        /// <summary>The hand on a slider or toggle, or the keyboard on an input field (typing the text, then ending the edit).</summary>
        public void Set(string name, string value)
        {
            Selectable widget = FindWidget(name);
            if (widget is Slider)
            {
                ((Slider)widget).value = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
            }
            else if (widget is Toggle)
            {
                ((Toggle)widget).isOn = bool.Parse(value);
            }
            else if (widget is InputField)
            {
                ((InputField)widget).text = value;
                ((InputField)widget).onEndEdit.Invoke(value);
            }
            else
            {
                mOut.WriteLine("set: no active slider, toggle or input field " + name);
            }
        }

        private static Selectable FindWidget(string name)
        {
            return UnityEngine.Object.FindObjectsOfType<Selectable>().FirstOrDefault(w => w.gameObject.name == name);
        }

        /// <summary>
        /// Stops the game server, or starts it again on the same port. On a stop the net check runs again at once, as the
        /// reachability plug-in does when the device's connection changes.
        /// </summary>
        private void ServerCommand(string action)
        {
            if (action == "stop")
            {
                mServerPort = Server.Port;
                Server.Stop();
                if (InternetReachabilityVerifier.Instance != null)
                {
                    InternetReachabilityVerifier.Instance.CheckForInternet();
                }
            }
            else if (action == "start" && Server.BaseUrl == null)
            {
                Server.Start(ContentRoot, mServerPort);
            }
            mOut.WriteLine("server " + (Server.BaseUrl ?? "stopped"));
        }

        private static Type FindType(string name)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = assembly.GetType(name) ?? assembly.GetTypes().FirstOrDefault(x => x.Name == name && typeof(UnityEngine.Object).IsAssignableFrom(x));
                if (t != null)
                {
                    return t;
                }
            }
            return null;
        }
    }
}
