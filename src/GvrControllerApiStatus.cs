/// API connection error codes
public enum GvrControllerApiStatus {
  // Operation failed.
  Error = -1,

  // Operation succeeded.
  Ok,

  // Controller API is not supported on this device.
  Unsupported,

  // Controller API failed to connect with Daydream Service; the app may not
  // have the necessary permissions.
  NotAuthorized,

  // Controller API failed to connect with the Daydream service.
  Unavailable,

  // The Daydream Service is obsolete.
  ApiServiceObsolete,

  // Controller API on the client side is obsolete.
  ApiClientObsolete,

  // Controller API failed because of a malfunction on the Daydream Service.
  ApiMalfunction
}
