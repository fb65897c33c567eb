namespace CMSUtility
{
    /// <summary>
    /// The groups of content files that are downloaded together. DownloadManager walks the values
    /// from 0 up with Enum.GetValues, so they stay consecutive from 0.
    /// </summary>
    public enum FileDownloadCheckPoint
    {
        eGameLaunchCheckPoint = 0,
        eEventModeCheckPoint,
        eLegendaryModeCheckPoint,
        eBallPhysicsCheckPoint
    }
}
