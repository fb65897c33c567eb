// DATA STRUCTURE FOR MATCH FIXTURE IN OFFLINE MODE

[System.Serializable]
public struct OfflineModeFixtureData
{
  // for batting team ( minimum / maximum scored )
  public int _MinScore;
  /// <summary>
  /// Nothing here enforces _MinScore &lt;= _MaxScore. A default instance has all three fields set
  /// to 0, including zero overs.
  /// </summary>
  public int _MaxScore;

  // Number of overs per match in offline mode
  public int _Overs;
}
