// Shared start for the tests: a fresh engine and a temporary persistent data folder for each test.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public abstract class GameTestBase : IDisposable
    {
        protected readonly string DataPath;

        protected GameTestBase()
        {
            DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Application.persistentDataPath = DataPath;
            Engine.Reset();
        }

        /// <summary>What a restart of the game does to the engine: every object gone, prefs read again from their file.</summary>
        protected static void Restart()
        {
            Engine.Reset();
        }

        public void Dispose()
        {
            Engine.Reset();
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
