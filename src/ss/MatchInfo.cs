namespace ss
{
    /// <summary>
    /// Information about the match a level scene belongs to. CommonLevel keeps it in the scene and
    /// hands it on to the next instance of the level; nothing reads its content yet.
    /// </summary>
    [System.Serializable]
    public class MatchInfo
    {
    }
}
