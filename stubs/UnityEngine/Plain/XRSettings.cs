// Stand-in for UnityEngine.XR.XRSettings (Unity engine): the headset's settings as plain values; no device is driven.
namespace UnityEngine.XR
{
    public static class XRSettings
    {
        static XRSettings()
        {
            Engine.ResetHook += Clear;
        }

        public static bool enabled;

        public static string loadedDeviceName { get; private set; } = "";

        public static void LoadDeviceByName(string deviceName)
        {
            loadedDeviceName = deviceName ?? "";
        }

        public static void LoadDeviceByName(string[] prioritizedDeviceNameList)
        {
            // Only the first name is used; Unity tries each in turn.
            LoadDeviceByName(prioritizedDeviceNameList != null && prioritizedDeviceNameList.Length > 0 ? prioritizedDeviceNameList[0] : "");
        }

        private static void Clear()
        {
            enabled = false;
            loadedDeviceName = "";
        }
    }
}
