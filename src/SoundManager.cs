/*
 * Runs audio through three pools of AudioSource components added to this GameObject at Start: one
 * for music, one shared by SFX, UI sounds and voice-over, and one for commentary. Every Play
 * method claims a source via GetAudioSource, which reuses an idle one or, if none is marked idle,
 * takes over the one claimed earliest. It then sets the clip, loop flag and sometimes the mixer
 * group before playing. Clips come from inspector lists keyed by the enums below, some of them
 * extended after Start by an asset loaded from Resources. A 0.2 s coroutine marks finished sources
 * idle, and three volume properties save levels and push them onto whole pools.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.Audio;

public class SoundManager : MonoBehaviour
{
		private static SoundManager sInstance;

		/// <summary>
		/// Looks up the scene's SoundManager on first use and caches it; while none exists it
		/// returns null and searches again on every access.
		/// </summary>
		public static SoundManager Instance {
				get {
						if (sInstance == null) {
								sInstance = FindObjectOfType<SoundManager> ();
						}

						return sInstance;
				}
		}

		#region AudioListenenr

		private AudioListener mAudioListener;

		#endregion

		#region AUDIOSOURCE POOLING

		/// <summary>
		/// Number of AudioSources InitAudioSourcePool adds to the SFX pool; UI sounds and
		/// voice-over also play from this pool, so it bounds how many of all three can sound at
		/// once.
		/// </summary>
		[SerializeField]
		private int
				_No_Sfx_AudioSource_Pool;
		/// <summary>
		/// Music pool size; these sources are created without a mixer group, and PlayMusicSound
		/// assigns one on every play.
		/// </summary>
		[SerializeField]
		private int
				_No_Music_AudioSource_Pool;
		[SerializeField]
		private int
				_No_VoiceOver_AudioSource_Pool;
		[SerializeField]
		private int
				_No_UISound_AudioSource_Pool;

		// this list will store all audio sources which are used for SFX
		private List<AudioSourceContainer> mSFXAudioSourcePoolList = new List<AudioSourceContainer> ();
		// this list will store all audio sources which are used for music
		private List<AudioSourceContainer> mMusicAudioSourcePoolList = new List<AudioSourceContainer> ();

		#endregion

		#region COMMENTARY 

		/// <summary>
		/// Commentary pool size; these sources are routed to MIXER_COMMENTARY when created.
		/// </summary>
		[SerializeField]
		private int
				_NoCommentaryAudioCource;
		// this list will store all audio sources which are used for SFX of Commentary
		private List<AudioSourceContainer> mCommentaryAudioSourcePoolList = new List<AudioSourceContainer> ();

		// Volume Min and Max Values
		public float _MaxVol = 1;
		public float _MinVol = -45;

		#endregion

		/// <summary>
		/// Keeps the Resources.LoadAsync request so LoadData can read its asset after the yield
		/// completes.
		/// </summary>
		ResourceRequest
				mResReq;


		#region AUDIO MIXER 
		//Audio mixer used in game
		[SerializeField]
		private AudioMixer
				_MasterMixer;

		/// <summary>
		/// Maps each AudioMixerGroupType to a mixer group; GetAudiioMixerGroup needs an entry for
		/// every type it is asked for, including during InitAudioSourcePool.
		/// </summary>
		[SerializeField]
		private
				List<AudioMixerGroupContainer> _AudioMixerContainer = new List<AudioMixerGroupContainer> ();

		#endregion


		#region SOUND CONTAINERS

		/// <summary>
		/// Filled only in the inspector; LoadData extends the SFX, voice-over and UI lists but not
		/// this one.
		/// </summary>
		[SerializeField]
		private
				List<SoundContainer_MUSIC> _MusicSoundContainerList = new List<SoundContainer_MUSIC> ();
		[SerializeField]
		private
				List<SoundContainer_SFX> _SfxSoundContainerList = new List<SoundContainer_SFX> ();
		/// <summary>
		/// GetVoiceOverAudioClip reads element 0 as its fallback, so this list must be non-empty,
		/// from the inspector or after LoadData completes, before any voice-over plays.
		/// </summary>
		[SerializeField]
		private
				List<VoiceOver>
				_VoiceOverSoundContainerList = new List<VoiceOver> ();
		[SerializeField]
		private
				List<SoundContainer_UISOUND> _UISoundSoundContainerList = new List<SoundContainer_UISOUND> ();

		#endregion


		#region ENUMS

		//The different types of audio mixer present under the master mixer

		public enum AudioMixerGroupType
		{
				/// <summary>
				/// Explicit values keep the enum stable in serialized AudioMixerGroupContainer
				/// entries if members are reordered.
				/// </summary>
				MIXER_MUSIC = 0,
				MIXER_SOUND = 1,
				MIXER_COMMENTARY = 2
		}

		#endregion

		#region METHODS 

		void Start ()
		{				
				mAudioListener = FindObjectOfType<AudioListener> ();

				// Must run before the volume setters below: they only write onto sources already
				// in the pools, so with empty lists the saved levels would be stored but applied
				// to nothing.
				InitAudioSourcePool ();
				//Initialize Audiosource pool

				StartCoroutine (CheckForQueueStatus ());

				// While the game starts applies the saved volumes for music, SFX and commentary
				SetMusicVolume (pMusicVolume);

				SetSoundVolume (pSoundVolume);

				SetCommentaryVolume (pCommentaryVolume);

				// Started last and asynchronous, so entries from the runtime asset are absent from
				// lookups until the load completes; lookups in that window return null or the
				// voice-over fallback clip.
				StartCoroutine (LoadData ());
		}

		/// <summary>
		/// Appends the runtime asset's UI, SFX and voice-over entries after the inspector ones
		/// instead of replacing them. SFX and UI lookups return the first match, so inspector
		/// entries win on duplicate names, while the voice-over lookup lets the last match win. If
		/// the asset is missing or not a SoundManagerRuntime, the cast yields null and the lists
		/// stay as set in the inspector.
		/// </summary>
		IEnumerator LoadData ()
		{
				mResReq = Resources.LoadAsync<SoundManagerRuntime> ("Audio/PfSoundManagerRuntime");
				yield return mResReq;

				SoundManagerRuntime smr = mResReq.asset as SoundManagerRuntime;

				if (null != smr) {
						for (int i = 0; i < smr._UISoundSoundContainerList.Count; i++) {
								_UISoundSoundContainerList.Add (smr._UISoundSoundContainerList [i]);
						}
						for (int i = 0; i < smr._SfxList.Count; i++) {
								_SfxSoundContainerList.Add (smr._SfxList [i]);
						}
						for (int i = 0; i < smr._VoiceOverList.Count; i++) {
								_VoiceOverSoundContainerList.Add (smr._VoiceOverList [i]);
						}
				}
		}

		/// <summary>
		/// Each pooled source starts with PlayTime 0, which GetAudioSource reads as idle. A pool
		/// size of 0 leaves that list empty, and GetAudioSource then returns null, so the Play
		/// methods for that pool play nothing.
		/// </summary>
		private void InitAudioSourcePool ()
		{
				//for SFX
				for (int i = 0; i < _No_Sfx_AudioSource_Pool; i++) {
						AudioSourceContainer obj = new AudioSourceContainer (gameObject.AddComponent<AudioSource> (), 0);

						var
						sourceObj = obj.Asr;
						//initialize the audo source componenet
						sourceObj.loop = false;
						sourceObj.playOnAwake = false;
						sourceObj.outputAudioMixerGroup = GetAudiioMixerGroup (AudioMixerGroupType.MIXER_SOUND);
						// Sets the Sound group
						mSFXAudioSourcePoolList.Add (obj);
				}
				//for Music
				for (int i = 0; i < _No_Music_AudioSource_Pool; i++) {
						AudioSourceContainer obj = new AudioSourceContainer (gameObject.AddComponent<AudioSource> (), 0);

						var
						
						sourceObj = obj.Asr;
						//initialize the audo source componenet
						sourceObj.loop = false;
						sourceObj.playOnAwake = false;
						mMusicAudioSourcePoolList.Add (obj);
				}

				#region COMMENTARY

				for (int i = 0; i < _NoCommentaryAudioCource; i++) {
						AudioSourceContainer obj = new AudioSourceContainer (gameObject.AddComponent<AudioSource> (), 0);

						var
						sourceObj = obj.Asr;
						//initialize the audo source componenet
						sourceObj.loop = false;
						sourceObj.playOnAwake = false;
						sourceObj.outputAudioMixerGroup = GetAudiioMixerGroup (AudioMixerGroupType.MIXER_COMMENTARY);
						// Sets the Audio mixer group to commentary
						mCommentaryAudioSourcePoolList.Add (obj);
				}

				#endregion

		}

		//returns the audio mixer group with the defined type
		public AudioMixerGroup GetAudiioMixerGroup (AudioMixerGroupType audioMixerGroupType_)
		{

				// List.Find returns null when no entry has the type, and reading
				// AudioMixerGroupComponent then throws a NullReferenceException; with duplicate
				// types the first entry wins.
				return _AudioMixerContainer.Find (obj => obj.AudioMixerGroupType == audioMixerGroupType_).AudioMixerGroupComponent;		
		}

		// Sets the SFX volume on the master mixer
		public void SetSFXVolume (float vol)
		{
				// Writes an exposed mixer parameter, independent of pSoundVolume, which sets
				// AudioSource.volume on the SFX pool instead.
				_MasterMixer.SetFloat ("SFXVol", vol);
		}
		// While the game start coroutine will be called and will check the audio queue status.( For Overflow)
		private IEnumerator CheckForQueueStatus ()
		{
				// Every 0.2 s, a source with a nonzero PlayTime that is no longer playing is set
				// back to 0 so GetAudioSource counts it idle. Paused sources are reset too, since
				// isPlaying is false while paused. Between sweeps a finished source still carries
				// its PlayTime, so a burst of requests can find idleCount 0 and take over the
				// oldest source instead.
				while (true) {
						for (int i = 0; i < mSFXAudioSourcePoolList.Count; i++) {
								AudioSourceContainer ob = mSFXAudioSourcePoolList [i];
								if (ob.PlayTime > 0f && !ob.Asr.isPlaying) {
										ob.PlayTime = 0;
								}
						}
						for (int i = 0; i < mMusicAudioSourcePoolList.Count; i++) {
								AudioSourceContainer ob = mMusicAudioSourcePoolList [i];
								if (ob.PlayTime > 0 && !ob.Asr.isPlaying) {
										ob.PlayTime = 0;
								}
						}
						for (int i = 0; i < mCommentaryAudioSourcePoolList.Count; i++) {
								AudioSourceContainer ob = mCommentaryAudioSourcePoolList [i];
								if (ob.PlayTime > 0 && !ob.Asr.isPlaying) {
										ob.PlayTime = 0;
								}
						}
						yield return new WaitForSeconds (0.2f);
				}
		}

		// While command is playing a sound, it assigns it to an audio source from the pool.
		// Sets the audio srource with appropraite deatils and parameters
		//Returns the audio source for the rest of the clip to play
		private AudioSource GetAudioSource (List<AudioSourceContainer> audioSourceContainerList_)
		{
				AudioSourceContainer audioSourceContainer = null;

				int
						idleCount = 0;
				// First pass only counts containers marked idle (PlayTime <= 0); that count
				// decides between reusing a free source and taking over the oldest one.
				for (int i = 0; i < audioSourceContainerList_.Count; i++) {
						if (audioSourceContainerList_ [i].PlayTime <= 0f) {
								idleCount++;
						}
				}
				// Even when some PlayTime is 0, the search picks the first source that is neither
				// playing nor paused. It can return null if every source is still playing or paused
				// between two 0.2 s sweeps.
				if (idleCount > 0) {
						for (int i = 0; i < audioSourceContainerList_.Count; i++) {
								// Pause keeps the playback position above 0, so paused sources
								// fail this test, while Stop resets time to 0.
								if (!audioSourceContainerList_ [i].Asr.isPlaying && audioSourceContainerList_ [i].Asr.time <= 0f) {
										audioSourceContainer = audioSourceContainerList_ [i];
										break;
								}
						}
						if (audioSourceContainer != null) {
								// Stamping Time.time marks the container busy and records when it
								// was claimed, which GetMinTimeAudioSourceContainer uses to find
								// the oldest.
								audioSourceContainer.PlayTime = Time.time;
								return audioSourceContainer.Asr;
						}
				} else {
						// With no idle container, the earliest-claimed source is reused; the
						// caller then sets a new clip and plays, cutting off what it was playing.
						// Example: PlayTimes 3.2, 1.5, 4.0 select the second source.
						audioSourceContainer = GetMinTimeAudioSourceContainer (audioSourceContainerList_);
						if (audioSourceContainer != null) {
								audioSourceContainer.PlayTime = Time.time;
								return audioSourceContainer.Asr;
						}
				}
				return null;
		}

		/// <summary>
		/// Linear scan for the smallest PlayTime; the strict &lt; keeps the lower index on ties, so
		/// 2.0, 1.0, 1.0 returns index 1. An empty list returns null.
		/// </summary>
		private AudioSourceContainer GetMinTimeAudioSourceContainer (List<AudioSourceContainer> asr_)
		{
				if (asr_.Count == 0) {
						return null;
				}
				int minIndex_ = 0;
				float minTime_ = asr_ [0].PlayTime;

				for (int i = 1; i < asr_.Count; i++) {
						if (asr_ [i].PlayTime < minTime_) {
								minTime_ = asr_ [i].PlayTime;
								minIndex_ = i;
						}
				}
				return asr_ [minIndex_];
		}

		//returns the respective audio clip from the predefined list for the soundname passed as param
		public AudioClip GetSfxAudioClip (SFX soundName_)
		{				
				// First entry with a matching name wins, and each read of AudioClipSound draws a
				// fresh random clip from it; a name with no entry yields null.
				for (int i = 0; i < _SfxSoundContainerList.Count; i++) {
						if (soundName_ == _SfxSoundContainerList [i].SoundName) {						
								return _SfxSoundContainerList [i].AudioClipSound;
						}
				}
				return null;
		}

		//returns the respective audio clip for the soundname passed as param
		public AudioClip GetMusicAudioClip (MUSIC soundName_)
		{
				// First match wins and null means the name has no entry; music entries hold one
				// clip, so the result does not vary.
				for (int i = 0; i < _MusicSoundContainerList.Count; i++) {
						if (soundName_ == _MusicSoundContainerList [i].SoundName) {
								return _MusicSoundContainerList [i].AudioClipSound;
						}
				}
				return null;
		}

		public enum VOICE_OVER
		{
				WK_CATCH,
				WK_BOWLING_MATE,
				WK_RANDOM,
				WK_HEREWEGO,
		 
				UMPIRE_WIDE,
				UMPIRE_NO,
		 
				RUN_SIGNAL_YES,
				RUN_SIGNAL_NO,
		}

		/// <summary>
		/// Groups alternative takes for one voice-over type; GetVoiceOverAudioClip picks one at
		/// random per call.
		/// </summary>
		[Serializable]
		public struct VoiceOver
		{
				public VOICE_OVER
						mType;

				public AudioClip[] _AudioClip;
		}

		//returns the respective audio clip for the soundname passed as param
		public AudioClip GetVoiceOverAudioClip (VOICE_OVER aVO)
		{
				// Fallback read before the search, so the list and its first entry's clip array
				// must both be non-empty or this indexing throws; a type with no entry plays this
				// clip.
				AudioClip ret = _VoiceOverSoundContainerList [0]._AudioClip [0];

				// The loop does not stop at a match. Each matching entry draws an index with
				// Random.Range, whose int form excludes the upper bound, and a non-null pick
				// overwrites ret, so the last matching entry decides. A null pick keeps the
				// earlier value; a matching entry with an empty array throws.
				for (int i = 0; i < _VoiceOverSoundContainerList.Count; i++) {
						VOICE_OVER a = _VoiceOverSoundContainerList [i].mType;
						if (a == aVO) {
								int r = UnityEngine.Random.Range (0, _VoiceOverSoundContainerList [i]._AudioClip.Length);
								if (_VoiceOverSoundContainerList [i]._AudioClip [r] != null) {
										ret = _VoiceOverSoundContainerList [i]._AudioClip [r];
								}
						}
				}		
				return ret;
		}


		//returns the respective audio clip for the soundname passed as param
		public AudioClip GetUISoundAudioClip (UISOUND soundName_)
		{
				// Find on a list of class instances returns null when no entry matches, hence the
				// check.
				SoundContainer_UISOUND a = _UISoundSoundContainerList.Find (obj => obj.SoundName == soundName_);
				if (a != null) {
						return a.AudioClipSound;
				}
				return null;
		}

		public void PlaySFXSound (SFX soundName_, bool loop_ = false, float volume_ = 1)
		{
				AudioSource
						audio = GetAudioSource (mSFXAudioSourcePoolList);

				if (null != audio) {
						// The loop flag stays on the pooled source after this call, but every Play
						// method in this class sets it, so a reused source never inherits the old
						// value.
						audio.loop = loop_;
						audio.clip = GetSfxAudioClip (soundName_);
						audio.Play ();
				}	
		}

		/// <summary>
		/// Plays a caller-supplied clip on the SFX pool, always one-shot, without any name lookup.
		/// </summary>
		public void PlaySFXClip (AudioClip clip, float volume_ = 1)
		{
				AudioSource
						audio = GetAudioSource (mSFXAudioSourcePoolList);

				if (null != audio) {
						audio.loop = false;
						audio.clip = clip;
						audio.Play ();
				}	
		}

		public enum AUDIOFADETYPE
		{
				NONE,
				FADE_IN,
				FADE_OUT}
		;

		/// <summary>
		/// Returns the claimed source, or null when the pool gives none, so callers can pass it to
		/// FadeOffSound; a non-null result does not mean it played, since a missing clip skips
		/// playback. The fade target is the source's current volume times aVolume: with
		/// pSoundVolume 0.8 and aVolume 0.5, FADE_IN rises from 0 to 0.4. NONE takes the fade-out
		/// path, from the target down to 0, then stops.
		/// </summary>
		public AudioSource PlaySFXSound (SFX soundName, float duration, float aVolume, AUDIOFADETYPE fadetype, bool loop = false)
		{
				AudioSource aSource = GetAudioSource (mSFXAudioSourcePoolList);
				AudioClip aClip = GetSfxAudioClip (soundName);
				if (null != aSource && null != aClip) {
						aSource.loop = loop;
						aSource.clip = aClip;
						aSource.Play ();
						StartCoroutine (FadeAudio (aSource, duration, aSource.volume * aVolume, fadetype));
				}
				return aSource;
		}

		/// <summary>
		/// Fades from the source's current volume to 0 over duration seconds, then stops it and
		/// restores that volume, leaving the pooled source at its channel level for reuse.
		/// </summary>
		public void FadeOffSound (AudioSource aSource, float duration)
		{
				StartCoroutine (FadeAudio (aSource, duration, aSource.volume, AUDIOFADETYPE.FADE_OUT));
		}

		/// <summary>
		/// Each resume adds deltaTime / duration to inc and lerps the volume by it, so with
		/// duration 2 inc reaches 1 after about 2 s of frame time. A duration of 0 makes step
		/// infinite, so the first pass jumps straight to the end volume.
		/// </summary>
		private IEnumerator FadeAudio (AudioSource asr, float duration, float aVolume, AUDIOFADETYPE fadetype)
		{
				float startVol = fadetype == AUDIOFADETYPE.FADE_IN ? 0.0f : aVolume;
				float endVol = fadetype == AUDIOFADETYPE.FADE_IN ? aVolume : 0.0f;
				// Captured before the volume is overwritten so the fade-out branch can put it
				// back.
				float origVol = asr.volume;

				asr.volume = startVol;

				float inc = 0;
				float step = 1 / duration;
				while (inc < 1.0f) {
						inc += step * Time.deltaTime;
						asr.volume = Mathf.Lerp (startVol, endVol, inc);
						yield return new WaitForSeconds (step * Time.deltaTime);
				}
				// Only fade-outs stop the source and restore the earlier volume; after a fade-in
				// the source keeps the faded-to volume.
				if (fadetype != AUDIOFADETYPE.FADE_IN) {
						asr.Stop ();
						asr.volume = origVol;
				}
		}

		/// <summary>
		/// The group is set on every play because music sources are created without one; the
		/// default routes to MIXER_MUSIC.
		/// </summary>
		public void PlayMusicSound (MUSIC soundName_, bool loop_ = false, float volume_ = 1, AudioMixerGroupType audioMixerGroupType_ = AudioMixerGroupType.MIXER_MUSIC)
		{
				AudioSource
						audio = GetAudioSource (mMusicAudioSourcePoolList);
				AudioClip aClip = GetMusicAudioClip (soundName_);
				if (null != audio && null != aClip) {
						audio.loop = loop_;
						audio.clip = aClip;
						audio.outputAudioMixerGroup = GetAudiioMixerGroup (audioMixerGroupType_);
						audio.Play ();
				}	
		}

		/// <summary>
		/// UI sounds share the SFX pool, so they follow pSoundVolume, compete with SFX for free
		/// sources, and go to whichever mixer group the claimed source was last routed to.
		/// </summary>
		public void PlayUISound (UISOUND soundName_, bool loop_ = false, float volume_ = 1)
		{
				AudioSource
						audio = GetAudioSource (mSFXAudioSourcePoolList);
		
				AudioClip aClip = GetUISoundAudioClip (soundName_);
				if (null != audio && null != aClip) {
						audio.loop = loop_;
						audio.clip = aClip;		
						audio.Play ();
				}
		}

		/// <summary>
		/// Forces MIXER_SOUND on the claimed SFX source, replacing any other routing left there by
		/// PlayVoiceOverSound.
		/// </summary>
		public void PlayVoiceOver (VOICE_OVER vo, float volume_ = 1)
		{
				AudioSource
						audio = GetAudioSource (mSFXAudioSourcePoolList);
		
				AudioClip aClip = GetVoiceOverAudioClip (vo);
				if (null != audio && null != aClip) {
						audio.loop = false;
						audio.clip = aClip;		
						audio.outputAudioMixerGroup = GetAudiioMixerGroup (AudioMixerGroupType.MIXER_SOUND);
						audio.Play ();
				}
		}

		/// <summary>
		/// The caller's group stays on this pooled source for later SFX and UI plays until another
		/// call reroutes it.
		/// </summary>
		public void PlayVoiceOverSound (VOICE_OVER soundName_, bool loop_ = false, float volume_ = 1, AudioMixerGroupType audioMixerGroupType_ = AudioMixerGroupType.MIXER_SOUND)
		{
				AudioSource
						audio = GetAudioSource (mSFXAudioSourcePoolList);
				if (null != audio) {
						audio.loop = loop_;
						audio.clip = GetVoiceOverAudioClip (soundName_);
		
						audio.outputAudioMixerGroup = GetAudiioMixerGroup (audioMixerGroupType_);
			
						audio.Play ();
				}	
		}

		#region contol of SFX
		/// <summary>
		/// Stop resets each source's time to 0, and the next 0.2 s sweep clears its PlayTime, after
		/// which GetAudioSource can reuse it.
		/// </summary>
		public void StopCommentary ()
		{
				for (int i = 0; i < mCommentaryAudioSourcePoolList.Count; i++) {
						mCommentaryAudioSourcePoolList [i].Asr.Stop ();
				}
		}

		public void ResumeCommentary ()
		{
				for (int i = 0; i < mCommentaryAudioSourcePoolList.Count; i++) {
						mCommentaryAudioSourcePoolList [i].Asr.UnPause ();
				}
		}

		/// <summary>
		/// Paused sources keep a time above 0, so GetAudioSource will not hand them out while
		/// paused.
		/// </summary>
		public void PauseCommentary ()
		{
				for (int i = 0; i < mCommentaryAudioSourcePoolList.Count; i++) {
						mCommentaryAudioSourcePoolList [i].Asr.Pause ();
				}
		}

		public void StopSFXSound ()
		{
				for (int i = 0; i < mSFXAudioSourcePoolList.Count; i++) {
						mSFXAudioSourcePoolList [i].Asr.Stop ();
				}
		}

		public void ResumeSFXSound ()
		{
				for (int i = 0; i < mSFXAudioSourcePoolList.Count; i++) {
						mSFXAudioSourcePoolList [i].Asr.UnPause ();
				}
		}

		public void PauseSFXSound ()
		{
				for (int i = 0; i < mSFXAudioSourcePoolList.Count; i++) {
						mSFXAudioSourcePoolList [i].Asr.Pause ();
				}
		}

		#endregion

		#region ControlOf MUSIC

		public void StopMusic ()
		{
				for (int i = 0; i < mMusicAudioSourcePoolList.Count; i++) {
						mMusicAudioSourcePoolList [i].Asr.Stop ();
				}
		}

		public void ResumeMusic ()
		{
				for (int i = 0; i < mMusicAudioSourcePoolList.Count; i++) {
						mMusicAudioSourcePoolList [i].Asr.UnPause ();
				}
		}

		public void PauseMusic ()
		{
				for (int i = 0; i < mMusicAudioSourcePoolList.Count; i++) {
						mMusicAudioSourcePoolList [i].Asr.Pause ();
				}
		}

		#endregion

		#region ControlOf ALL AUDIO

		/// <summary>
		/// Covers all three pools, so UI sounds and voice-over playing on SFX sources stop as well.
		/// </summary>
		public void StopAllAudio ()
		{
				for (int i = 0; i < mMusicAudioSourcePoolList.Count; i++) {
						mMusicAudioSourcePoolList [i].Asr.Stop ();
				}

				for (int i = 0; i < mSFXAudioSourcePoolList.Count; i++) {
						mSFXAudioSourcePoolList [i].Asr.Stop ();
				}

				for (int i = 0; i < mCommentaryAudioSourcePoolList.Count; i++) {
						mCommentaryAudioSourcePoolList [i].Asr.Stop ();
				}
		}

		public void PauseAllAudio ()
		{
				for (int i = 0; i < mMusicAudioSourcePoolList.Count; i++) {
						mMusicAudioSourcePoolList [i].Asr.Pause ();
				}

				for (int i = 0; i < mSFXAudioSourcePoolList.Count; i++) {
						mSFXAudioSourcePoolList [i].Asr.Pause ();
				}

				for (int i = 0; i < mCommentaryAudioSourcePoolList.Count; i++) {
						mCommentaryAudioSourcePoolList [i].Asr.Pause ();
				}

		}

		public void ResumeAllAudio ()
		{
				for (int i = 0; i < mMusicAudioSourcePoolList.Count; i++) {
						mMusicAudioSourcePoolList [i].Asr.UnPause ();
				}

				for (int i = 0; i < mSFXAudioSourcePoolList.Count; i++) {
						mSFXAudioSourcePoolList [i].Asr.UnPause ();
				}

				for (int i = 0; i < mCommentaryAudioSourcePoolList.Count; i++) {
						mCommentaryAudioSourcePoolList [i].Asr.UnPause ();
				}
		}

		#endregion

		#region AUDIO SETTINGS

		/// <summary>
		/// Overwrites AudioSource.volume on every SFX source, including any left at a faded level.
		/// </summary>
		private void SetSFXChanneVolume (float val)
		{
				for (int i = 0; i < mSFXAudioSourcePoolList.Count; i++) {
						mSFXAudioSourcePoolList [i].Asr.volume = val;
				}
		}

		private void SetCommentaryChanneVolume (float val)
		{
				for (int i = 0; i < mCommentaryAudioSourcePoolList.Count; i++) {
						mCommentaryAudioSourcePoolList [i].Asr.volume = val;
				}
		}

		private void SetMusicChanneVolume (float val)
		{
				for (int i = 0; i < mMusicAudioSourcePoolList.Count; i++) {
						mMusicAudioSourcePoolList [i].Asr.volume = val;
				}
		}

		/// <summary>
		/// Stored under "KEY_VOLUME_SOUND" with default 1.0. The getter reads storage on each
		/// access, and the setter both saves and applies to the SFX pool, which also carries UI and
		/// voice-over sounds.
		/// </summary>
		public float pSoundVolume {
				get {
						return PlayerPrefsPlus.GetFloat ("KEY_VOLUME_SOUND", 1.0f);
				}
				set {
						PlayerPrefsPlus.SetFloat ("KEY_VOLUME_SOUND", value);
						SetSFXChanneVolume (value);
				}
		}

		/// <summary>
		/// Same pattern for the music pool under "KEY_VOLUME_MUSIC".
		/// </summary>
		public float pMusicVolume {
				get {
						return PlayerPrefsPlus.GetFloat ("KEY_VOLUME_MUSIC", 1.0f);
				}
				set {
						PlayerPrefsPlus.SetFloat ("KEY_VOLUME_MUSIC", value);
						SetMusicChanneVolume (value);
				}
		}

		/// <summary>
		/// Same pattern for the commentary pool under "KEY_VOLUME_COMMENTARY";
		/// SetCommentaryVolumeMax and SetCommentaryVolumeMin write _MaxVol or _MinVol through it.
		/// </summary>
		public float pCommentaryVolume {
				get {
						return PlayerPrefsPlus.GetFloat ("KEY_VOLUME_COMMENTARY", 1.0f);
				}
				set {
						PlayerPrefsPlus.SetFloat ("KEY_VOLUME_COMMENTARY", value);
						SetCommentaryChanneVolume (value);
				}
		}

		public void SetSoundVolume (float aVol)
		{
				pSoundVolume = aVol;
		}

		public void SetMusicVolume (float aVol)
		{
				pMusicVolume = aVol;
		}

		public void SetCommentaryVolume (float aVol)
		{
				pCommentaryVolume = aVol;
		}

		public void SetCommentaryVolumeMax ()
		{
				pCommentaryVolume = _MaxVol;
		}

		public void SetCommentaryVolumeMin ()
		{
				pCommentaryVolume = _MinVol;
		}

		#endregion

		/// <summary>
		/// Returns the claimed source, or null when the commentary pool is empty. Delays of 0.01 s
		/// or less play at once; longer ones go through PlayDelayed.
		/// </summary>
		public AudioSource PlayCommentary (AudioClip aClip, float aVolume = 1.0f, float delay = 0.0f)
		{	
			AudioSource aSource = GetAudioSource (mCommentaryAudioSourcePoolList);
				
			if (null != aSource) {
					aSource.loop = false;
					aSource.clip = aClip;
					aSource.outputAudioMixerGroup = GetAudiioMixerGroup (AudioMixerGroupType.MIXER_COMMENTARY);
					
					if (delay > 0.01f) {
							aSource.PlayDelayed (delay);
					} else {
							aSource.Play ();
					}				
			}
			return aSource;
		}
		#endregion

		#region UI SOUNDNAME 

		/// <summary>
		/// Names looked up in _UISoundSoundContainerList; a name with no entry plays nothing,
		/// because PlayUISound checks for a null clip.
		/// </summary>
		public enum UISOUND
		{
				BUTTON_CLICK,
				CARD_SELECT,
				CARD_COLLECT,
				COINS_COLLECT,
				WIN,
				LOSE,
				COINS_SELECT,
				GEM_COLLECT,
				GEM_SELECT,
				ENERGY_COLLECT,
				INFO_APPEAR,
				INFO_DISAPPEAR,
				BUTTON_LOCK,
				LEGENDARY_SWIPE,
				RP_COLLECT,
				XP_COLLECT,
				REWARD_UNLOCKED,
				LEVEL_UP,
				CARDPACK_BUY,
				EVENTTICKET_COLLECT,
				FORFEIT_MATCH,
				INTERNET_ERROR,
				TEAMSTAMINA_FULL
		}

		#endregion

		#region SFX SOUNDNAME

		/// <summary>
		/// Names matched by GetSfxAudioClip against _SfxSoundContainerList, which LoadData extends
		/// at runtime.
		/// </summary>
		public enum SFX
		{
				STUMP_HIT,
				STUMPING,
				BOWLED_FAST,
				BOWLED_SPIN,
				CROWD_CHEER,
				CROWD_OUT,
				LBW_APPEAL,
				BAT_HIT_PITCH,
				BAT_HIT_PAD,
				BODY_HIT,
				CROWD_CHEER_FOUR,
				CROWD_CHEER_SIX,
				CROWD_DISSAPOINT,
				TELRELIA_CHANT,
				CROWD_AMBIENT,
				HIT_SMASH

		}

		#endregion

		#region MUSIC SOUNDNAME

		/// <summary>
		/// Matched only against the inspector-filled _MusicSoundContainerList.
		/// </summary>
		public enum MUSIC
		{

				MENU_BG,
				INGAME_BG,
				INGAME_CUTSCENE,
				INGAME_LEGEND_FTUE
		}

		#endregion

		#region SoundContainerClass

		/// <summary>
		/// Holds several clips per SFX name so repeated plays vary.
		/// </summary>
		[Serializable]
		public class SoundContainer_SFX
		{
				public SFX
						_SoundName;


				[SerializeField]
				AudioClip[]
						_Clip;

				//sets get  all nedded variables for sfx sound
				public SFX SoundName {
						get {
								return _SoundName;
						}
						set {
								_SoundName = value;
						}
				}

				/// <summary>
				/// An empty array throws here, because Random.Range(0, 0) returns 0.
				/// </summary>
				public AudioClip AudioClipSound {
						get {
								return _Clip [UnityEngine.Random.Range (0, _Clip.Length)];
						}
				}

		}

		[Serializable]
		public class SoundContainer_MUSIC
		{
				[SerializeField]
				MUSIC
						_SoundName;

				[SerializeField]
				AudioClip
						_Clip;

				public SoundContainer_MUSIC (MUSIC soundName_, AudioClip audioClip_)
				{
						_Clip = audioClip_;
						_SoundName = soundName_;
				}


				//sets get  all nedded variables for music sound
				public MUSIC SoundName {
						get {
								return _SoundName;
						}
						set {
								_SoundName = value;
						}
				}

				public AudioClip AudioClipSound {
						get {
								return _Clip;
						}
						set {
								_Clip = value;
						}
				}
		}

		[Serializable]
		public class SoundContainer_UISOUND
		{
				[SerializeField]
				UISOUND
						_SoundName;

				[SerializeField]
				AudioClip
						_Clip;

				public SoundContainer_UISOUND (UISOUND soundName_, AudioClip audioClip_)
				{
						_Clip = audioClip_;
						_SoundName = soundName_;
				}

				//sets get  all nedded variables for ui sound
				public UISOUND SoundName {
						get {
								return _SoundName;
						}
						set {
								_SoundName = value;
						}
				}

				public AudioClip AudioClipSound {
						get {
								return _Clip;
						}
						set {
								_Clip = value;
						}
				}
		}

		#endregion

		#region AudioContainerClasses

		/// <summary>
		/// Pairs a pooled source with PlayTime, the Time.time it was last claimed, where 0 means
		/// idle. GetAudioSource sets it and CheckForQueueStatus clears it.
		/// </summary>
		[Serializable]
		public class AudioSourceContainer
		{
				private AudioSource
						mAsr;

				[SerializeField]
				private float
						mPlayTime;

				public AudioSourceContainer (AudioSource asr_, float time_)
				{
						mAsr = asr_;
						mPlayTime = time_;
				}

				public AudioSource Asr {
						get {
								return mAsr;
						}
						set {
								mAsr = value;
						}
				}

				public float PlayTime {
						get {
								return mPlayTime;
						}
						set {
								mPlayTime = value;
						}
				}
		}

		/// <summary>
		/// Inspector entry linking an AudioMixerGroupType to the group GetAudiioMixerGroup returns
		/// for it.
		/// </summary>
		[Serializable]
		public class AudioMixerGroupContainer
		{
				[SerializeField]
				private AudioMixerGroup
						mAudioMixerGroup;

				[SerializeField]
				private AudioMixerGroupType
						mAudioMixerGroupType;

				public AudioMixerGroupContainer (AudioMixerGroup amix_, AudioMixerGroupType mAudioMixerGroupType_)
				{
						mAudioMixerGroup = amix_;
						mAudioMixerGroupType = mAudioMixerGroupType_;
				}

				public AudioMixerGroup AudioMixerGroupComponent {
						get {
								return mAudioMixerGroup;
						}
						set {
								mAudioMixerGroup = value;
						}
				}

				public AudioMixerGroupType AudioMixerGroupType {
						get {
								return mAudioMixerGroupType;
						}
						set {
								mAudioMixerGroupType = value;
						}
				}

		}

		#endregion
}
