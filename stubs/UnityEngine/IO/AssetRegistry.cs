// Stand-in for the assets Unity's Resources folders hold in the build: the player's scene file registers them here by Resources path.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class AssetRegistry
    {
        private static readonly Dictionary<string, Object> sAssets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        // path as the game passes it to Resources.Load, e.g. "Audio/PfSoundManagerRuntime".
        public static void Register(string path, Object asset)
        {
            sAssets[Normalize(path)] = asset;
        }

        public static void Clear()
        {
            sAssets.Clear();
        }

        // False when nothing is registered under path or the asset has been destroyed.
        public static bool TryGet(string path, out Object asset)
        {
            if (path != null && sAssets.TryGetValue(Normalize(path), out asset) && asset != null)
            {
                return true;
            }
            asset = null;
            return false;
        }

        internal static string Normalize(string path)
        {
            return (path ?? string.Empty).Replace('\\', '/').Trim('/');
        }
    }
}
