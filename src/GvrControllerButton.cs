/// The set of buttons available on the GVR controller.
public enum GvrControllerButton {
  // The controller touchpad button.
  TouchPadButton = 1 << 1,

  // Whether the user is touching the touchpad.
  TouchPadTouch = 1 << 31,

  // The controller's app button.
  App = 1 << 3,

  // The controller's Daydream home button.
  System = 1 << 2,

  // The trigger button on the top of the controller.
  Trigger = 1 << 6,

  // Controller clutch. On some 3-DoF controllers, this button is emulated by
  // an intelligent gesture. On some 6-DoF controllers, it corresponds to a
  // hardware button. In either case, it's the user's responsibility to press
  // the grip button to place the controller into a draggable state suitable to
  // grab an object.
  Grip = 1 << 7,

  // Reserved.
  Reserved2 = 1 << 8,
}
