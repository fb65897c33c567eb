/// Input modes of the keyboard.
public enum GvrKeyboardInputMode {
  /// <summary>
  /// Values are explicit, so reordering the members leaves them unchanged.
  /// </summary>
  DEFAULT = 0,
  NUMERIC = 1
}
