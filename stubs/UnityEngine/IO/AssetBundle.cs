// Stand-in for UnityEngine.AssetBundle, AssetBundleManifest, AssetBundleRequest and Caching (Unity engine): the game ships no bundles, so no file loads as one.
using System;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        private AssetBundle()
        {
        }

        // Null, as Unity answers for a missing file or one that is not a bundle.
        public static AssetBundle LoadFromFile(string path)
        {
            return null;
        }

        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            return new AssetBundleRequest(null);
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
        }
    }

    public class AssetBundleManifest : Object
    {
    }

    public class AssetBundleRequest : AsyncOperation
    {
        private readonly Object mAsset;

        internal AssetBundleRequest(Object loaded)
        {
            mAsset = loaded;
        }

        public Object asset
        {
            get { return mAsset; }
        }
    }

    public static class Caching
    {
        // There is no bundle cache to clear.
        public static bool ClearCache()
        {
            return true;
        }
    }
}
