/*
 * Turns gameplay events into sounds. While the component is enabled it is subscribed to
 * GamePlayEventBroadcasting, and one switch maps each broadcast event to one or more SoundManager
 * calls. Wickets, boundaries, centuries, partnerships and a ball in the air start a crowd clip
 * through the fading overload with FADE_IN, and its AudioSource is kept in mCrowdCheerAudioSrc.
 * Shorter reactions use the plain PlaySFXSound overload or a voice-over, and their sources are not
 * stored. Events with no case make no sound.
 */
using UnityEngine;

public class AudioEventsReceiver : MonoBehaviour {

    /// <summary>
    /// Holds the source returned by the most recent fading crowd clip; each fading case overwrites
    /// it, and the plain-overload cases leave it as it was.
    /// </summary>
    AudioSource mCrowdCheerAudioSrc;

    /// <summary>
    /// Registration here and removal in OnDisable both use the same method group, and C# treats
    /// such delegates as equal, which the removal needs in order to match.
    /// </summary>
    void OnEnable()
    {
        GamePlayEventBroadcasting.RegisterGamePlayEventCallback(cbGameplayEventsReceiver);
    }

    void OnDisable()
    {
        GamePlayEventBroadcasting.UnRegisterGamePlayEventCallback(cbGameplayEventsReceiver);
    }

