using UnityEngine.EventSystems;

/// Handler for an object that the pointer is hovering over.
public interface IGvrPointerHoverHandler : IEventSystemHandler {
  /// <summary>
  /// Extends IEventSystemHandler, so ExecuteEvents can target it.
  /// </summary>
  void OnGvrPointerHover(PointerEventData eventData);
}
