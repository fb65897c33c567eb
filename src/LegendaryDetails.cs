/// <summary>
/// One tile of the legendary timeline: its kind ('M' match, 'E' event, 'R' set reward), the match or
/// event data it shows, and where it sits, item _SetItemIndex of _SetItemCount in set _SetIndex.
/// </summary>
public class LegendaryDetails
{
    public char type;
    public LegendaryModeMatchData _Data;
    public LegendaryModeEventData _EData;
    public int _SetIndex;
    public int _SetItemIndex;
    public int _SetItemCount;
}
