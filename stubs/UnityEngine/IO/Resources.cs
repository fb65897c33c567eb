// Stand-in for UnityEngine.Resources (Unity engine): loads assets registered by the player's scene file, then text files under Resources.Root.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly string[] sTextExtensions = { "", ".txt", ".json", ".csv", ".bytes", ".xml" };

        // The folder that stands for the game's Resources folders; the player sets it to src/Resources.
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance ?? typeof(Object);
            Object asset;
            if (AssetRegistry.TryGet(path, out asset))
            {
                if (type.IsInstanceOfType(asset))
                {
                    return asset;
                }
                // A component type asked of a prefab gives the component on its root.
                GameObject prefab = asset as GameObject;
                if (prefab != null && typeof(Component).IsAssignableFrom(type))
                {
                    Component component = prefab.GetComponent(type);
                    if (component != null)
                    {
                        return component;
                    }
                }
            }
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                string file = FindTextFile(path);
                if (file != null)
                {
                    return new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file));
                }
            }
            return null;
        }

        // Loads at once; the request is done when the coroutine looks at it.
        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            return new ResourceRequest(Load(path, typeof(T)));
        }

        // A path without extension matches a text file of that base name in that folder.
        private static string FindTextFile(string path)
        {
            if (string.IsNullOrEmpty(Root) || path == null)
            {
                return null;
            }
            string relative = AssetRegistry.Normalize(path);
            int slash = relative.LastIndexOf('/');
            string folder = slash < 0 ? Root : Path.Combine(Root, relative.Substring(0, slash));
            string baseName = relative.Substring(slash + 1);
            if (!Directory.Exists(folder))
            {
                return null;
            }
            return Directory.GetFiles(folder)
                .Where(f => string.Equals(Path.GetFileNameWithoutExtension(f), baseName, StringComparison.OrdinalIgnoreCase))
                .Where(f => sTextExtensions.Contains(Path.GetExtension(f).ToLowerInvariant()))
                .OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal)
                .FirstOrDefault();
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        private readonly Object mAsset;

        internal ResourceRequest(Object loaded)
        {
            mAsset = loaded;
        }

        public Object asset
        {
            get { return mAsset; }
        }
    }
}
