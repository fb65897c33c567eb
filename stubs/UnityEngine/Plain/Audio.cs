// Stand-in for UnityEngine.AudioClip, AudioSource, AudioListener and AudioSettings (Unity engine): keeps clip, volume and loop; a played clip counts as playing for its length in real (unscaled) time; no sound is made.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        private float mLength;

        // A blank clip, as a scene without art holds: it lasts no time.
        public AudioClip()
        {
        }

        // Seconds.
        public float length
        {
            get { return mLength; }
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.mLength = frequency > 0 ? (float)lengthSamples / frequency : 0f;
            return clip;
        }
    }

    public class AudioListener : Behaviour
    {
    }

    public static class AudioSettings
    {
    }

    public class AudioSource : Behaviour
    {
        private float mVolume = 1f;
        private bool mPlaying;
        private bool mPaused;
        // Unscaled time at which the clip's start is (or was) heard; later than now while a PlayDelayed waits.
        private float mStartTime;
        private float mPausedPosition;

        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        public UnityEngine.Audio.AudioMixerGroup outputAudioMixerGroup;

        public float volume
        {
            get { return mVolume; }
            set { mVolume = Mathf.Clamp01(value); }
        }

        public bool isPlaying
        {
            get
            {
                if (!mPlaying || mPaused || clip == null)
                {
                    return false;
                }
                if (loop)
                {
                    return true;
                }
                return Time.unscaledTime - mStartTime < clip.length;
            }
        }

        // Playback position in seconds: 0 when stopped or when a clip has played to its end.
        public float time
        {
            get
            {
                float position = mPaused ? mPausedPosition : Time.unscaledTime - mStartTime;
                if (!mPlaying || clip == null || position <= 0f || (!loop && position >= clip.length))
                {
                    return 0f;
                }
                return loop && clip.length > 0f ? position % clip.length : position;
            }
        }

        public void Play()
        {
            PlayDelayed(0f);
        }

        public void PlayDelayed(float delay)
        {
            mPlaying = true;
            mPaused = false;
            mStartTime = Time.unscaledTime + Mathf.Max(0f, delay);
        }

        public void Stop()
        {
            mPlaying = false;
            mPaused = false;
        }

        public void Pause()
        {
            if (mPlaying && !mPaused)
            {
                mPaused = true;
                mPausedPosition = Time.unscaledTime - mStartTime;
            }
        }

        public void UnPause()
        {
            if (mPaused)
            {
                mPaused = false;
                mStartTime = Time.unscaledTime - mPausedPosition;
            }
        }
    }
}
