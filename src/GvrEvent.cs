/// Contains information for the service event.
public struct GvrEvent {
  /// The event type.
  public GvrEventType type;

  /// Creates a new event instance with a specific event type.
  public GvrEvent(GvrEventType type) {
    // default(GvrEvent) has type 0, which no named GvrEventType member uses.
    this.type = type;
  }
}
