using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A sprite atlas asset loaded from Resources by AtlasLoader, which looks its sprites up by name.
/// </summary>
[CreateAssetMenu(fileName = "SpAtlas", menuName = "SpAtlas")]
public class SpAtlas : ScriptableObject
{
    public List<Sprite> Sprites = new List<Sprite>();
}
