/*
 * Puts an advert image on this object, either as a Renderer material texture or as a UI Image
 * sprite. Start waits one second, then LoadAdTexture asks StaticGameData for the image name tied
 * to advertId and passes it to FileManager's download coroutine, whose callback applies the
 * result. If no name is found or FileManager has no instance, the object is left unchanged.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class AdTextureLoader : MonoBehaviour
{
    public enum TextureSelection
    {
        GG_STAND_ID = 0,
        GG_GROUND_ID,
        GG_GROUND_SS_ID,
    }

    [Tooltip("Ad id (name) for an ad to show on this gameObjetc. This same id shall be used to fetch image from the server.")]
    [SerializeField]    private string advertId;

    Renderer mRenderer;
    /// <summary>
    /// Index into the renderer's materials array that gets the texture; it is ignored when
    /// _UIComponent is true.
    /// </summary>
    [SerializeField]    int adMaterialIndex;
    public Texture _DefaultTexture;
    /// <summary>
    /// True sends the image to a UI Image sprite, false sends it to the Renderer material.
    /// </summary>
    public bool _UIComponent;
    IEnumerator Start()
    {
        yield return new WaitForSeconds(1.0f);
        LoadAdTexture();
    }

    public void LoadAdTexture()
    {
        string imageToLoad;
        imageToLoad = StaticGameData.Instance.GetImageNameForAdID(advertId);
        if (string.IsNullOrEmpty(imageToLoad))
        {
            Debug.Log("imageToLoad is EMPTY");
            return;
        }
        Debug.Log("Ad imageToLoad : " + imageToLoad);
        if(FileManager.Instance != null)
        {
            StartCoroutine(FileManager.Instance.DownloadImageAsset(imageToLoad, true, (Texture tex) =>
            {
                // A texture named "nofile.png" is treated like a failed download, and
                // _DefaultTexture is used instead.
                if (tex != null && (string.CompareOrdinal(tex.name, "nofile.png") != 0))
                {
                    if(!_UIComponent)
                    {
                        mRenderer = GetComponent<Renderer>();
                        //1st approach to replace material S
                        Material newMat = new Material(mRenderer.materials[adMaterialIndex]);
                        mRenderer.materials[adMaterialIndex] = newMat;
                        mRenderer.materials[adMaterialIndex].mainTexture = tex;
                        //1st approach to replace material E
                    }
                    else
                    {
                        var image = GetComponent<UnityEngine.UI.Image>();
                        // The sprite spans the whole texture with a centred pivot, so a 512x256
                        // texture gives Rect(0,0,512,256); the cast requires a Texture2D.
                        Sprite imageSprite = Sprite.Create((Texture2D)tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                        image.sprite = imageSprite;
                    }
                }
                else
                {
                    if (!_UIComponent)
                    {
                        mRenderer = GetComponent<Renderer>();
                        //1st approach to replace material S
                        Material newMat = new Material(mRenderer.materials[adMaterialIndex]);
                        mRenderer.materials[adMaterialIndex] = newMat;
                        mRenderer.materials[adMaterialIndex].mainTexture = _DefaultTexture;
                        //1st approach to replace material E
                    }
                    else if(this != null)
                    {
                        var image = GetComponent<UnityEngine.UI.Image>();                        
                        Sprite imageSprite = Sprite.Create((Texture2D)_DefaultTexture, new Rect(0, 0, _DefaultTexture.width, _DefaultTexture.height), new Vector2(0.5f, 0.5f));
                        image.sprite = imageSprite;
                    }
                }
            }));
        }

    }
}
