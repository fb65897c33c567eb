// Stand-in for UnityEngine.PhysicMaterialCombine (Unity engine): how two materials' friction or bounce combine (kept as a value).
namespace UnityEngine
{
    public enum PhysicMaterialCombine
    {
        Average = 0,
        Minimum = 2,
        Multiply = 1,
        Maximum = 3
    }
}
