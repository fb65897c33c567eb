/// Events reported by the keyboard.
public enum GvrKeyboardEvent {
  /// <summary>
  /// Values 0–3 match the GvrKeyboardError codes one for one; 4–7 report keyboard visibility and
  /// text changes.
  /// </summary>
  GVR_KEYBOARD_ERROR_UNKNOWN = 0,
  GVR_KEYBOARD_ERROR_SERVICE_NOT_CONNECTED = 1,
  GVR_KEYBOARD_ERROR_NO_LOCALES_FOUND = 2,
  GVR_KEYBOARD_ERROR_SDK_LOAD_FAILED = 3,
  GVR_KEYBOARD_SHOWN = 4,
  GVR_KEYBOARD_HIDDEN = 5,
  GVR_KEYBOARD_TEXT_UPDATED = 6,
  GVR_KEYBOARD_TEXT_COMMITTED = 7,
}
