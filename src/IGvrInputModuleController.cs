using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// Interface through which the input module reaches the event system it belongs to.
public interface IGvrInputModuleController {
  EventSystem eventSystem { get; }
  /// <summary>
  /// Typed as a List, so it can be passed straight to EventSystem.RaycastAll.
  /// </summary>
  List<RaycastResult> RaycastResultCache { get; }

  bool ShouldActivate();
  void Deactivate();
  GameObject FindCommonRoot(GameObject g1, GameObject g2);
  BaseEventData GetBaseEventData();
  RaycastResult FindFirstRaycast(List<RaycastResult> candidates);
}
