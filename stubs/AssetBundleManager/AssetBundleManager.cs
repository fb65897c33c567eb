// Stand-in for AssetBundles.AssetBundleManager (Unity's AssetBundle Manager sample): keeps the manifest and the bundles that download operations loaded. Compiles with the game (src/Game.csproj), not in Stubs: its partner types are the game's src/AssetBundles/AssetBundleLoadOperation.cs.
using System.Collections.Generic;
using UnityEngine;

namespace AssetBundles
{
    public static class AssetBundleManager
    {
        static readonly Dictionary<string, LoadedAssetBundle> sLoaded = new Dictionary<string, LoadedAssetBundle>();
        static readonly Dictionary<string, string> sErrors = new Dictionary<string, string>();

        /// <summary>The manifest that AssetBundleLoadManifestOperation loaded.</summary>
        public static AssetBundleManifest AssetBundleManifestObject { get; set; }

        /// <summary>The loaded bundle of that name, or null (error tells why when its download failed).</summary>
        internal static LoadedAssetBundle GetLoadedAssetBundle(string assetBundleName, out string error)
        {
            LoadedAssetBundle bundle;
            if (sErrors.TryGetValue(assetBundleName, out error))
            {
                return null;
            }
            sLoaded.TryGetValue(assetBundleName, out bundle);
            return bundle;
        }

        internal static void SetLoaded(string assetBundleName, LoadedAssetBundle bundle)
        {
            sErrors.Remove(assetBundleName);
            sLoaded[assetBundleName] = bundle;
        }

        internal static void SetError(string assetBundleName, string error)
        {
            sErrors[assetBundleName] = error;
        }
    }
}
