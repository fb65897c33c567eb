using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Prime31.MessageKit;

namespace ss
{
    /// <summary>
    /// Assets that a build would keep in asset bundles: sprites of named atlases and the stadium
    /// scenes. The game ships no bundles, so an atlas is a SpAtlas loaded from Resources by its
    /// name and a bundled scene is loaded by its name through SceneManager.
    /// </summary>
    public class ResourceManager : MonoBehaviour
    {
        /// <summary>The bundles' folder under streamingAssetsPath (starts with "/").</summary>
        public string _LocalDownloadUrl = "/AssetBundles";

        /// <summary>The message posted (MessageKit) once a scene asked for from a bundle is loaded.</summary>
        private const int SceneLoadedMessage = 1;

        private static ResourceManager sInstance;
        private Dictionary<string, SpAtlas> mAtlases = new Dictionary<string, SpAtlas>();

        public static ResourceManager pInstance
        {
            get
            {
                if (sInstance == null)
                {
                    sInstance = FindObjectOfType<ResourceManager>();
                }
                return sInstance;
            }
        }

        void Awake()
        {
            if (sInstance == null)
            {
                sInstance = this;
            }
        }

        /// <summary>
        /// Puts the sprite named aSpriteName of atlas aAtlasName (from bundle aBundleName) on the
        /// image. When the atlas or the sprite is missing, the image keeps its sprite and a warning
        /// is logged.
        /// </summary>
        public void SetSprite(string aBundleName, string aAtlasName, string aSpriteName, Image aImage)
        {
            SpAtlas atlas;
            if (!mAtlases.TryGetValue(aAtlasName, out atlas) || atlas == null)
            {
                atlas = Resources.Load<SpAtlas>(aAtlasName);
                mAtlases[aAtlasName] = atlas;
            }
            if (atlas != null)
            {
                for (int i = 0; i < atlas.Sprites.Count; i++)
                {
                    if (atlas.Sprites[i] != null && atlas.Sprites[i].name == aSpriteName)
                    {
                        aImage.sprite = atlas.Sprites[i];
                        return;
                    }
                }
            }
            Debug.LogWarning("ResourceManager: sprite " + aSpriteName + " not found in atlas " + aAtlasName + " of bundle " + aBundleName);
        }

        /// <summary>
        /// Loads the scene of a bundle (by its name: the game ships no bundles), additively or
        /// alone, unless it is loaded already; then posts SceneLoadedMessage.
        /// </summary>
        public void AsyncLoadSceneFromBundle(string aBundleName, string aSceneName, bool aAdditive)
        {
            StartCoroutine(LoadSceneFromBundle(aSceneName, aAdditive ? LoadSceneMode.Additive : LoadSceneMode.Single));
        }

        IEnumerator LoadSceneFromBundle(string aSceneName, LoadSceneMode aMode)
        {
            if (!SceneManager.GetSceneByName(aSceneName).isLoaded)
            {
                AsyncOperation operation = SceneManager.LoadSceneAsync(aSceneName, aMode);
                while (!operation.isDone)
                {
                    yield return null;
                }
            }
            MessageKit.post(SceneLoadedMessage);
        }
    }
}