    /// <summary>
    /// Called by the broadcaster with one event at a time; the sound choice depends only on the
    /// event value, plus one random roll for a miss.
    /// </summary>
    void cbGameplayEventsReceiver(GamePlayEventBroadcasting.Event aEvent)
    {
        switch (aEvent)
        {
            case GamePlayEventBroadcasting.Event.RUN_SIX:
                mCrowdCheerAudioSrc = SoundManager.Instance.PlaySFXSound(SoundManager.SFX.CROWD_CHEER_SIX, 2.0f,
                                                                         1, SoundManager.AUDIOFADETYPE.FADE_IN, false);
                break;
            case GamePlayEventBroadcasting.Event.RUN_FOUR:
                mCrowdCheerAudioSrc = SoundManager.Instance.PlaySFXSound(SoundManager.SFX.CROWD_CHEER_FOUR, 2.0f,
                                                                               1, SoundManager.AUDIOFADETYPE.FADE_IN, false);
                break;
            // A four over the infield plays the same fading cheer as an ordinary four.
            case GamePlayEventBroadcasting.Event.RUN_FOUR_OVERINFIELD:
                mCrowdCheerAudioSrc = SoundManager.Instance.PlaySFXSound(SoundManager.SFX.CROWD_CHEER_FOUR, 2.0f,
                                                                              1, SoundManager.AUDIOFADETYPE.FADE_IN, false);
                break;
            case GamePlayEventBroadcasting.Event.CATCH_OUT:
                mCrowdCheerAudioSrc = SoundManager.Instance.PlaySFXSound(SoundManager.SFX.CROWD_OUT, 2.0f,
                                                                                1, SoundManager.AUDIOFADETYPE.FADE_IN, false);
                break;
            // Hitting the stumps fires two one-shot effects in the same call, BOWLED_FAST and
            // LBW_APPEAL, and neither source is kept.
            case GamePlayEventBroadcasting.Event.BALL_HIT_STUMPS:
                SoundManager.Instance.PlaySFXSound(SoundManager.SFX.BOWLED_FAST, false, 1);
                SoundManager.Instance.PlaySFXSound(SoundManager.SFX.LBW_APPEAL, false, 1);
                break;
            case GamePlayEventBroadcasting.Event.BOWLED_OUT:
                mCrowdCheerAudioSrc = SoundManager.Instance.PlaySFXSound(SoundManager.SFX.CROWD_OUT, 2.0f,
                                                                                1, SoundManager.AUDIOFADETYPE.FADE_IN, false);
                break;
            // A run out layers the fading CROWD_OUT clip with a one-shot LBW_APPEAL effect.
            case GamePlayEventBroadcasting.Event.RUN_OUT:
                mCrowdCheerAudioSrc = SoundManager.Instance.PlaySFXSound(SoundManager.SFX.CROWD_OUT, 2.0f,
                                                                                1, SoundManager.AUDIOFADETYPE.FADE_IN, false);
                SoundManager.Instance.PlaySFXSound(SoundManager.SFX.LBW_APPEAL, false, 1);
                break;
            case GamePlayEventBroadcasting.Event.UMPIRE_LBW_OUT:
                mCrowdCheerAudioSrc = SoundManager.Instance.PlaySFXSound(SoundManager.SFX.CROWD_OUT, 2.0f,
                                                                                1, SoundManager.AUDIOFADETYPE.FADE_IN, false);
                break;
            case GamePlayEventBroadcasting.Event.EDGED_OUT:
                mCrowdCheerAudioSrc = SoundManager.Instance.PlaySFXSound(SoundManager.SFX.CROWD_OUT, 2.0f,
                                                                                1, SoundManager.AUDIOFADETYPE.FADE_IN, false);
                break;
            // Fifty and century partnerships share one case through stacked case labels.
            case GamePlayEventBroadcasting.Event.RUN_FIFTY_PARTNER:
            case GamePlayEventBroadcasting.Event.RUN_CENTURY_PARTNER:
                mCrowdCheerAudioSrc = SoundManager.Instance.PlaySFXSound(SoundManager.SFX.CROWD_CHEER, 2.0f,
                                                                              1, SoundManager.AUDIOFADETYPE.FADE_IN, false);
                break;

            // An individual fifty gets a one-shot cheer while a century gets the fading clip, and
            // RUN_CENTURYPLUS goes back to the one-shot form.
            case GamePlayEventBroadcasting.Event.RUN_FIFTY:
                SoundManager.Instance.PlaySFXSound(SoundManager.SFX.CROWD_CHEER, false, 1);
                break;
            case GamePlayEventBroadcasting.Event.RUN_CENTURY:
                mCrowdCheerAudioSrc = SoundManager.Instance.PlaySFXSound(SoundManager.SFX.CROWD_CHEER, 2.0f,
                                                                                1, SoundManager.AUDIOFADETYPE.FADE_IN, false);
                break;
            case GamePlayEventBroadcasting.Event.RUN_CENTURYPLUS:
                SoundManager.Instance.PlaySFXSound(SoundManager.SFX.CROWD_CHEER, false, 1);
                break;

            case GamePlayEventBroadcasting.Event.BATSMAN_PRAISE:
                SoundManager.Instance.PlaySFXSound(SoundManager.SFX.CROWD_CHEER, false, 1);
                break;
            case GamePlayEventBroadcasting.Event.WICKETKEEPER_PRAISE:
                SoundManager.Instance.PlaySFXSound(SoundManager.SFX.CROWD_CHEER, false, 1);
                break;
            case GamePlayEventBroadcasting.Event.FIELDING_DIVE_CATCH:
                SoundManager.Instance.PlaySFXSound(SoundManager.SFX.CROWD_DISSAPOINT, false, 1);
                break;
            // A ball in the air starts the fading cheer and also the WK_CATCH voice-over.
            case GamePlayEventBroadcasting.Event.BALL_HIGH_IN_AIR:
                mCrowdCheerAudioSrc = SoundManager.Instance.PlaySFXSound(SoundManager.SFX.CROWD_CHEER, 2.0f, 1,
                                                                            SoundManager.AUDIOFADETYPE.FADE_IN, false);
                SoundManager.Instance.PlayVoiceOver(SoundManager.VOICE_OVER.WK_CATCH, 1);
                break;
            // An LBW appeal plays the disappointed crowd rather than a cheer, plus the appeal
            // effect.
            case GamePlayEventBroadcasting.Event.APPEAL_LBW_OUT:
                mCrowdCheerAudioSrc = SoundManager.Instance.PlaySFXSound(SoundManager.SFX.CROWD_DISSAPOINT, 2.0f,
                                                                                1, SoundManager.AUDIOFADETYPE.FADE_IN, false);
                SoundManager.Instance.PlaySFXSound(SoundManager.SFX.LBW_APPEAL, false, 1);
                break;
            case GamePlayEventBroadcasting.Event.BATSMAN_MISS:
                // Random.Range with int arguments excludes the upper bound, so miss is 0 to 7. The
                // voice-over plays only for 6 or 7, about one miss in four.
                int miss = UnityEngine.Random.Range(0, 8);
                if (miss > 5)
                    SoundManager.Instance.PlayVoiceOver(SoundManager.VOICE_OVER.WK_RANDOM, 1);
                break;
            case GamePlayEventBroadcasting.Event.HITBYTHE_BALL:
                SoundManager.Instance.PlaySFXSound(SoundManager.SFX.BODY_HIT, false, 1);
                break;
            case GamePlayEventBroadcasting.Event.UMPIRE_SIGNAL_WIDE:
                SoundManager.Instance.PlayVoiceOver(SoundManager.VOICE_OVER.UMPIRE_WIDE, 1);
                break;
            // A third-umpire out gives a disappointed crowd and a not-out gives a cheer, unlike
            // on-field outs, which play CROWD_OUT.
            case GamePlayEventBroadcasting.Event.THIRD_UMPIRE_OUT:
                SoundManager.Instance.PlaySFXSound(SoundManager.SFX.CROWD_DISSAPOINT, false, 1);
                break;
            case GamePlayEventBroadcasting.Event.THIRD_UMPIRE_NOT_OUT:
                SoundManager.Instance.PlaySFXSound(SoundManager.SFX.CROWD_CHEER, false, 1);
                break;
            // Events without a case, such as BOWLER_READYTO_BOWL, make no sound here.
            default:
                break;
        }
    }
}
