// Stand-in for UnityEngine.Audio.AudioMixer and AudioMixerGroup (Unity engine): the mixer keeps its exposed parameters' values; nothing is mixed.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> mValues = new Dictionary<string, float>();

        // A blank mixer, as a scene without art holds.
        public AudioMixer()
        {
        }

        public bool SetFloat(string name, float value)
        {
            mValues[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return mValues.TryGetValue(name, out value);
        }
    }

    public class AudioMixerGroup : Object
    {
        // A blank group, as a scene without art holds.
        public AudioMixerGroup()
        {
        }
    }
}
