/*
 * Turns gameplay broadcasts into spoken commentary. GameEventReciever receives every gameplay
 * event and drops some through IgnoreEventsForCommentry. For the rest it uses the grouped mappings
 * from CommentaryData: a single mapped line is spoken directly, while fours, sixes, dive catches,
 * misses, fielding returns and the run-up go to handlers that pick a line from the scorecard, the
 * shot and the fielders. Every path ends in Speak, which applies mute and overlap rules, stops
 * current commentary and plays a random clip. Init must run first, since it sets the engine
 * references the handlers read and builds the mappings.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Commentator : MonoBehaviour
{
    public CommentaryData _Data;

    /// <summary>
    /// Plain holder for striker, non-striker and partnership runs and the striker's batting hand.
    /// </summary>
    public class BattingInfo
    {
        public int _StrikerRuns;
        public int _NonStrikerRuns;
        public int _PartnerShipRuns;
        public Cricketer.HAND _StrikerHand;
    }

    /// <summary>
    /// Set by Init; OnFour and OnSix compare the number of over entries with mTotalOvers to detect
    /// the last over, and compare the score plus the boundary's runs with mTargetScore.
    /// </summary>
    int mTotalOvers;
    int mTargetScore;

    /// <summary>
    /// Written by Speak and reset to BATSMAN_PRAISE after the ready-to-bowl line in
    /// OnBowlerReadyToBowl.
    /// </summary>
    CommentaryData.COMMENTARY_EVENT mLastEvent = CommentaryData.COMMENTARY_EVENT.BATSMAN_PRAISE;//Last commentary event

    int mConsecutiveWkts;//Total Consecutive wkts
    int mConsecutiveFours;//Total Consecutive Fours
    int mConsecutiveSixes;//Total Consecutive Sixes    

    /// <summary>
    /// Scorecard and engine references filled by Init; the handlers read overs, balls, bowler type,
    /// shot names and player positions through them.
    /// </summary>
    ScoreCard  mScorecardRef;
    CoreBowlingScript mCoreBowling;
    CoreBattingScript mCoreBatting ;
    CoreFieldingScript mCoreFielding;
    CoreEngineInterfaceScript mCEI;
    BallData mBallData;
    /// <summary>
    /// Clip chosen by the latest Speak call that found a matching entry with clips.
    /// </summary>
    AudioClip mSelectedClip;

    /// <summary>
    /// StopAllCoroutine stops the routines here; it runs before the ready-to-bowl, start-of-over
    /// and fielding-return lines.
    /// </summary>
    List<IEnumerator> mCoroutines = new List<IEnumerator>();

    /// <summary>
    /// Previous gameplay event, recorded even when an event is skipped, so onRunOnTwo and
    /// IgnoreEventsForCommentry can judge the current event by the one just before it.
    /// </summary>
    private GamePlayEventBroadcasting.Event mLastRcvdEvent;

    /// <summary>
    /// Set in OnEnable: commentary stays silent until the profile reports the legendary first-time
    /// flow completed, and Speak returns at once while this is true.
    /// </summary>
    bool mMute = false;

    /// <summary>
    /// Running counts for the four and six achievements; online they start from the saved profile
    /// values, offline from 0.
    /// </summary>
    int mTotalFourHit;
    int mTotalSixHit;
    /// <summary>
    /// Set by the game manager state callback: true once the game reaches OVER, false again on
    /// RUNNING.
    /// </summary>
    bool mIsMatchOver;    
    /// <summary>
    /// Records whether the power play line was voiced, so POWER_PLAY_ON speaks only once until
    /// POWER_PLAY_OFF resets it.
    /// </summary>
    bool mIsPowerPlayOn;

    /// <summary>
    /// Static, so it is shared by every Commentator; when false, Speak drops RUN_SINGLE lines after
    /// the current commentary has already been stopped.
    /// </summary>
    public static bool mIsTakingRuns = true;

    private void OnEnable()
    {
        // Registration here is paired with removal in OnDisable, so a disabled commentator
        // receives no events.
        GamePlayEventBroadcasting.RegisterGamePlayEventCallback(GameEventReciever);
        GameManager.RegisterGameManagerStateChangeCallBack(GameStateChangeReceiver);
        mMute = !ProfileManager.Instance.IsLegendaryFtueCompleted();
        
        // Online games start both counters from the saved achievement counters, so the counts go on
        // from session to session.
        if (!ProfileManager.Instance.IsGameOffline)
        {
            mTotalFourHit = ProfileManager.Instance.pUserData.pAchievementFour;
            mTotalSixHit = ProfileManager.Instance.pUserData.pAchievementSix;
        }
    }

    /// <summary>
    /// Maps cutscene starts to commentary: team and batsman entries and win or loss exits get their
    /// lines, the bowler entry defers to OnGettingReadyToStartOver, and celebration and win scenes
    /// add a fading-in crowd cheer through the sound manager.
    /// </summary>
    private void CutSceneManager_OnSingleCutSceneStartedEvent(CutSceneType aType)
    {
        Debug.Log("<color=red><b> Game event Cutscene started" + aType + "</b></color>");

        if (aType == CutSceneType.Stadium_Intro)
        {
            // The stadium intro is voiced only when the current match's stadium scene name lacks
            // "_Night".
            if (!ProfileManager.Instance.GetCurrPlayingMatchData()._StadiumSceneName.Contains("_Night"))
                Speak(CommentaryData.COMMENTARY_EVENT.INTRO);
        }
        else if (aType == CutSceneType.BowlerEntry)
        {
            OnGettingReadyToStartOver();
        }
        else if (aType == CutSceneType.Striker_Entry_To_Ground)
        {
            Speak(CommentaryData.COMMENTARY_EVENT.ENTRY_NEW_BATSMAN);
        }
        else if (aType == CutSceneType.Nonstriker_Entry_Into_Ground)
        {
            Speak(CommentaryData.COMMENTARY_EVENT.ENTRY_NEW_BATSMAN);
        }
        else if (aType == CutSceneType.Two_Batsman_Entry)
        {
            Speak(CommentaryData.COMMENTARY_EVENT.ENTRY_TEAM);
        }
        else if (aType == CutSceneType.Fielder_Lose_Exit)
        {
            Speak(CommentaryData.COMMENTARY_EVENT.MATCH_WIN_EXIT);
        }
        else if (aType == CutSceneType.Batsman_Lose_Exit)
        {
            Speak(CommentaryData.COMMENTARY_EVENT.MATCH_LOST_EXIT);
        }
        else if (aType == CutSceneType.Batsman_50_100_Celebration)
        {
            Speak(CommentaryData.COMMENTARY_EVENT.COMMON_BATSMAN_CELEBRATION);
            SoundManager.Instance.PlaySFXSound(SoundManager.SFX.CROWD_CHEER_FOUR, 2.0f, 1.0f, SoundManager.AUDIOFADETYPE.FADE_IN);
        }
        else if (aType == CutSceneType.Telrelia_Glove_Kiss)
        {
            SoundManager.Instance.PlaySFXSound(SoundManager.SFX.CROWD_CHEER_FOUR, 2.0f, 1.0f, SoundManager.AUDIOFADETYPE.FADE_IN);
        }
        else if (aType == CutSceneType.Batsman_Win_Reaction)
        {
            SoundManager.Instance.PlaySFXSound(SoundManager.SFX.CROWD_CHEER_FOUR, 2.0f, 1.0f, SoundManager.AUDIOFADETYPE.FADE_IN);
        }
    }

    /// <summary>
    /// The match-over flag is read by IgnoreEventsForCommentry to skip replayed events after the
    /// game ends; states other than RUNNING and OVER leave it unchanged.
    /// </summary>
    private void GameStateChangeReceiver(GameManagerStates aGameState)
    {
        switch (aGameState)
        {
            case GameManagerStates.RUNNING:
                mIsMatchOver = false;
                break;

            case GameManagerStates.OVER:
                mIsMatchOver = true;
                break;
        }
    }

    private void OnDisable()
    {
        GamePlayEventBroadcasting.UnRegisterGamePlayEventCallback(GameEventReciever);
        GameManager.UnRegisterGameManagerStateChangeCallBack(GameStateChangeReceiver);
    }

   
    /// <summary>
    /// Decides whether a run line may play, and returns false during replays.
    /// </summary>
    public bool onRunOnTwo(GamePlayEventBroadcasting.Event eve)
    {
        if (mCEI.CEI_IsReplayOn())
        {
            return false;
        }

        if(eve == GamePlayEventBroadcasting.Event.RUN_SINGLE)
        {
            // The integer Range excludes its top, so random is 0 to 99; a single passes on 0
            // through 30, which is 31 times in 100.
            int random = Random.Range(0, 100);
            if (random > 30)
                return false;
        }

        // Any event is blocked while commentary is still playing. Singles and twos are also
        // blocked right after an out, a catch, a six, a replay, or a boundary event as
        // EventIsBoundary defines it.
        if ((mAudioSource != null && mAudioSource.isPlaying) ||
           ((eve == GamePlayEventBroadcasting.Event.RUN_SINGLE || eve == GamePlayEventBroadcasting.Event.RUN_TWO) && 
           (mLastRcvdEvent == GamePlayEventBroadcasting.Event.BOWLED_OUT ||
           mLastRcvdEvent == GamePlayEventBroadcasting.Event.CATCH_OUT ||
           mLastRcvdEvent == GamePlayEventBroadcasting.Event.CATCH_TRIGGERED ||
           mLastRcvdEvent == GamePlayEventBroadcasting.Event.RUN_SIX ||
           mLastRcvdEvent == GamePlayEventBroadcasting.Event.REPLAY_OUT ||
            mLastRcvdEvent == GamePlayEventBroadcasting.Event.REPLAY_SIX ||
            EventIsBoundary(mLastRcvdEvent))))
        {
            return false;
        }

        // This last gate applies to every event. For example, RUN_TWO right after RUN_FOUR returns
        // false here even when no audio is playing.
        if (mLastRcvdEvent == GamePlayEventBroadcasting.Event.CATCH_OUT ||
           mLastRcvdEvent == GamePlayEventBroadcasting.Event.CATCH_TRIGGERED ||
           mLastRcvdEvent == GamePlayEventBroadcasting.Event.RUN_SIX ||
           mLastRcvdEvent == GamePlayEventBroadcasting.Event.RUN_FOUR ||
           mLastRcvdEvent == GamePlayEventBroadcasting.Event.REPLAY_BOUNDARY ||
           mLastRcvdEvent == GamePlayEventBroadcasting.Event.REPLAY_SIX  )
        {
            return false;
        }

        return true;        
    }

    /// <summary>
    /// Returns true when the event should go on to commentary and false to skip it;
    /// GameEventReciever only records a skipped event.
    /// </summary>
    private bool IgnoreEventsForCommentry(GamePlayEventBroadcasting.Event aGameEv)
    {
        // During a replay, catch events are skipped, and once the match is over every replayed
        // event is skipped.
        if (mCEI.CEI_IsReplayOn())
        {
            if(aGameEv == GamePlayEventBroadcasting.Event.CATCH_OUT || 
                aGameEv == GamePlayEventBroadcasting.Event.CATCH_TRIGGERED || mIsMatchOver)
            {
                return false;
            }
        }
       
        if (aGameEv == GamePlayEventBroadcasting.Event.POST_DOT_BALL)
            return false;

        if (aGameEv == GamePlayEventBroadcasting.Event.RUN_CANCEL)
            return false;

        // A single that follows a triggered catch is not voiced.
        if (aGameEv == GamePlayEventBroadcasting.Event.RUN_SINGLE && mLastRcvdEvent == GamePlayEventBroadcasting.Event.CATCH_TRIGGERED)
            return false;


        // Power play events are skipped here, before GameEventReciever's mapping loop sees them.
        if (aGameEv == GamePlayEventBroadcasting.Event.POWER_PLAY_ON ||
            aGameEv == GamePlayEventBroadcasting.Event.POWER_PLAY_OFF)
        {
            return false;
        }

        

        return true;
    }

    /// <summary>
    /// Entry point for every broadcast gameplay event.
    /// </summary>
    public void GameEventReciever(GamePlayEventBroadcasting.Event aGameEvent)
    {
        Debug.Log("<color=red><b> Game event = " + aGameEvent + "</b></color>");

        if (!IgnoreEventsForCommentry(aGameEvent))
        {
            mLastRcvdEvent = aGameEvent;
            return;      
        }


        // Filter leaves one mapping per gameplay event, so at most one iteration matches.
        for (int i = 0; i < _Data.mMappings.Count; ++i)
        {
            if (aGameEvent == _Data.mMappings[i]._GameEvent)
            {
                // A mapping with exactly one commentary event is spoken directly, with extra rules
                // for outs, runs and the power play.
                if (_Data.mMappings[i]._CommentaryEvents.Count == 1)
                {
                    // Bowled and LBW outs go through OnOut, so a hat-trick line can replace the
                    // usual one.
                    if (_Data.mMappings[i]._GameEvent == GamePlayEventBroadcasting.Event.BOWLED_OUT || _Data.mMappings[i]._GameEvent == GamePlayEventBroadcasting.Event.UMPIRE_LBW_OUT)
                    {
                        OnOut(_Data.mMappings[i]._CommentaryEvents[0]);
                    }
                    else if (_Data.mMappings[i]._GameEvent == GamePlayEventBroadcasting.Event.RUN_SINGLE)
                    {
                        // onRunOnTwo applies the random chance for singles and the overlap and
                        // previous-event rules.
                        if (onRunOnTwo(_Data.mMappings[i]._GameEvent))
                            Speak(_Data.mMappings[i]._CommentaryEvents[0]);
                    }
                    else if (_Data.mMappings[i]._GameEvent == GamePlayEventBroadcasting.Event.RUN_TWO)
                    {
                        if (onRunOnTwo(_Data.mMappings[i]._GameEvent))
                            Speak(_Data.mMappings[i]._CommentaryEvents[0]);

                    }
                    else if(!mIsPowerPlayOn && _Data.mMappings[i]._GameEvent == GamePlayEventBroadcasting.Event.POWER_PLAY_ON)
                    {
                        // Set before speaking, so a repeated POWER_PLAY_ON is not voiced until
                        // POWER_PLAY_OFF clears the flag.
                        mIsPowerPlayOn = true;
                        Speak(_Data.mMappings[i]._CommentaryEvents[0]);
                    }
                    else if(_Data.mMappings[i]._GameEvent == GamePlayEventBroadcasting.Event.POWER_PLAY_OFF)
                    {
                        mIsPowerPlayOn = false;
                        Speak(_Data.mMappings[i]._CommentaryEvents[0]);
                    }
                    else
                    {
                        Speak(_Data.mMappings[i]._CommentaryEvents[0]);
                    }
                }
                else if (aGameEvent == GamePlayEventBroadcasting.Event.RUN_FOUR|| aGameEvent == GamePlayEventBroadcasting.Event.RUN_FOUR_OVERINFIELD)
                {
                    OnFour(aGameEvent);
                }
                else if (aGameEvent == GamePlayEventBroadcasting.Event.RUN_SIX)
                {
                    OnSix(aGameEvent);
                }
                else if (aGameEvent == GamePlayEventBroadcasting.Event.FIELDING_DIVE_CATCH)
                {
                    OnDiveCatch();
                }
                else if (aGameEvent == GamePlayEventBroadcasting.Event.BATSMAN_MISS)
                {
                    OnMiss();
                }
                else if (aGameEvent == GamePlayEventBroadcasting.Event.BALL_BACK_FROM_FIELDING)
                {
                    BallBackFromFielding();
                }
                else if (aGameEvent == GamePlayEventBroadcasting.Event.BOWLER_READYTO_BOWL)
                {
                    OnBowlerReadyToBowl();
                }
            }
        }

        // Recorded last, so every check above still saw the previous event.
        mLastRcvdEvent = aGameEvent;
    }

    /// <summary>
    /// Chooses the line for a four. Outside replays it also counts the achievement and checks the
    /// last over and charge shots.
    /// </summary>
    private void OnFour(GamePlayEventBroadcasting.Event  gameEvent)
    {

        if (gameEvent == GamePlayEventBroadcasting.Event.RUN_FOUR|| gameEvent == GamePlayEventBroadcasting.Event.RUN_FOUR_OVERINFIELD)
        {

            CommentaryData.COMMENTARY_EVENT evnt = CommentaryData.COMMENTARY_EVENT.BOUNDARY_FOUR;
            //Check if its in overinfield
            if (gameEvent == GamePlayEventBroadcasting.Event.RUN_FOUR_OVERINFIELD)
            {
                evnt = CommentaryData.COMMENTARY_EVENT.BOUNDARY_FOUR_OVERINFIELD;
            }
            else//Check if its cheeky shot  
            {
                evnt = CommentaryData.COMMENTARY_EVENT.BOUNDARY_FOUR;

                if (mCoreFielding.SwipeAngle > 150 && mCoreFielding.SwipeAngle < -150)
                {
                    evnt = CommentaryData.COMMENTARY_EVENT.CHEEKY_SHOT;
                }
            }


            // Outside a replay, Speak is called here with the refined event and again below. In a
            // replay only the call below runs, voicing the plain or over-infield four.
            if (!mCEI.CEI_IsReplayOn())
            {
                CheckForFourAchievement();


                if (mScorecardRef.pScore.OverDataList.Count > 0)
                {
                    CurrentOver overData = mScorecardRef.pScore.OverDataList[mScorecardRef.pScore.OverDataList.Count - 1];
                    int Overs = mScorecardRef.pScore.OverDataList.Count;

                    // The current over is the last one when the number of over entries equals
                    // mTotalOvers, e.g. 5 entries in a 5-over match.
                    if (mTotalOvers - Overs == 0)//Last Over
                    {
                        // More than five recorded balls in the last over counts as the last ball.
                        // With Run 96 and target 100, 96 + 4 = 100 reaches the target and gives
                        // LAST_BALL_BOUNDARY_WIN; with Run 95, 99 falls short and gives LOSS.
                        if (overData._ListBallRun.Count > 5)//Check for last ball
                        {
                            if((int)mScorecardRef.pScore.Run+4>=mTargetScore)
                            evnt = CommentaryData.COMMENTARY_EVENT.LAST_BALL_BOUNDARY_WIN;
                            else if((int)mScorecardRef.pScore.Run+4<mTargetScore)
                            evnt = CommentaryData.COMMENTARY_EVENT.LAST_BALL_BOUNDARY_LOSS;
                        }
                        else//Death bowling
                        {
                            evnt = CommentaryData.COMMENTARY_EVENT.BOWLER_DEATH_BOWLING;
                        }
                    }
                    else
                    {
                        // Outside the last over, a four on the latest recorded ball sets
                        // BOUNDARY_FOUR, replacing the over-infield choice.
                        if (overData._ListBallRun.Count > 0)
                        {
                            int run = overData._ListBallRun[overData._ListBallRun.Count-1];
                            if (run == 4)//Boundary four
                            {
                                evnt = CommentaryData.COMMENTARY_EVENT.BOUNDARY_FOUR;
                            }
                        }
                    }
                }

                // A charge shot overrides every choice above, including the last-ball lines.
                if (mCoreBatting.currentShot.Contains("charge"))
                {
                    evnt = CommentaryData.COMMENTARY_EVENT.CHARGE_FOUR;
                }

                Speak(evnt);
            }

            Speak(evnt);
             
        }
        else
        {
            Debug.Log("<color=red> <b>Commentary:OnFour</b></color>");
        }        
    }

    /// <summary>
    /// Follows the same structure as OnFour, but its only Speak call sits inside the replay check,
    /// so replayed sixes are not voiced here.
    /// </summary>
    private void OnSix(GamePlayEventBroadcasting.Event agameEvent)
    {
        if (agameEvent == GamePlayEventBroadcasting.Event.RUN_SIX)
        {
            CommentaryData.COMMENTARY_EVENT evnt = CommentaryData.COMMENTARY_EVENT.BOUNDARY_SIX;
            if (!mCEI.CEI_IsReplayOn())
            {
                CheckForSixAchievement();


                if (mScorecardRef.pScore.OverDataList.Count > 0)
                {

                    CurrentOver overData = mScorecardRef.pScore.OverDataList[mScorecardRef.pScore.OverDataList.Count - 1];
                    int Overs = mScorecardRef.pScore.OverDataList.Count;

                    // Mirrors OnFour with six runs: Run 94 against target 100 gives 100 and the
                    // win line.
                    if (mTotalOvers - Overs == 0)//Last Over
                    {
                        if (overData._ListBallRun.Count > 5)//Check for last ball
                        {
                            if ((int)mScorecardRef.pScore.Run + 6 >= mTargetScore)
                                evnt = CommentaryData.COMMENTARY_EVENT.LAST_BALL_BOUNDARY_WIN;
                            else if((int)mScorecardRef.pScore.Run + 6 < mTargetScore)
                                evnt = CommentaryData.COMMENTARY_EVENT.LAST_BALL_BOUNDARY_LOSS;
                        }
                        else//Death bowling
                        {
                            evnt = CommentaryData.COMMENTARY_EVENT.BOWLER_DEATH_BOWLING;
                        }
                    }
                    else
                    {
                        if (overData._ListBallRun.Count > 0)
                        {
                            // len counts the sixes in a row that end at the last valid ball. Runs
                            // 6, 1, 6, 6 with four valid balls give len 2 and SIXES_TWO; a lone
                            // six keeps BOUNDARY_SIX.
                            int len = 0;
                            for (int i = 0; i < overData._ValidBallCount; ++i )
                            {
                                int run = overData._ListBallRun[i];
                                if (run == 6)//Successive six
                                {
                                    len++;
                                }
                                else
                                {
                                    len = 0;
                                }
                            }

                            if (len == 6)
                            {
                                evnt = CommentaryData.COMMENTARY_EVENT.SIXES_SIX;
                            }
                            else if (len == 5)
                            {
                                evnt = CommentaryData.COMMENTARY_EVENT.SIXES_FIVE;
                            }
                            else if (len == 4)
                            {
                                evnt = CommentaryData.COMMENTARY_EVENT.SIXES_FOUR;
                            }
                            else if (len == 3)
                            {
                                evnt = CommentaryData.COMMENTARY_EVENT.SIXES_THREE;
                            }
                            else if (len == 2)
                            {
                                evnt = CommentaryData.COMMENTARY_EVENT.SIXES_TWO;
                            }

                        }
                    }

                }

                // As with fours, a charge shot overrides the line chosen above.
                if (mCoreBatting.currentShot.Contains("charge"))
                {
                    evnt = CommentaryData.COMMENTARY_EVENT.CHARGE_SIX;
                }
                Speak(evnt);
            }
        }
        else
        {
            Debug.Log("<color=red> <b>Commentary:OnFour</b></color>");
        }
    }

    /// <summary>
    /// Measures the distance of the ball's pitch position from the world origin; beyond 30 gives
    /// the outer-circle catch line.
    /// </summary>
    private void OnDiveCatch()
    {
        float dist = Vector3.Distance(Vector3.zero, mCEI.getBallPitchPos());
        if (dist > 30)
        {
            Speak(CommentaryData.COMMENTARY_EVENT.FIELDING_DIVE_CATCH_OUTER_CIRCLE);
        }
        else
        {
            Speak(CommentaryData.COMMENTARY_EVENT.FIELDING_DIVE_CATCH_INNER_CIRCLE);
        }
    }

    /// <summary>
    /// Charge shots are checked in either capitalisation and take priority, and spinners get their
    /// own line; a miss against any other bowler says nothing.
    /// </summary>
    private void OnMiss()
    {
        if (mCEI._ShotSelectionData.pLastPlayedShotName.Contains("Charge") || mCEI._ShotSelectionData.pLastPlayedShotName.Contains("charge"))
        {
            Speak(CommentaryData.COMMENTARY_EVENT.CHARGE_MISS);
        }
        else if (mScorecardRef.pBowlingLineup.GetAssignedCricketerForCurrBowler()._BowlingType == Cricketer.BOWLING_TYPE.LEG_SPIN ||
            mScorecardRef.pBowlingLineup.GetAssignedCricketerForCurrBowler()._BowlingType == Cricketer.BOWLING_TYPE.OFF_SPIN)
        {
            Speak(CommentaryData.COMMENTARY_EVENT.BATSMAN_MISS_SPINNER);
        }
    }
    
    /// <summary>
    /// Stores the match length and target, takes the engine, batting and fielding references from
    /// the scorecard, and builds the event mappings with Filter; it must run before gameplay events
    /// arrive.
    /// </summary>
    public void Init(int aTotalOvers,int aTargetScore,ScoreCard aScorecard)
    {
        mTotalOvers = aTotalOvers;
        mTargetScore = aTargetScore;
        mScorecardRef = aScorecard;
        mCEI = mScorecardRef.pCoreEngineInterfaceRef;
        mCoreBatting = mCEI.CoreBattingObj.GetComponent<CoreBattingScript>();
        mCoreFielding = mCEI.coreFieldingScriptRef;

        _Data.Filter();        
    }

    /// <summary>
    /// Run-up line for the current bowler, spoken only now and then after pending routines are
    /// stopped.
    /// </summary>
    public void OnBowlerReadyToBowl()//Bowler readyto bowl
    {
        // Range(0, 10) gives 0 to 9, so the line plays only on 8 or 9, 2 times in 10. Any non-spin
        // type, medium pace included, gets the fast line.
        int rand = Random.Range(0, 10);
        if(rand<8)
        {
            return;
        }

        StopAllCoroutine();
        Cricketer.BOWLING_TYPE type = mScorecardRef.pBowlingLineup.GetAssignedCricketerForCurrBowler()._BowlingType;
        if (type == Cricketer.BOWLING_TYPE.LEG_SPIN || type == Cricketer.BOWLING_TYPE.OFF_SPIN)
        {
            Speak(CommentaryData.COMMENTARY_EVENT.BOWLER_READYTO_BOWL_SPINNER);
        }
        else
        { 
            Speak(CommentaryData.COMMENTARY_EVENT.BOWLER_READYTO_BOWL_FAST);
        }
        mLastEvent = CommentaryData.COMMENTARY_EVENT.BATSMAN_PRAISE; 
    }

    /// <summary>
    /// Speaks the bowler's over or round choice only once more than one over entry exists: a
    /// right-handed striker gets ROUND, any other hand OVER.
    /// </summary>
    public void OnGettingReadyToStartOver()//Bowler is Getting ready to start a Over
    {
        StopAllCoroutine();   
        if(mScorecardRef.pScore.OverDataList.Count > 1)
        {
            if (mScorecardRef.pBattingLineup._BatsManOnStrike.AssignedCricketer._BattingHand == Cricketer.HAND.RIGHT)
            {
                Speak(CommentaryData.COMMENTARY_EVENT.BOWLER_CHOOSING_ROUND);
            }
            else
            {
                Speak(CommentaryData.COMMENTARY_EVENT.BOWLER_CHOOSING_OVER);
            }
        }
    }

    //On Bowlers start of an Over (commentry by Bowler type)
    public void OnStartBowling(Cricketer.BOWLING_TYPE aBowlerType, int aBallCount)
    {
               
    }

    //Will be Called When every Ball is bowled
    public void OnBowl(BallData aThisBallData)
    {                
    }

    /// <summary>
    /// Empty; calling it produces no commentary.
    /// </summary>
    public void OnBatsmanMissBall()
    {

    }

    public void OnBatsmanHitBall()
    {

    }

    /// <summary>
    /// Always returns false.
    /// </summary>
    bool PoorDelivery(BallData aCurrent)
    {
        return false;
    }

    /// <summary>
    /// Runs when a fielder has the ball back. A dot on the last recorded ball comes first;
    /// otherwise a run-out chance is voiced when the non-striker's z is greater than -12 with the
    /// keeper fielding, or the striker's z is greater than 12 with the bowler fielding.
    /// </summary>
    void BallBackFromFielding()//When the ball is picked up by fielder
    {
        if (mScorecardRef.pScore.GetCurrentOver()._ListBallRun.Count >=1 && mScorecardRef.pScore.GetCurrentOver()._ListBallRun[mScorecardRef.pScore.GetCurrentOver()._ListBallRun.Count - 1] == 0)
        {
            Speak(CommentaryData.COMMENTARY_EVENT.DOT_BALL);
        }
        else if (mCoreBatting.battingTeam[mCoreBatting.nonStrikerId].transform.position.z > -12 && mCoreFielding.fielderIsWicketKeeper)
        {
            Speak(CommentaryData.COMMENTARY_EVENT.FIELDING_RUN_OUT_CHANCE);
        }

        else if (mCoreBatting.battingTeam[mCoreBatting.strikerId].transform.position.z > 12 && mCoreFielding.fielderIsBowler)
        {
            Speak(CommentaryData.COMMENTARY_EVENT.FIELDING_RUN_OUT_CHANCE);
        }
        StopAllCoroutine();        
    }
    
    //Check if the event is a boundary event (Note:ignore specilized hit call)
    public bool EventIsBoundary(GamePlayEventBroadcasting.Event gameEvent)
    {
        // Only these four events count; RUN_SIX is not among them, which is why onRunOnTwo lists
        // it separately.
        if(gameEvent == GamePlayEventBroadcasting.Event.REPLAY_BOUNDARY || 
            gameEvent ==GamePlayEventBroadcasting.Event.RUN_FOUR ||
            gameEvent ==GamePlayEventBroadcasting.Event.RUN_FIRST_SIX||
            gameEvent == GamePlayEventBroadcasting.Event.FIELDING_DIVE_MISS)
        {
            return true;
        }
        return false;
    }

    //Play a Commentary
    public void Speak(CommentaryData.COMMENTARY_EVENT aCommentaryEvent)
    {
        // Muted commentary, and dive-miss lines during replays, are dropped before anything else.
        if ((aCommentaryEvent == CommentaryData.COMMENTARY_EVENT.FIELDING_DIVE_MISS && mCEI.CEI_IsReplayOn()) ||
            mMute)
        {
            return; 
        }

        // While a line is still playing, ready-to-bowl, dot-ball and miss lines are dropped
        // instead of cutting it off.
        if (null!=mAudioSource  && mAudioSource.isPlaying)
        {   //skip the ready to bowl commentary while another one is playing
            if (aCommentaryEvent == CommentaryData.COMMENTARY_EVENT.BOWLER_READYTO_BOWL_FAST ||
                aCommentaryEvent  ==CommentaryData.COMMENTARY_EVENT.BOWLER_READYTO_BOWL_MEDIUM||
                aCommentaryEvent == CommentaryData.COMMENTARY_EVENT.BOWLER_READYTO_BOWL_SPINNER)
            {
                return;
            }
            if(aCommentaryEvent ==CommentaryData.COMMENTARY_EVENT.DOT_BALL
                || aCommentaryEvent ==CommentaryData.COMMENTARY_EVENT.BATSMAN_MISS
                || aCommentaryEvent ==CommentaryData.COMMENTARY_EVENT.BATSMAN_MISS_SPINNER )
            {
                return;
            }
        }

        // Any other line stops the current commentary first, so a newer event replaces the one
        // still speaking, even when the new event has no table entry.
        SoundManager.Instance.StopCommentary();
        int index = _Data.Get(aCommentaryEvent);
        if (index >= 0)
        {
            // mLastEvent ends as the entry's commentary event, which Get guarantees equals the
            // requested one.
            mLastEvent = aCommentaryEvent;
            CommentaryData.Commentary commentary = _Data._CommentaryList[index];
            mLastEvent = commentary._Commentary;
            if (commentary._Clips.Length > 0)
            {
                // The integer Range excludes its top, so each clip index from 0 to Length - 1 is
                // equally likely.
                mSelectedClip = commentary._Clips[Random.Range(0, commentary._Clips.Length)];
            }
            float delay = 0f;

            if (aCommentaryEvent == CommentaryData.COMMENTARY_EVENT.FIELDING_GOOD ||
                aCommentaryEvent == CommentaryData.COMMENTARY_EVENT.REPLAY_BOUNDARY ||
                aCommentaryEvent == CommentaryData.COMMENTARY_EVENT.REPLAY_SIX ||
                aCommentaryEvent == CommentaryData.COMMENTARY_EVENT.BOUNDARY_FOUR ||
                aCommentaryEvent == CommentaryData.COMMENTARY_EVENT.BOUNDARY_SIX)
            {
                delay = 0.3f;
            }
            if (aCommentaryEvent == CommentaryData.COMMENTARY_EVENT.RUN_SINGLE)
            {
                if (mIsTakingRuns)
                {
                    delay = 0.6f;
                }
                else
                {
                    return;
                }
            }
            // The returned source is kept so later calls can tell whether this clip is still
            // playing.
            if (mSelectedClip != null)
                mAudioSource = SoundManager.Instance.PlayCommentary(mSelectedClip, commentary._Volume);
        }
    }

    /// <summary>
    /// Null until the first clip plays; the null checks in Speak and onRunOnTwo treat that as
    /// silence.
    /// </summary>
    AudioSource mAudioSource;

    /// <summary>
    /// Waits each frame until the current source stops, then speaks the event; mAudioSource must
    /// exist when the routine starts.
    /// </summary>
    IEnumerator PlayAfterCurrent(CommentaryData.COMMENTARY_EVENT cEvent)
    {
        yield return new WaitUntil(()=>!mAudioSource.isPlaying);
        Speak(cEvent);
    }

    /// <summary>
    /// Stops each routine in mCoroutines and leaves the list itself as it is.
    /// </summary>
    private void StopAllCoroutine()
    {
        for (int i = 0; i < mCoroutines.Count; ++i)
        {
            StopCoroutine(mCoroutines[i]);
        }
    }

    //Set Commentary When a Batsman is out
    bool OnOut(CommentaryData.COMMENTARY_EVENT aEvent)
    {        
        
        // For any out except a run out, a hat-trick reported by the current over replaces the
        // usual line; returns true only when the hat-trick line was spoken.
        CurrentOver overData = mScorecardRef.pScore.GetCurrentOver();
        if(aEvent != CommentaryData.COMMENTARY_EVENT.OUT_RUN&&overData.OnHattrick())
        {
            Speak(CommentaryData.COMMENTARY_EVENT.BWOLER_HATTRICK);
            return true;
        }
        Speak(aEvent);
        return false;
        
    }

    //Could be called as a live game event
    //for now its only for Huddle
    private void OnThirdUmpireDecision(bool isOut)
    {
        // Picks the out or not-out third-umpire line.
        if (isOut)
        {
            Speak(CommentaryData.COMMENTARY_EVENT.THIRD_UMPIRE_OUT);
        }
        else
        {
            Speak(CommentaryData.COMMENTARY_EVENT.THIRD_UMPIRE_NOT_OUT);
        }
    }

    //Vibrate (only when vibration is enabled)
    private void Vibrate()
    {
        // Vibrates the handheld device only when the vibration setting is on.
        if (VibrationSetting.Instance.isVibrationOn)
        {
            Handheld.Vibrate();
        }
    }

    void CheckForFourAchievement()
    {
        // This counts every live four, and online saves the total (offline counts start at 0 and
        // are not saved), then passes it to the achievement check.
        mTotalFourHit ++;
        if (!ProfileManager.Instance.IsGameOffline)
        {
            UserProfileDataContainer userData = ProfileManager.Instance.pUserData;
            userData.pAchievementFour = mTotalFourHit;
        }
        ProfileManager.Instance.CheckForFourAchievement(mTotalFourHit);
    }

    /// <summary>
    /// Same as the four counter, but for sixes, and saved to pAchievementSix online.
    /// </summary>
    void CheckForSixAchievement()
    { 
        mTotalSixHit++;
        if (!ProfileManager.Instance.IsGameOffline)
        {
            UserProfileDataContainer userData = ProfileManager.Instance.pUserData;
            userData.pAchievementSix = mTotalSixHit;
        }
        ProfileManager.Instance.CheckForSixAchievement(mTotalSixHit);
    }
}
