/*
 * Defines load operations that a coroutine can yield, plus the wrapper for a loaded bundle. The
 * base class implements IEnumerator, so a coroutine that yields an operation keeps stepping until
 * IsDone is true. The simulation operation is finished from the start and hands back the object it
 * was given. The manifest operation stores the loaded AssetBundleManifest on AssetBundleManager
 * once its request finishes. The local operation reads a bundle from file when it is built, wraps
 * it in LoadedAssetBundle during Update, and posts it through MessageKit. LoadedAssetBundle starts
 * with a reference count of 1 and raises its unload event after unloading.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using Prime31.MessageKit;

namespace AssetBundles
{
	public class MessageKitMessages
	{
		/// <summary>
		/// Message id used as the MessageKit key when AssetBundleDownloadFromLocalOperation posts
		/// its LoadedAssetBundle.
		/// </summary>
		public const int AssetBundleDownloaded = 0;
	}
	

	public abstract class AssetBundleLoadOperation : IEnumerator
	{
		public abstract bool Update ();
		public abstract bool IsDone ();
		public abstract float Progress ();

		public object Current
		{
			get
			{
				return null;
			}
		}
		/// <summary>
		/// Current is always null, so each step waits one frame. A coroutine that yields this
		/// object resumes only after IsDone returns true.
		/// </summary>
		public bool MoveNext ()
		{
			return !IsDone ();
		}
		public void Reset ()
		{
		}
	}

	
	public abstract class AssetBundleLoadAssetOperation : AssetBundleLoadOperation
	{
		public abstract T GetAsset<T>() where T : UnityEngine.Object;
	}

	// Operation to load assetBundle asset(s) in simulation mode.
	public class AssetBundleLoadAssetOperationSimulation : AssetBundleLoadAssetOperation
	{
		UnityEngine.Object	m_SimulatedObject;
		
		public AssetBundleLoadAssetOperationSimulation (UnityEngine.Object simulatedObject)
		{
			m_SimulatedObject = simulatedObject;
		}

		public override T GetAsset<T>()
		{
			return m_SimulatedObject as T;
		}

		/// <summary>
		/// False means no more updates are needed, which matches IsDone being true from the start.
		/// </summary>
		public override bool Update ()
		{
			return false;
		}

		public override bool IsDone ()
		{
			return true;
		}

		public override float Progress ()
		{
			return 1f;
		}
	}


	public class AssetBundleLoadManifestOperation : AssetBundleLoadAssetOperationFull
	{
		public AssetBundleLoadManifestOperation (string bundleName, string assetName, Type type)
			: base(bundleName, assetName, type)
		{
		}

		public override bool Update ()
		{
			base.Update ();
			// m_Request is not checked until base.Update has run. When it is done, the manifest is
			// published globally and false ends the updates.
			if (m_Request != null && m_Request.isDone)
			{
				AssetBundleManager.AssetBundleManifestObject = GetAsset<AssetBundleManifest>();
				return false;
			}
			else
				return true;
		}
	}

	public class AssetBundleDownloadFromLocalOperation : AssetBundleDownloadOperation
	{
		AssetBundle bundle;
		bool mLoaded;
		public AssetBundleDownloadFromLocalOperation(string assetBundleName)
			: base(assetBundleName)
		{
			// The bundle is read synchronously here, from streamingAssetsPath + _LocalDownloadUrl
			// + "/Android/" + the bundle name.
			bundle = AssetBundle.LoadFromFile(GetSourceURL());
		}

		override protected bool downloadIsDone { get { return mLoaded; } }
		override public string GetSourceURL () { return Application.streamingAssetsPath + ss.ResourceManager.pInstance._LocalDownloadUrl 
			+"/"+ "Android" +"/"+ assetBundleName;  }
		override protected void FinishDownload ()
		{
			// The url is used only to build the error text.
			string url = "res://" + assetBundleName;
			
			if(bundle == null)
			{
				error = string.Format ("Failed to load {0}", url);
			}
			else
			{
				mLoaded = true;
				assetBundle = new LoadedAssetBundle (bundle); 
			}
		
		}
		override public bool Update ()
		{
			if (!downloadIsDone)
			{
				// The message is posted once FinishDownload has assigned assetBundle. While the
				// bundle stays null, each Update posts null again and keeps returning true.
				FinishDownload ();
				MessageKit<LoadedAssetBundle>.post(MessageKitMessages.AssetBundleDownloaded,assetBundle);
			}
			// The operation reports itself as pending while mLoaded is false, so a failed load
			// keeps Update being called.
			return !mLoaded;
		}
	};

	public class LoadedAssetBundle
	{
		public AssetBundle m_AssetBundle;
		public int m_ReferencedCount;
		/// <summary>
		/// The count starts at 1 for the creator. The constructor reads assetBundle.name, so it
		/// needs a non-null bundle, which FinishDownload ensures.
		/// </summary>
		public LoadedAssetBundle (AssetBundle assetBundle)
		{
			Debug.Log("<color=red> download success : "+assetBundle.name+"</color>");
			m_AssetBundle = assetBundle;
			m_ReferencedCount = 1;
		}

		internal event Action unload;
		/// <summary>
		/// Unload(false) frees the bundle but leaves assets already loaded from it alive.
		/// Subscribers are told afterwards.
		/// </summary>
		internal void OnUnload() {
			m_AssetBundle.Unload(false);
			if (unload != null)
				unload ();
		}
	}
}
