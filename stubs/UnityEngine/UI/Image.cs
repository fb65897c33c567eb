// Stand-in for UnityEngine.UI.Image and RawImage (Unity UI): keep sprite/texture and fill amount (clamped to 0..1 as in Unity).
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        private Sprite mSprite;
        private float mFillAmount = 1f;

        public Sprite sprite
        {
            get { return mSprite; }
            set { mSprite = value; }
        }

        public float fillAmount
        {
            get { return mFillAmount; }
            set { mFillAmount = Mathf.Clamp01(value); }
        }
    }

    public class RawImage : Graphic
    {
        private Texture mTexture;

        public Texture texture
        {
            get { return mTexture; }
            set { mTexture = value; }
        }
    }
}
