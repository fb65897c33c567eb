// Stand-in for AndroidPermission (UniAndroidPermission plug-in): the Android permissions the game asks for.
public enum AndroidPermission
{
    WRITE_EXTERNAL_STORAGE,
    RECORD_AUDIO,
    ACCESS_FINE_LOCATION
}
