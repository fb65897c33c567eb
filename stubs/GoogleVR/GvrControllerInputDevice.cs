// Stand-in for GvrControllerInputDevice (Google VR SDK): one controller device, here only the type named by src/IGvrControllerInputDeviceReceiver.cs.
public class GvrControllerInputDevice
{
}
