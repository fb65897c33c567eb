// Stand-in for UnityEngine.Collider2D (Unity engine): the type only; there is no 2D physics, so no 2D trigger message is sent.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
    }
}
