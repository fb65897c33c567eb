// Stand-in for UnityEngine.Material and UnityEngine.Shader (Unity engine): keep shader, colours, floats and textures by property name; render nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> sShaders = new Dictionary<string, Shader>();

        // A blank shader, as a scene without art holds.
        public Shader()
        {
        }

        // Every name is found: the stand-in has no shader files, so each name stands for itself.
        public static Shader Find(string name)
        {
            if (name == null)
            {
                return null;
            }
            Shader shader;
            if (!sShaders.TryGetValue(name, out shader) || shader == null)
            {
                shader = new Shader();
                shader.name = name;
                sShaders[name] = shader;
            }
            return shader;
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Color> mColors = new Dictionary<string, Color>();
        private readonly Dictionary<string, float> mFloats = new Dictionary<string, float>();
        private readonly Dictionary<string, Texture> mTextures = new Dictionary<string, Texture>();
        private readonly Dictionary<string, Vector2> mOffsets = new Dictionary<string, Vector2>();
        private readonly Dictionary<string, Vector2> mScales = new Dictionary<string, Vector2>();

        // The renderer this material was instantiated for by Renderer.material (null for a shared asset).
        internal Renderer mOwner;

        public Shader shader;

        // A blank material with the standard shader, as a scene without art holds.
        public Material()
        {
            name = "Default-Material";
            shader = Shader.Find("Standard");
        }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            foreach (KeyValuePair<string, Color> pair in source.mColors)
            {
                mColors[pair.Key] = pair.Value;
            }
            foreach (KeyValuePair<string, float> pair in source.mFloats)
            {
                mFloats[pair.Key] = pair.Value;
            }
            foreach (KeyValuePair<string, Texture> pair in source.mTextures)
            {
                mTextures[pair.Key] = pair.Value;
            }
            foreach (KeyValuePair<string, Vector2> pair in source.mOffsets)
            {
                mOffsets[pair.Key] = pair.Value;
            }
            foreach (KeyValuePair<string, Vector2> pair in source.mScales)
            {
                mScales[pair.Key] = pair.Value;
            }
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public Vector2 mainTextureOffset
        {
            get { return GetTextureOffset("_MainTex"); }
            set { SetTextureOffset("_MainTex", value); }
        }

        public Vector2 mainTextureScale
        {
            get { return GetTextureScale("_MainTex"); }
            set { mScales["_MainTex"] = value; }
        }

        public void SetColor(string name, Color value)
        {
            mColors[name] = value;
        }

        public Color GetColor(string name)
        {
            Color value;
            return mColors.TryGetValue(name, out value) ? value : new Color(1f, 1f, 1f, 1f);
        }

        public void SetFloat(string name, float value)
        {
            mFloats[name] = value;
        }

        public float GetFloat(string name)
        {
            float value;
            return mFloats.TryGetValue(name, out value) ? value : 0f;
        }

        public void SetTexture(string name, Texture value)
        {
            mTextures[name] = value;
        }

        public Texture GetTexture(string name)
        {
            Texture value;
            return mTextures.TryGetValue(name, out value) ? value : null;
        }

        public void SetTextureOffset(string name, Vector2 value)
        {
            mOffsets[name] = value;
        }

        public Vector2 GetTextureOffset(string name)
        {
            Vector2 value;
            return mOffsets.TryGetValue(name, out value) ? value : new Vector2(0f, 0f);
        }

        public Vector2 GetTextureScale(string name)
        {
            Vector2 value;
            return mScales.TryGetValue(name, out value) ? value : new Vector2(1f, 1f);
        }
    }
}
