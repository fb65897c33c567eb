// The host's part that Unity's scene files would do: for each scene name, the root GameObjects with the game's real components.
using UnityEngine;

namespace Player
{
    public static class Scenes
    {
        public const string First = "Bootstrapper";

        /// <summary>Registers every scene builder; contentUrl is the game server stand-in's address.</summary>
        public static void Register(string contentUrl)
        {
            Engine.RegisterScene(First, () => { });
        }
    }
}
