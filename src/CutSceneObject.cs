/*
 * Describes one cut scene in the inspector: its actor types, fielder count and start time, exposed
 * read-only. OnContact, OnStart and OnEnd are the scene's callbacks; the first two play audio
 * through SoundManager, and OnStart plays the FTUE music only when startCutScene is ticked.
 */
using UnityEngine;
using System.Collections.Generic;

public class CutSceneObject : MonoBehaviour
{
    [SerializeField]
    private List<ActorType> _ActorList = new List<ActorType>();
    [SerializeField]
    private bool startCutScene; //identifies if the cutScene is FTUE_Intro [HACK]
    [SerializeField]
    private int _NoOfFielders;
    [SerializeField]
    private float _StartTime;

    public List<ActorType> ActorList
    {
        get
        {
            return _ActorList;
        }
    }

    public int NoOfFielders
    {
        get
        {
            return _NoOfFielders;
        }
    }

    public float StartTime
    {
        get
        {
            return _StartTime;
        }
    }

    void Awake()
    {
    }

    /// <summary>
    /// Plays the hit sound, then a quieter crowd cheer that fades in.
    /// </summary>
    public void OnContact()
    {
        SoundManager.Instance.PlaySFXSound(SoundManager.SFX.HIT_SMASH, false, 1);
        SoundManager.Instance.PlaySFXSound(SoundManager.SFX.CROWD_CHEER_SIX, 0.5f, 0.4f, SoundManager.AUDIOFADETYPE.FADE_IN, false);
    }

    public void OnStart()
    {
        if (startCutScene)
        {
            SoundManager.Instance.PlayMusicSound(SoundManager.MUSIC.INGAME_LEGEND_FTUE, false, 1, SoundManager.AudioMixerGroupType.MIXER_MUSIC);
        }
    }

    public void OnEnd()
    {
        
    }
}
