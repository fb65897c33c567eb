// Stand-in for UnityEngine.Texture, Texture2D, TextureFormat, RenderTexture and Sprite (Unity engine): keep sizes, names and loaded bytes; hold no pixels.
namespace UnityEngine
{
    public enum TextureFormat
    {
        Alpha8 = 1,
        ARGB4444 = 2,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
        RGB565 = 7
    }

    public class Texture : Object
    {
        protected int mWidth;
        protected int mHeight;

        public virtual int width
        {
            get { return mWidth; }
            set { mWidth = value; }
        }

        public virtual int height
        {
            get { return mHeight; }
            set { mHeight = value; }
        }
    }

    public class Texture2D : Texture
    {
        // The bytes last given to LoadImage, if any; EncodeToPNG/JPG hand them back.
        internal byte[] mImageBytes;

        // A blank texture, as a scene without art holds.
        public Texture2D()
            : this(1, 1)
        {
        }

        public Texture2D(int width, int height)
            : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            mWidth = width;
            mHeight = height;
            format = textureFormat;
        }

        public TextureFormat format { get; private set; }

        // Nothing to upload: the stand-in holds no pixels.
        public void Apply()
        {
        }

        // Copies nothing: the stand-in renders nothing to read back.
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        internal void Resize(int width, int height)
        {
            mWidth = width;
            mHeight = height;
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;

        public RenderTexture(int width, int height, int depth)
        {
            mWidth = width;
            mHeight = height;
            this.depth = depth;
        }

        public int depth;

        public bool Create()
        {
            return true;
        }

        public void Release()
        {
        }
    }

    public class Sprite : Object
    {
        // A blank sprite, as a scene without art holds.
        public Sprite()
        {
        }

        public Texture2D texture { get; private set; }

        public Rect rect { get; private set; }

        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite sprite = new Sprite();
            sprite.texture = texture;
            sprite.rect = rect;
            // Unity gives the pivot in pixels from the rect's corner; it is passed normalised.
            sprite.pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
            return sprite;
        }
    }
}
