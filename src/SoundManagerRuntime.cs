/*
 * Turns sound enum values into AudioClips through lists filled in the inspector, and plays them
 * through SoundManager.Instance.PlaySFXClip. Sound effects, voice-overs and UI sounds each have
 * their own list and lookup. A play call does nothing when its lookup returns null.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManagerRuntime : MonoBehaviour
{
    public List<SoundManager.SoundContainer_SFX> _SfxList = new List<SoundManager.SoundContainer_SFX>();
    public List<SoundManager.VoiceOver> _VoiceOverList = new List<SoundManager.VoiceOver>();
    public List<SoundManager.SoundContainer_UISOUND> _UISoundSoundContainerList = new List<SoundManager.SoundContainer_UISOUND>();

    private AudioClip GetSfxAudioClip(SoundManager.SFX aSoundName)
    {
        // Linear scan that returns the first matching entry, or null when there is no match.
        for (int iter = 0; iter < _SfxList.Count; iter++)
        {
            if (aSoundName == _SfxList[iter].SoundName)
            {
                return _SfxList[iter].AudioClipSound;
            }
        }
        return null;
    }

    public AudioClip GetVoiceOverAudioClip(SoundManager.VOICE_OVER aVO)
    {
        // Starts from the first clip of the first entry, so the list needs at least one entry with
        // at least one clip. A voice-over with no match returns this clip, not null.
        AudioClip temp = _VoiceOverList[0]._AudioClip[0];
        int size = _VoiceOverList.Count;
        SoundManager.VOICE_OVER tempVO;
        // The loop has no break, so when several entries share a type, the last one wins.
        for (int i = 0; i < size; i++)
        {
            tempVO = _VoiceOverList[i].mType;
            if (tempVO == aVO)
            {
                // Random.Range with ints excludes the upper bound, so any index from 0 to Length -
                // 1 can be picked.
                int clipIndex = UnityEngine.Random.Range(0, _VoiceOverList[i]._AudioClip.Length);
                temp = _VoiceOverList[i]._AudioClip[clipIndex];
            }
        }
        return temp;
    }


    public void PlaySFX(SoundManager.SFX aSFX)
    {
        AudioClip audioClip = GetSfxAudioClip(aSFX);
        if (null != audioClip)
        {
            SoundManager.Instance.PlaySFXClip(audioClip, 1f);
        }
    }

    public void PlayVO(SoundManager.VOICE_OVER aVO)
    {
        AudioClip audioClip = GetVoiceOverAudioClip(aVO);
        if (null != audioClip)
        {
            SoundManager.Instance.PlaySFXClip(audioClip, 1f);
        }
    }

    public AudioClip GetUISoundAudioClip(SoundManager.UISOUND soundName_)
    {
        // List.Find returns null for a missing class entry, in which case null is returned. All calls play
        // at volume 1.
        return _UISoundSoundContainerList.Find(obj => obj.SoundName == soundName_)?.AudioClipSound;
    }

    public void PlayUISound(SoundManager.UISOUND soundName)
    {
        AudioClip audioClip = GetUISoundAudioClip(soundName);
        if (null != audioClip)
        {
            SoundManager.Instance.PlaySFXClip(audioClip, 1f);
        }
    }
}
