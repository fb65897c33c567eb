/*
 * Counts down to either the season end or the milestone-reward end, a choice fixed in the
 * constructor. StartTimer creates a TimedProperty, subscribes the handler for that kind, and
 * starts it with the seconds between two date-times. When the property reports a value of 1 or
 * more, the handler marks the timer finished, unsubscribes, has SeasonModeData refresh the
 * matching status and raises OnHandleTimerStatusUpdate for that kind. DestroyTimer removes the
 * handler and clears the property's timer ids.
 */
using System;
using TimeWork;

public class SeasonModeTimer
{
    public TimedProperty _Timer;
    public enum TimerStatus
    {
        eTIMER_INITIALIZING,
        eTIMER_ERROR,
        eTIMER_NOT_REGISTERED,
        eTIMER_RUNNING,
        eTIMER_FINISHED
    }
    TimerStatus mCurrTimerStatus;
    private TimeSpan mDefaultTimeSpan = new TimeSpan();

    private SeasonModeData.StatusFor mCurrentTimerFor;
    public SeasonModeTimer(SeasonModeData.StatusFor aTimerFor)
    {
        mCurrentTimerFor = aTimerFor;
    }

    public void StartTimer(string aUniqueId, DateTime aCurrDateTime, DateTime aEndDateTime)
    {
        // Each call replaces _Timer without unsubscribing the previous property; call DestroyTimer
        // first if a timer may already be running.
        _Timer = new TimedProperty();
        if (_Timer != null)
        {
            switch (mCurrentTimerFor)
            {
                case SeasonModeData.StatusFor.eSeasonRelated:
                    _Timer.ValueChanged += SeasonTimerChanged;
                    break;
                case SeasonModeData.StatusFor.eMileStoneRewardRelated:
                    _Timer.ValueChanged += RewardTimerChanged;
                    break;
            }
                // Casting to long truncates toward zero: an end 5.9 s ahead gives 5. An end
                // already in the past gives a negative count.
                TimeSpan diffSpan = aEndDateTime - aCurrDateTime;
            long dt = (long)diffSpan.TotalSeconds;
            _Timer.Init(aUniqueId, dt);
            mCurrTimerStatus = TimerStatus.eTIMER_RUNNING;
        }
    }

    private void SeasonTimerChanged(int aValue)
    {
        if (aValue >= 1)
        {
            mCurrTimerStatus = TimerStatus.eTIMER_FINISHED;
            _Timer.ValueChanged -= SeasonTimerChanged;
            SeasonModeData lSeasonModeData= StaticGameData.Instance.GetSeasonModeData();
            // The status is refreshed before the event is raised, so listeners read updated season
            // data.
            lSeasonModeData.UpdateUserSeasonStatus();
            if (lSeasonModeData.OnHandleTimerStatusUpdate != null)
            {
                lSeasonModeData.OnHandleTimerStatusUpdate(SeasonModeData.StatusFor.eSeasonRelated);
            }
        }
    }

    private void RewardTimerChanged(int aValue)
    {
        if (aValue >= 1)
        {
            mCurrTimerStatus = TimerStatus.eTIMER_FINISHED;
            _Timer.ValueChanged -= RewardTimerChanged;

            SeasonModeData lSeasonModeData = StaticGameData.Instance.GetSeasonModeData();
            lSeasonModeData.UpdateUserMileStoneRewardStatus();
            if (lSeasonModeData.OnHandleTimerStatusUpdate != null)
            {
                lSeasonModeData.OnHandleTimerStatusUpdate(SeasonModeData.StatusFor.eMileStoneRewardRelated);
            }
        }
    }

    /// <summary>
    /// The switch removes the handler that StartTimer added for this kind. Nothing happens when no
    /// timer exists.
    /// </summary>
    public void DestroyTimer()
    {
        if (_Timer != null)
        {
            switch (mCurrentTimerFor)
            {
                case SeasonModeData.StatusFor.eSeasonRelated:
                    _Timer.ValueChanged -= SeasonTimerChanged;
                    break;
                case SeasonModeData.StatusFor.eMileStoneRewardRelated:
                    _Timer.ValueChanged -= RewardTimerChanged;
                    break;
            }
            _Timer.ClearTimerIds();
            _Timer = null;
        }
    }
}
