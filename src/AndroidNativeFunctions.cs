/// <summary>
/// Calls into the Android device. There is no device here: no other app is installed on it.
/// </summary>
public static class AndroidNativeFunctions
{
    /// <summary>Whether the app with this package name is installed: never, without a device.</summary>
    public static bool isInstalledApp(string aPackageName)
    {
        return false;
    }
}
