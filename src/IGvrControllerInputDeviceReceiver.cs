/// Implemented by components that receive a controller input device.
public interface IGvrControllerInputDeviceReceiver {
  /// <summary>
  /// The member is set-only, so the device cannot be read back through this interface.
  /// </summary>
  GvrControllerInputDevice ControllerInputDevice { set; }
}
