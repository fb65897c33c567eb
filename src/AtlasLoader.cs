/*
 * Finds sprites by name across atlases loaded from Resources in _AtlasURL order, loading another
 * atlas only when the cached ones lack the name. Awake publishes the component through pInstance.
 * GetSprite drives NewAtlasLoad, which caches each atlas in mDictAtlas by its path and advances
 * mAtlasIndex.
 */
using UnityEngine;
using System.Collections.Generic;

public class AtlasLoader : MonoBehaviour
{
    public List<string> _AtlasURL;
    static AtlasLoader sInstance;
    int mAtlasIndex = 0;
    Dictionary<string, SpAtlas> mDictAtlas = new Dictionary<string, SpAtlas>();

    public static AtlasLoader pInstance
    {
        get { return sInstance; }
    }

    void Awake()
    {
        sInstance = this;
    }
    void NewAtlasLoad()
    {
        SpAtlas atlas;
        if (mDictAtlas.TryGetValue(_AtlasURL[mAtlasIndex], out atlas) != true)
        {
            atlas = Resources.Load<SpAtlas>(_AtlasURL[mAtlasIndex]);
            mDictAtlas.Add(_AtlasURL[mAtlasIndex], atlas);
            mAtlasIndex++;
        }

    }
    public Sprite GetSprite(string spriteName)
    {

        if (mDictAtlas.Count == 0)
        {
            NewAtlasLoad();
        }
        Sprite spt = null;
        {
            SpAtlas atlas;
            // Atlases are looked up by _AtlasURL[j], so the cached entries must be the first Count
            // paths of the list; a path whose load gave null is skipped.
            for (int j = 0; j < mDictAtlas.Count; j++)
            {
                mDictAtlas.TryGetValue(_AtlasURL[j], out atlas);
                if (atlas != null)
                {
                    for (int i = 0; i < atlas.Sprites.Count; i++)
                    {
                        if (atlas.Sprites[i].name == spriteName)
                        {
                            spt = atlas.Sprites[i];
                            return spt;
                        }
                    }
                }
                // After the last cached atlas is searched, loading the next one raises Count, so
                // the loop goes on to search it: with three paths and the sprite in the third, j
                // runs 0, 1, 2 and an atlas is loaded at each step.
                if (j == mDictAtlas.Count - 1)
                {
                    if (spt == null && mAtlasIndex < _AtlasURL.Count)
                    {
                        NewAtlasLoad();
                        atlas = null;
                    }
                    else if (spt == null) Debug.LogError(spriteName + " Not Exist");

                }
            }
        }

        return spt;
    }
}
