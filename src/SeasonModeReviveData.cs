/*
 * Serializable revive tally: a total count and two integer lists, one named for cricketer ids and
 * one for per-cricketer counts.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class SeasonModeReviveData
{
    public int _TotaoReviveCount;
    public List<int> _SingleCricketerId;
    public List<int> _SingleCricketerReviveCount;

    public void InitWithDefaultValue()
    {
        _TotaoReviveCount = 0;
        // Existing lists are cleared and reused, so other holders of the same list see it emptied.
        // New lists are made only when the field is null.
        if (_SingleCricketerId == null)
        {
            _SingleCricketerId = new List<int>();
        }
        else
        {
            _SingleCricketerId.Clear();
        }
        if (_SingleCricketerReviveCount == null)
        {
            _SingleCricketerReviveCount = new List<int>();
        }
        else
        {
            _SingleCricketerReviveCount.Clear();
        }
    }
}
