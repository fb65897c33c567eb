/*
 * Drives mixer-based audio from input. Update tracks whether the left mouse button is held and,
 * with withMixer on, sweeps the exposed "BgMusicFilterValue" mixer parameter upward each frame.
 * Two helpers play the gunshot clip, either on the assigned source or on a newly added AudioSource
 * routed to gunshotGroup.
 */
using UnityEngine.Audio;
using UnityEngine;
using AudioSettings = UnityEngine.AudioSettings;

public class SoundSample : MonoBehaviour
{
		private static SoundSample sInstance;
		public static SoundSample SharedInstance {
				get {
						if (sInstance == null) {
								sInstance = FindObjectOfType<SoundSample> ();
						}
			
						return sInstance;
				}
		}

		// Inspector assigned 
		public AudioSource
				GuShotShotAudioSource;
		public AudioMixer
				masterMixer;
		public AudioMixerGroup
				gunshotGroup;
		public bool
				withMixer;      

		// private
		private bool
				mouseDown;
		float
				lowPassFilterValue;
		float
				timeBeetweenShoot = 0.4f;
     
		void Update ()
		{
				if (Input.GetMouseButtonDown (0)) {
						mouseDown = true;
				}
				if (mouseDown) {
						var time = Time.time + timeBeetweenShoot;
						if (time < Time.time) {
						}
				}
				if (Input.GetMouseButtonUp (0)) {
						mouseDown = false;
				}
				// Rises by 800 per second from 0 and stops once it reaches 22000, after about 27.5
				// s; the last frame can overshoot by one increment.
				if (withMixer && lowPassFilterValue < 22000) {
						lowPassFilterValue += Time.deltaTime * 800;
						masterMixer.SetFloat ("BgMusicFilterValue", lowPassFilterValue);
				}

				if (Input.GetKeyDown (KeyCode.Escape) == true) {
				}

		}

		void PlayFireSoundWithAddComponenet ()
		{
				AudioSource go = gameObject.AddComponent<AudioSource> ();
				go.clip = GuShotShotAudioSource.clip;
				go.outputAudioMixerGroup = gunshotGroup;
				go.playOnAwake = false;
				go.Play ();
		}

		void PlayFireSound ()
		{
				GuShotShotAudioSource.Play ();
		}
}
