// Stand-in for UnityEngine.Renderer and its kinds (Mesh, SkinnedMesh, Sprite, Trail) (Unity engine): keep enabled, materials, sprite and colour; draw nothing.
namespace UnityEngine
{
    public class Renderer : Component
    {
        // The array is never changed in place (clones of this component may share it); it is replaced whole.
        private Material[] mMaterials;
        private bool mEnabled = true;

        public bool enabled
        {
            get { return mEnabled; }
            set { mEnabled = value; }
        }

        private Material[] Stored
        {
            get
            {
                if (mMaterials == null)
                {
                    // A renderer from a scene without art draws with one blank material.
                    mMaterials = new Material[] { new Material() };
                }
                return mMaterials;
            }
        }

        public Material sharedMaterial
        {
            get
            {
                Material[] stored = Stored;
                return stored.Length > 0 ? stored[0] : null;
            }
            set
            {
                Material[] stored = (Material[])Stored.Clone();
                if (stored.Length == 0)
                {
                    stored = new Material[1];
                }
                stored[0] = value;
                mMaterials = stored;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])Stored.Clone(); }
            set { mMaterials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        // As in Unity, reading material(s) first gives this renderer its own copies of the shared materials.
        public Material material
        {
            get
            {
                Material[] own = Instanced();
                return own.Length > 0 ? own[0] : null;
            }
            set { sharedMaterial = value; }
        }

        public Material[] materials
        {
            get { return (Material[])Instanced().Clone(); }
            set { sharedMaterials = value; }
        }

        private Material[] Instanced()
        {
            Material[] stored = Stored;
            Material[] own = null;
            for (int i = 0; i < stored.Length; i++)
            {
                if (stored[i] != null && stored[i].mOwner != this)
                {
                    if (own == null)
                    {
                        own = (Material[])stored.Clone();
                    }
                    Material copy = new Material(stored[i]);
                    copy.name = stored[i].name + " (Instance)";
                    copy.mOwner = this;
                    own[i] = copy;
                }
            }
            if (own != null)
            {
                mMaterials = own;
                return own;
            }
            return stored;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class TrailRenderer : Renderer
    {
        public float time = 5f;

        // Removes the trail's points; the stand-in draws no trail.
        public void Clear()
        {
        }
    }
}
