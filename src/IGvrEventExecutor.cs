using UnityEngine;
using UnityEngine.EventSystems;

/// An interface which can be implemented to allow for custom logic when executing an event on a
/// target GameObject. Useful to selectively allow / disallow certain events from being propagated
/// to their target, for example to prevent scrolling on a ScrollRect.
public interface IGvrEventExecutor {
  /// Executes the specified callback/delegate on the target object, if it is a valid event handler.
  bool Execute<T>(GameObject target, BaseEventData eventData,
                  ExecuteEvents.EventFunction<T> functor) where T : IEventSystemHandler;

  /// Executes the specified callback/delegate on the target object, or its nearest ancestor
  /// which is a valid event handler. Returns the handling object on success, otherwise null.
  GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData,
                                 ExecuteEvents.EventFunction<T> callbackFunction)
      where T : IEventSystemHandler;

  /// Searches the specified GameObject and its ancestors to find and return the nearest
  /// valid handler. If no handler is found, returns null.
  GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler;
}
