// Stand-in for UnityEngine.PhysicMaterial (Unity engine): keeps friction and bounce values; with no collision response they change nothing.
namespace UnityEngine
{
    public class PhysicMaterial : Object
    {
        public PhysicMaterial()
        {
        }

        public float bounciness { get; set; }

        public float dynamicFriction { get; set; } = 0.6f;

        public float staticFriction { get; set; } = 0.6f;

        public PhysicMaterialCombine frictionCombine { get; set; } = PhysicMaterialCombine.Average;

        public PhysicMaterialCombine bounceCombine { get; set; } = PhysicMaterialCombine.Average;
    }
}
