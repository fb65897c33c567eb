/*
 * Base tile for a season fixture list: the two ShowData overloads only record whether the tile is
 * a milestone or a fixture, plus its index. The state methods are empty hooks that subclasses can
 * override.
 */
using UnityEngine;
using UnityEngine.Events;

public class SeasonFixtureBaseTile : MonoBehaviour {

    public FixtureTileType _fixtureType;

    public virtual void ShowData(MilestoneDetail mDetails, int mIndex)
    {
        _fixtureType = FixtureTileType.MILESTONE;
        _fixtureIndex = mIndex;
    }

    public int _fixtureIndex;


    public virtual void ShowData(FixtureDetails fDetails, int mIndex, int oppID, UnityAction<int> callback = null)
    {
        _fixtureType = FixtureTileType.FIXTURE;
        _fixtureIndex = mIndex;
    }

    public virtual void ShowWon()
    {

    }

    public virtual void ShowUnlock(bool aIsAlreadyPlayed = false)
    {

    }

    public virtual void ShowLock()
    {

    }

    public virtual void ShowTimer(string timer)
    {

    }
}
