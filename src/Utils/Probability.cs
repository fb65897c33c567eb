using System.Collections.Generic;

namespace Utils
{
    /// <summary>
    /// A weighted random draw: Set gives each index a weight, GetNextIndex draws an index with a
    /// chance proportional to its weight (UnityEngine.Random, so seeding it repeats the draws).
    /// </summary>
    public class Probability
    {
        private readonly List<int> mIndices = new List<int>();
        private readonly List<int> mWeights = new List<int>();
        private int mTotalWeight;

        /// <summary>Replaces the weights: key = index, value = weight (0 or less is never drawn).</summary>
        public void Set(Dictionary<int, int> aWeights)
        {
            mIndices.Clear();
            mWeights.Clear();
            mTotalWeight = 0;
            foreach (KeyValuePair<int, int> item in aWeights)
            {
                if (item.Value > 0)
                {
                    mIndices.Add(item.Key);
                    mWeights.Add(item.Value);
                    mTotalWeight += item.Value;
                }
            }
        }

        /// <summary>A drawn index, or -1 when no index has a weight.</summary>
        public int GetNextIndex()
        {
            if (mTotalWeight <= 0)
            {
                return -1;
            }
            int draw = UnityEngine.Random.Range(0, mTotalWeight);
            for (int i = 0; i < mIndices.Count; i++)
            {
                draw -= mWeights[i];
                if (draw < 0)
                {
                    return mIndices[i];
                }
            }
            return mIndices[mIndices.Count - 1];
        }
    }
}
