namespace CricketPhysics
{
    /// <summary>
    /// The hero shots that a shot cut scene can show.
    /// </summary>
    public enum ShotsCutSceneType
    {
        ChargeCoverDrive,
        ChargeSlogHook,
        Hook,
        Pull,
        UpperCut
    }
}
