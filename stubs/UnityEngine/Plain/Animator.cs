// Stand-in for UnityEngine.Animator, AnimatorStateInfo, AvatarIKGoal, RuntimeAnimatorController and StateMachineBehaviour (Unity engine): keeps parameters and the current state's name; a new value of an int parameter starts the state its controller's transition names; the state's normalized time runs with game time (each state taken as one second long, unless its controller gives the clip's length); moves no bones.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public enum AvatarIKGoal
    {
        LeftFoot = 0,
        RightFoot = 1,
        LeftHand = 2,
        RightHand = 3
    }

    // An animator controller asset: the transitions a new value of an int parameter starts (from any state) and the lengths of
    // its clips, as the host's scene builder gives them (there are no clips or graphs to read them from).
    public class RuntimeAnimatorController : Object
    {
        internal readonly Dictionary<KeyValuePair<int, int>, int> mIntTransitions = new Dictionary<KeyValuePair<int, int>, int>();
        internal readonly Dictionary<int, float> mLengths = new Dictionary<int, float>();

        public void SetLength(string state, float seconds)
        {
            mLengths[Animator.StringToHash(state)] = seconds;
        }

        public void AddTransition(string parameter, int value, string state)
        {
            mIntTransitions[new KeyValuePair<int, int>(Animator.StringToHash(parameter), value)] = Animator.StringToHash(state);
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly int mShortNameHash;
        private readonly float mNormalizedTime;

        internal AnimatorStateInfo(int shortNameHash, float normalizedTime)
        {
            mShortNameHash = shortNameHash;
            mNormalizedTime = normalizedTime;
        }

        public float normalizedTime
        {
            get { return mNormalizedTime; }
        }

        public int shortNameHash
        {
            get { return mShortNameHash; }
        }

        // Matches the state's own name, or its path under the base layer ("Base Layer.Name").
        public bool IsName(string name)
        {
            if (name == null)
            {
                return false;
            }
            if (Animator.StringToHash(name) == mShortNameHash)
            {
                return true;
            }
            const string prefix = "Base Layer.";
            return name.StartsWith(prefix, StringComparison.Ordinal) && Animator.StringToHash(name.Substring(prefix.Length)) == mShortNameHash;
        }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public class Animator : Behaviour
    {
        // A state is taken as this long (seconds of game time at speed 1) unless the controller gives its clip's length.
        private const float StateLength = 1f;

        private static bool sHooked;

        private readonly Dictionary<int, float> mFloats = new Dictionary<int, float>();
        private readonly Dictionary<int, int> mInts = new Dictionary<int, int>();
        private readonly Dictionary<int, bool> mBools = new Dictionary<int, bool>();
        private int mStateHash;
        private float mNormalizedTime;
        private int mLastAdvancedFrame = -1;

        public float speed = 1f;
        public bool applyRootMotion;
        public RuntimeAnimatorController runtimeAnimatorController;

        public Animator()
        {
            if (!sHooked)
            {
                sHooked = true;
                Engine.FrameEndHook += AdvanceAll;
            }
        }

        // Animator state and parameter names are hashed with CRC-32 of their UTF-8 bytes.
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in Encoding.UTF8.GetBytes(name ?? ""))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1u) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
                }
            }
            return unchecked((int)~crc);
        }

        public void Play(string stateName)
        {
            Play(StringToHash(stateName), -1, float.NegativeInfinity);
        }

        public void Play(string stateName, int layer)
        {
            Play(StringToHash(stateName), layer, float.NegativeInfinity);
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            Play(StringToHash(stateName), layer, normalizedTime);
        }

        public void Play(int stateNameHash)
        {
            Play(stateNameHash, -1, float.NegativeInfinity);
        }

        public void Play(int stateNameHash, int layer)
        {
            Play(stateNameHash, layer, float.NegativeInfinity);
        }

        // Without a normalized time, playing the state already playing goes on from where it is; another state starts at 0.
        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            if (float.IsNegativeInfinity(normalizedTime))
            {
                if (stateNameHash == mStateHash)
                {
                    return;
                }
                normalizedTime = 0f;
            }
            mStateHash = stateNameHash;
            mNormalizedTime = normalizedTime;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(mStateHash, mNormalizedTime);
        }

        public void SetBool(string name, bool value)
        {
            mBools[StringToHash(name)] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            return mBools.TryGetValue(StringToHash(name), out value) && value;
        }

        public void SetFloat(string name, float value)
        {
            mFloats[StringToHash(name)] = value;
        }

        public float GetFloat(string name)
        {
            float value;
            return mFloats.TryGetValue(StringToHash(name), out value) ? value : 0f;
        }

        public void SetInteger(string name, int value)
        {
            int id = StringToHash(name);
            int old;
            bool changed = !mInts.TryGetValue(id, out old) || old != value;
            mInts[id] = value;
            int state;
            if (changed && runtimeAnimatorController != null
                && runtimeAnimatorController.mIntTransitions.TryGetValue(new KeyValuePair<int, int>(id, value), out state))
            {
                Play(state, -1, 0f);
            }
        }

        public int GetInteger(string name)
        {
            int value;
            return mInts.TryGetValue(StringToHash(name), out value) ? value : 0;
        }

        // No transition consumes a trigger here: it stays set until reset.
        public void SetTrigger(string name)
        {
            SetTrigger(StringToHash(name));
        }

        public void SetTrigger(int id)
        {
            mBools[id] = true;
        }

        public void ResetTrigger(string name)
        {
            ResetTrigger(StringToHash(name));
        }

        public void ResetTrigger(int id)
        {
            mBools[id] = false;
        }

        public void StopPlayback()
        {
        }

        public void SetLookAtWeight(float weight)
        {
        }

        public void SetLookAtPosition(Vector3 lookAtPosition)
        {
        }

        public void SetIKPositionWeight(AvatarIKGoal goal, float value)
        {
        }

        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition)
        {
        }

        public void SetIKRotationWeight(AvatarIKGoal goal, float value)
        {
        }

        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation)
        {
        }

        // Enabled animators on active objects advance their state's time once a frame.
        private static void AdvanceAll()
        {
            int frame = Time.frameCount;
            float delta = Time.deltaTime;
            foreach (Animator animator in Engine.Live<Animator>())
            {
                if (animator.enabled && animator.mLastAdvancedFrame != frame)
                {
                    animator.mLastAdvancedFrame = frame;
                    float length;
                    if (animator.runtimeAnimatorController == null || !animator.runtimeAnimatorController.mLengths.TryGetValue(animator.mStateHash, out length))
                    {
                        length = StateLength;
                    }
                    animator.mNormalizedTime += delta * animator.speed / length;
                }
            }
        }
    }
}
