// Stand-in for AssetBundles.AssetBundleDownloadOperation (Unity's AssetBundle Manager sample): base of an operation that fetches one bundle, handed to AssetBundleManager. Compiles with the game (src/Game.csproj), not in Stubs: it derives from the game's AssetBundleLoadOperation.
namespace AssetBundles
{
    public abstract class AssetBundleDownloadOperation : AssetBundleLoadOperation
    {
        bool mDone;
        LoadedAssetBundle mAssetBundle;
        string mError;

        public AssetBundleDownloadOperation(string assetBundleName)
        {
            this.assetBundleName = assetBundleName;
        }

        public string assetBundleName { get; private set; }

        /// <summary>The fetched bundle; setting it makes it known to AssetBundleManager.</summary>
        public LoadedAssetBundle assetBundle
        {
            get { return mAssetBundle; }
            protected set
            {
                mAssetBundle = value;
                if (value != null)
                {
                    AssetBundleManager.SetLoaded(assetBundleName, value);
                }
            }
        }

        /// <summary>Why the fetch failed; null while none.</summary>
        public string error
        {
            get { return mError; }
            protected set
            {
                mError = value;
                if (value != null)
                {
                    AssetBundleManager.SetError(assetBundleName, value);
                }
            }
        }

        protected abstract bool downloadIsDone { get; }

        protected abstract void FinishDownload();

        public abstract string GetSourceURL();

        /// <summary>Finishes the download once it is done; true while still working.</summary>
        public override bool Update()
        {
            if (!mDone && downloadIsDone)
            {
                FinishDownload();
                mDone = true;
            }
            return !mDone;
        }

        public override bool IsDone()
        {
            return mDone || downloadIsDone;
        }

        public override float Progress()
        {
            return IsDone() ? 1f : 0f;
        }
    }
}
