// Stand-in for UnityEngine.Events.UnityAction delegates (Unity engine): the zero- and one-argument callbacks.
namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);
}
