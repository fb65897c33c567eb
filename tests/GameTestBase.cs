// Shared start for the tests: a fresh engine and a temporary persistent data folder for each test; the boot through player/Scenes.cs.
using System;
using System.IO;
using Player;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public abstract class GameTestBase : IDisposable
    {
        protected readonly string DataPath;
        protected readonly StringWriter Output = new StringWriter();
        protected readonly Commands Commands;
        protected GameServer.GameServerStandIn Server;

        protected GameTestBase()
        {
            DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Application.persistentDataPath = DataPath;
            Engine.Reset();
            Commands = new Commands(Output);
        }

        /// <summary>What a restart of the game does to the engine: every object gone, prefs read again from their file.</summary>
        protected static void Restart()
        {
            Engine.Reset();
        }

        /// <summary>
        /// Starts the game as the player does (game server, Bootstrapper) and runs it until Home is up, for a profile that
        /// has played the legend tutorial (a new one plays it first: LegendTests).
        /// </summary>
        protected void BootToHome()
        {
            PlayerPrefsPlus.SetInt("KEY_LEGENDARY_FTUE_COMPLETE", 1);
            Boot();
            Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "Home"
                && !SceneManager.GetSceneByName("LoadingScene").IsValid(), 60f), "Home was not reached");
        }

        /// <summary>Starts the game as the player does: the game server, then Bootstrapper.</summary>
        protected void Boot()
        {
            string root = Program.FindRepoRoot();
            Resources.Root = Path.Combine(root, "src", "Resources");
            if (Server == null)
            {
                Server = new GameServer.GameServerStandIn();
                Server.Start(Path.Combine(root, "cms"), 0);
            }
            Scenes.Register(Server.BaseUrl);
            Engine.LoadSceneNow(Scenes.First, LoadSceneMode.Single);
        }

        /// <summary>Runs frames until the condition holds (true) or the game time runs out (false).</summary>
        protected static bool RunUntil(Func<bool> condition, float maxSeconds)
        {
            float end = Time.unscaledTime + maxSeconds;
            while (!condition())
            {
                if (Time.unscaledTime > end || Engine.QuitRequested)
                {
                    return false;
                }
                Engine.Step();
            }
            return true;
        }

        /// <summary>Runs typed commands as the player reads them and returns what they printed.</summary>
        protected string Type(params string[] lines)
        {
            Output.GetStringBuilder().Clear();
            foreach (string line in lines)
            {
                Commands.Run(line);
            }
            return Output.ToString();
        }

        public void Dispose()
        {
            Engine.Reset();
            if (Server != null)
            {
                Server.Dispose();
            }
            try
            {
                Directory.Delete(DataPath, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
