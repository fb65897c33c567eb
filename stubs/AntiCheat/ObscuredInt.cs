// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredInt (plug-in): holds the plain int value, no encryption.
using System;
using Newtonsoft.Json;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>A int that converts to and from the plain type; saved as the plain value.</summary>
    [Serializable]
    [JsonConverter(typeof(ObscuredJsonConverter))]
    public struct ObscuredInt
    {
        [SerializeField]
        private int hiddenValue;

        private ObscuredInt(int value)
        {
            hiddenValue = value;
        }

        public static implicit operator ObscuredInt(int value)
        {
            return new ObscuredInt(value);
        }

        public static implicit operator int(ObscuredInt value)
        {
            return value.hiddenValue;
        }

        public static ObscuredInt operator ++(ObscuredInt input)
        {
            return new ObscuredInt(input.hiddenValue + 1);
        }

        public static ObscuredInt operator --(ObscuredInt input)
        {
            return new ObscuredInt(input.hiddenValue - 1);
        }

        public static bool operator ==(ObscuredInt a, ObscuredInt b)
        {
            return a.hiddenValue == b.hiddenValue;
        }

        public static bool operator !=(ObscuredInt a, ObscuredInt b)
        {
            return a.hiddenValue != b.hiddenValue;
        }

        public bool Equals(ObscuredInt other)
        {
            return hiddenValue.Equals(other.hiddenValue);
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredInt && Equals((ObscuredInt)obj);
        }

        public override int GetHashCode()
        {
            return hiddenValue.GetHashCode();
        }

        public override string ToString()
        {
            return hiddenValue.ToString();
        }
    }
}
