/// Type of [safety region](/daydream/guides/best-practices/safety/) used to calibrate the
/// VR device.
public enum GvrSafetyRegionType
{
  /// Invalid safety type.
  None = 0,

  /// Cylinder safety region with a central axis, vertical to the ground. Its default size is 0.75m
  /// radius, 2m height.
  Cylinder,
}
