/*
 * Holds the authored commentary table as a Unity asset: each Commentary entry pairs a gameplay
 * event with a commentary event, a set of audio clips and a volume. Filter regroups that flat list
 * into mMappings, one Mapping per gameplay event, each listing the commentary events tied to it.
 * Get finds the table entry for a commentary event by linear search. Filter clears and rebuilds
 * mMappings, so it must run before that list is read at play time.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "CommentaryData", menuName = "Commentary Data")]
public class CommentaryData : ScriptableObject
{

    /// <summary>
    /// One row of the authored table: the gameplay event that can trigger it, the commentary event
    /// it voices, the candidate clips (one is picked at random each time it plays) and the volume
    /// passed to the sound manager.
    /// </summary>
    [System.Serializable]
    public class Commentary
    {
        public GamePlayEventBroadcasting.Event _Event;
        public COMMENTARY_EVENT _Commentary;
        public AudioClip[] _Clips;
        public float _Volume;
    }
    /// <summary>
    /// Grouped view built by Filter; _CommentaryEvents keeps table order and can hold the same
    /// commentary event more than once if the table repeats a pair.
    /// </summary>
    [System.Serializable]
    public class Mapping
    {
        public GamePlayEventBroadcasting.Event _GameEvent;
        public List<CommentaryData.COMMENTARY_EVENT> _CommentaryEvents = new List<COMMENTARY_EVENT>();
    }

    /// <summary>
    /// Serialized with the asset, but Filter clears it before rebuilding, so only the list built at
    /// run time matters.
    /// </summary>
    public List<CommentaryData.Mapping> mMappings = new List<CommentaryData.Mapping>();

    /// <summary>
    /// Unity stores enum fields by their integer value, so inserting or reordering members changes
    /// which commentary every saved entry refers to; new members belong at the end.
    /// </summary>
    public enum COMMENTARY_EVENT
    {        
        INTRO,
        PITCH_GREENTOP,
        ENTRY_TEAM,
        ENTRY_NEW_BATSMAN,
        BOUNDARY_FOUR,
        BOUNDARY_FOUR_OVERINFIELD,
        BOUNDARY_SIX,
        BOUNDARY_SUCCESSIVE,
        CHARGE_FOUR,
        CHARGE_SIX,
        CHARGE_MISS,
        SHOT_CHEEKY,
        SHOT_SIX_HUGE,
        WICKET_QUICK_FALL,
        PARTNERSHIP_FIFTY,
        PARTNERSHIP_CENTURY,
        TEAMSCORE_FIFTY,
        TEAMSCORE_CENTURY,
        TEAMSCORE_DOUBLECENTURY,
        BATSMAN_PRAISE,
        BATSMAN_CAREFUL,
        WICKETKEEPER_PRAISE,
        BOWLER_CHOOSING_OVER,
        BOWLER_CHOOSING_ROUND,
        BOWLER_READYTO_BOWL,
        BOWLER_BADBALL,
        BOWLER_DEATH_BOWLING,
        BOWLER_DOT_AFTER_BOUNDARY,
        BWOLER_HATTRICK ,//Hattrick
        FIELDING_DIVE_CATCH_INNER_CIRCLE,
        FIELDING_DIVE_CATCH_OUTER_CIRCLE,
        FIELDING_DIVE_MISS,
        FIELDING_CHANGE,
        FIELDING_DROP_CATCH,
        FIELDING_IN_COVER,
        FIELDING_IN_MIDWICKET,
        FIELDING_NO_RUN,
        FIELDING_RUN_OUT_CHANCE,
        BATSMAN_HIT,
        BATSMAN_MISS,
        BATSMAN_MISS_SPINNER,
        BATSMAN_MISS_FAST,
        BATSMAN_HUNDRED,
        BATSMAN_FIFTY,
        BATSMAN_LEFT_ALONE,
        BATSMAN_LEFT_ALONE_EARLY_INNING,
        BATSMAN_FIRST_BALL,        
        OUT_BOWLED ,
        OUT_EDGED,
        OUT_RUN,
        OUT_LBW,
        OUT_CATCH,
        POST_OUT,
        REPLAY_BOUNDARY,
        REPLAY_OUT,
        RUN_SINGLE,
        RUN_TWO,
        RUN_THREE,
        UMPIRE_LBW_OUT,
        UMPIRE_LBW_NOTOUT,
        THIRD_UMPIRE_CALL,
        FIRST_RUN_SINGLE,
        FIRST_RUN_FOUR,
        FIRST_RUN_SIX,
        LAST_BATSMAN_OUT,//last batsman
        LAST_BALL,//last ball
        LAST_BALL_BOUNDARY_WIN,//win
        LAST_BALL_BOUNDARY_LOSS,
        MATCH_CRUNCH_NEW_BATSMAN,
        MATCH_TIE,
        POWER_PLAY_ON,
        POWER_PLAY_OFF,
        OUT_LAST_BALL,
        MATCH_CRUNCH,
        RUN_TWO_OR_MORE,
        SIXES_THREE,
        SIXES_FOUR,
        SIXES_FIVE,
        SIXES_SIX,
        SIXES_TWO,
        CHEEKY_SHOT,
        DEFENSE_SHOT,
        DOT_BALL,
        REPLAY_SIX,
        FIELDING_FLICK,
        MATCH_WIN,
        MATCH_LOSE,
        MATCH_WIN_EXIT,
        MATCH_LOST_EXIT,
        BOWLER_READYTO_BOWL_SPINNER,
        BOWLER_READYTO_BOWL_FAST,
        BOWLER_READYTO_BOWL_MEDIUM,
        THIRD_UMPIRE_OUT,
        THIRD_UMPIRE_NOT_OUT,
        FIELDING_GOOD,
        OUT_CATCH_TRIGGERED,
        COMMON_BATSMAN_CELEBRATION,
    }   
    

    public CommentaryData.Commentary[] _CommentaryList;

    /// <summary>
    /// Returns the index of the first entry whose commentary event matches, or -1 when none does;
    /// if two entries share an event, the later one is never reached through this lookup.
    /// </summary>
    public int Get(COMMENTARY_EVENT aEvent)
    {
        for (int i = 0; i < _CommentaryList.Length; ++i)
        {
            if (_CommentaryList[i]._Commentary == aEvent)
                return i;
        }
        return -1;
    }

    //Filter the Current Commentary List into a better Structure
    public void Filter()
    {
        // Clearing first keeps repeated calls from appending the same events again.
        mMappings.Clear();
        for (int i = 0; i < _CommentaryList.Length; ++i)
        {
            // Entries are processed in table order, so each mapping lists its commentary events in
            // the order they appear in _CommentaryList.
            AddToList(_CommentaryList[i]._Event, _CommentaryList[i]._Commentary);
        }
    }

    //Add a mapping to a game event(create a new mapping,if mapping not already available)
    private void AddToList(GamePlayEventBroadcasting.Event gameevent, COMMENTARY_EVENT commentray)
    {
        bool found = false;
        // A new mapping is created only when no existing one matches, so each gameplay event ends
        // up with exactly one mapping.
        foreach (Mapping mappings in mMappings)
        {
            if (mappings._GameEvent == gameevent)
            {
                mappings._CommentaryEvents.Add(commentray);
                found = true;
            }
        }

        if (!found)
        {
            Mapping mapping = new Mapping();
            mapping._GameEvent = gameevent;
            if (!mapping._CommentaryEvents.Contains(commentray))
            {
                mapping._CommentaryEvents.Add(commentray);
            }
            mMappings.Add(mapping);
        }
    }

}
