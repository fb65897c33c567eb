// Helpers of the tests: run frames until something holds (the game server answers in real time), set a serialized field
// as a scene file would, and build the content part of the game data root as the player's Bootstrapper scene does.
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using CMSUtility;
using GameServer;
using UnityEngine;

namespace Game.Tests
{
    internal static class Drive
    {
        /// <summary>Runs frames until the condition holds; false when it does not within the real-time limit.</summary>
        public static bool Until(Func<bool> condition, double realSeconds = 20)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.Elapsed.TotalSeconds > realSeconds)
                {
                    return false;
                }
                Engine.Step();
                Thread.Sleep(1);
            }
            return true;
        }

        /// <summary>Sets a serialized field, public or private, of the object or of a base class.</summary>
        public static void Set(object target, string fieldName, object value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(fieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    field.SetValue(target, value);
                    return;
                }
            }
            throw new MissingFieldException(target.GetType().Name, fieldName);
        }

        /// <summary>The repository's content folder (cms/), which the game server stand-in serves.</summary>
        public static string ContentRoot
        {
            get { return Path.Combine(Player.Program.FindRepoRoot(), "cms"); }
        }

        /// <summary>The game server stand-in on 127.0.0.1 (a free port) serving cms/, with the game pointed at it.</summary>
        public static GameServerStandIn StartServer()
        {
            GameServerStandIn server = new GameServerStandIn();
            server.Start(ContentRoot, 0);
            FileManager._BaseURL = server.BaseUrl;
            FileManager._GameName = "CMS";
            return server;
        }

        /// <summary>
        /// The content part of the game data root, as Player.Scenes builds it: FileManager starts the sync when the first
        /// frame runs, DownloadManager downloads, I2Utility reads the terms through FileManager.
        /// </summary>
        public static GameObject BuildGameData()
        {
            GameObject data = new GameObject("GameData");
            data.AddComponent<FileManager>();
            DownloadManager download = data.AddComponent<DownloadManager>();
            download._ForceUpdate = data.AddComponent<ForceUpdateCheck>();
            data.AddComponent<RestManager>();
            data.AddComponent<TimeSynchronizer>();
            data.AddComponent<I2Utility>();
            return data;
        }

        /// <summary>The local folder the content sync writes to.</summary>
        public static string LocalContent
        {
            get { return Path.Combine(Application.persistentDataPath, "CMS"); }
        }
    }
}
