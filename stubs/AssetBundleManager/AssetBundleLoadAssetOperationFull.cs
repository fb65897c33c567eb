// Stand-in for AssetBundles.AssetBundleLoadAssetOperationFull (Unity's AssetBundle Manager sample): loads one asset from a bundle once AssetBundleManager holds it. Compiles with the game (src/Game.csproj), not in Stubs: it derives from the game's AssetBundleLoadAssetOperation.
using System;
using UnityEngine;

namespace AssetBundles
{
    public class AssetBundleLoadAssetOperationFull : AssetBundleLoadAssetOperation
    {
        protected string m_AssetBundleName;
        protected string m_AssetName;
        protected string m_DownloadingError;
        protected Type m_Type;
        protected AssetBundleRequest m_Request;

        public AssetBundleLoadAssetOperationFull(string bundleName, string assetName, Type type)
        {
            m_AssetBundleName = bundleName;
            m_AssetName = assetName;
            m_Type = type;
        }

        /// <summary>The loaded asset as T, or null while not loaded (or not a T).</summary>
        public override T GetAsset<T>()
        {
            if (m_Request != null && m_Request.isDone)
            {
                return m_Request.asset as T;
            }
            return null;
        }

        /// <summary>Starts the asset load once the bundle is there; true while waiting for the bundle.</summary>
        public override bool Update()
        {
            if (m_Request != null)
            {
                return false;
            }
            LoadedAssetBundle bundle = AssetBundleManager.GetLoadedAssetBundle(m_AssetBundleName, out m_DownloadingError);
            if (bundle != null)
            {
                m_Request = bundle.m_AssetBundle.LoadAssetAsync(m_AssetName, m_Type);
                return false;
            }
            return m_DownloadingError == null;
        }

        public override bool IsDone()
        {
            if (m_Request == null && m_DownloadingError != null)
            {
                return true;
            }
            return m_Request != null && m_Request.isDone;
        }

        public override float Progress()
        {
            if (m_Request != null)
            {
                return m_Request.progress;
            }
            return m_DownloadingError != null ? 1f : 0f;
        }
    }
}
