/*
 * Holds legendary-mode progress as two indexes and three byte arrays in one serializable struct,
 * and exposes each through a property that reads or writes the struct field directly. The struct
 * is held in a field, so setters change it in place. Arrays are handed out by reference, so
 * changing a returned array changes the stored data. Until set, the indexes are 0 and the arrays
 * null.
 */
using System;

namespace ss
{
    public class LegendaryProgressionData
    {
        /// <summary>
        /// Marked Serializable, unlike the enclosing class.
        /// </summary>
        [Serializable]
        public struct LegendaryProgressData
        {
            public int pIndexOf_LastUnlockedLegendaryModeSet;
            public int pIndexOf_LastUnlockedLegendaryModeSetItem;

            public byte[] pLegendaryModeProgressionDataWin;
            public byte[] pLegendaryModeProgressionData;
            public byte[] pLegendaryModeSetReward;
        }

        /// <summary>
        /// Starts as the struct's default value, since the constructor sets nothing.
        /// </summary>
        private LegendaryProgressData _legendaryProgressData;

        public LegendaryProgressionData()
        {

        }
        
        public int pIndexOf_LastUnlockedLegendaryModeSet
        {
            get { return _legendaryProgressData.pIndexOf_LastUnlockedLegendaryModeSet; }
            set { _legendaryProgressData.pIndexOf_LastUnlockedLegendaryModeSet = value; }
        }

        public int pIndexOf_LastUnlockedLegendaryModeSetItem
        {
            get { return _legendaryProgressData.pIndexOf_LastUnlockedLegendaryModeSetItem; }
            set { _legendaryProgressData.pIndexOf_LastUnlockedLegendaryModeSetItem = value; }
        }

        public byte[] pLegendaryModeProgressionDataWin
        {
            get
            {
                return _legendaryProgressData.pLegendaryModeProgressionDataWin;
            }
            set
            {
                _legendaryProgressData.pLegendaryModeProgressionDataWin = value;
            }
        }

        public byte[] pLegendaryModeProgressionData
        {
            get
            {
                return _legendaryProgressData.pLegendaryModeProgressionData;
            }
            set
            {
                _legendaryProgressData.pLegendaryModeProgressionData = value;
            }
        }

        public byte[] pLegendaryModeSetReward
        {
            get
            {
                return _legendaryProgressData.pLegendaryModeSetReward;
            }
            set
            {
                _legendaryProgressData.pLegendaryModeSetReward = value;
            }
        }
    }
}
