/// Implemented by components that use an arm model.
public interface IGvrArmModelReceiver {
  /// <summary>
  /// Implementers must expose both a getter and a setter.
  /// </summary>
  GvrBaseArmModel ArmModel { get; set; }
}
