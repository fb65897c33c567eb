using System.Collections;
using UnityEngine;

/// <summary>
/// Bakes a kit texture: the costume prefab placed under RenderRoot is drawn by the bake camera into
/// a render target, and the pixels are read back into the caller's texture (CostumeLoader then
/// saves it as a file).
/// </summary>
public class TextureBaker : MonoBehaviour
{
    /// <summary>
    /// Parent of the costume instance to bake; the bake camera looks at it.
    /// </summary>
    public GameObject RenderRoot;

    [SerializeField]
    private Camera _BakeCamera;

    private RenderTexture mRenderTexture;
    private int mTargetWidth = 512;
    private int mTargetHeight = 512;

    /// <summary>
    /// Size of the render target; a target of another size made earlier is released and made again
    /// on the next bake.
    /// </summary>
    public void SetTargetRTResolution(int aWidth, int aHeight)
    {
        if (mRenderTexture != null && (mRenderTexture.width != aWidth || mRenderTexture.height != aHeight))
        {
            mRenderTexture.Release();
            mRenderTexture = null;
        }
        mTargetWidth = aWidth;
        mTargetHeight = aHeight;
    }

    /// <summary>
    /// Waits for the end of the frame, so the costume instanced this frame is set up, then bakes.
    /// </summary>
    public IEnumerator BakeTextureCorutine(int aWidth, int aHeight, Texture2D aOutTexture)
    {
        yield return new WaitForEndOfFrame();
        BakeTexture(aWidth, aHeight, aOutTexture);
    }

    /// <summary>
    /// Renders the bake camera into the render target and reads an aWidth x aHeight block from its
    /// bottom-left corner into aOutTexture.
    /// </summary>
    public void BakeTexture(int aWidth, int aHeight, Texture2D aOutTexture)
    {
        if (mRenderTexture == null)
        {
            mRenderTexture = new RenderTexture(mTargetWidth, mTargetHeight, 24);
            mRenderTexture.Create();
        }

        RenderTexture lPreviousActive = RenderTexture.active;
        if (_BakeCamera != null)
        {
            _BakeCamera.targetTexture = mRenderTexture;
            _BakeCamera.Render();
            _BakeCamera.targetTexture = null;
        }

        RenderTexture.active = mRenderTexture;
        // The read cannot go past the render target, whatever size was asked for.
        aOutTexture.ReadPixels(new Rect(0, 0, Mathf.Min(aWidth, mRenderTexture.width), Mathf.Min(aHeight, mRenderTexture.height)), 0, 0);
        aOutTexture.Apply();
        RenderTexture.active = lPreviousActive;
    }
}
