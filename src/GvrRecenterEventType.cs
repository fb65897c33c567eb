/// Defines the types available for a <c>GvrRecenterEvent</c>.
public enum GvrRecenterEventType  {
  /// Indicates that there was an error processing the event.
  Invalid = -1,

  /// Indicates the start of a recenter event. For external applications, this is
  /// the recommended time to call <c>GvrViewer.Recenter()</c>. At that time and on subsequent frames, the
  /// application will receive a <c>GvrRecenterEventAligned</c> event.
  RecenterEventRestart = 1,

  /// Indicates that the recenter is in progress. The value of the recenter as reported
  /// by the fields <c>GvrViewer.EventState.recenterYaw</c> and <c>GvrViewer.EventState.recenterPitch</c> can be used to
  /// determine the progress of the recenter. At the end of the recenter, these values
  /// will be zero.  They will be non-zero during the recenter. The time the
  /// recenter will take to complete is indicated by <c>GvrViewer.EventState.recenterTransitionMs</c>
  RecenterEventAligned = 2,

  // Intentionally omitted RecenterEventRestOrient which is for internal use only.
};
