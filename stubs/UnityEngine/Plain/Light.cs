// Stand-in for UnityEngine.Light and LightShadows (Unity engine): keeps intensity, colour and shadow type; lights nothing.
namespace UnityEngine
{
    public enum LightShadows
    {
        None = 0,
        Hard = 1,
        Soft = 2
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
        public Color color = new Color(1f, 1f, 1f, 1f);
        public LightShadows shadows = LightShadows.None;
    }
}
