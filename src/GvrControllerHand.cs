/// Handedness of the controller being used.
public enum GvrControllerHand {
  // Right-handed controller.
  Right,

  // Left-handed controller.
  Left,

  // The dominant hand.
  Dominant,

  // The hand that's not dominant.
  NonDominant
}
