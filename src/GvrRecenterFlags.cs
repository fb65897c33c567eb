/// Defines the flags which may be passed to <c>GvrViewer.Recenter</c>. Multiple flags can be combined (for
/// example using a logical OR).
[System.Flags]
public enum GvrRecenterFlags {
  /// A recenter flag indicating that no flags should be set.
  None = 0,
};
