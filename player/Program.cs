// The start: the game server stand-in, the first scene, the frame loop and the typed commands (the device stand-in).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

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
                Commands commands = new Commands(Console.Out);
                string line;
                while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
                {
                    if (!commands.Run(line))
                    {
                        break;
                    }
                }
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

    /// <summary>The typed commands of the device stand-in: wait, click, press, key, axis, screen, quit.</summary>
    public sealed class Commands
    {
        private readonly TextWriter mOut;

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
                case "press":
                    Press(parts[1]);
                    Engine.Step();
                    return true;
                default:
                    mOut.WriteLine("unknown command: " + parts[0]);
                    return true;
            }
        }

        // The active texts, and the sprites world-space signs show (the umpire's and the timing decision).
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
            foreach (SpriteRenderer sprite in UnityEngine.Object.FindObjectsOfType<SpriteRenderer>())
            {
                if (sprite.enabled && sprite.sprite != null)
                {
                    mOut.WriteLine("  [" + sprite.name + "] sprite " + sprite.sprite.name);
                }
            }
        }

        /// <summary>A pointer click on the active UI element of that name: a Button runs its onClick listeners, a Toggle flips.</summary>
        public void Press(string name)
        {
            GameObject target = UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Selectable>()
                .Select(s => s.gameObject).FirstOrDefault(go => go.name == name);
            if (target == null)
            {
                mOut.WriteLine("press: no active " + name);
                return;
            }
            UnityEngine.EventSystems.ExecuteEvents.Execute(target, new UnityEngine.EventSystems.PointerEventData(null),
                UnityEngine.EventSystems.ExecuteEvents.pointerClickHandler);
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
