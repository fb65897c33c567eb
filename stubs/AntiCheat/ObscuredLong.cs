// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredLong (plug-in): holds the plain long value, no encryption.
using System;
using Newtonsoft.Json;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>A long that converts to and from the plain type; saved as the plain value.</summary>
    [Serializable]
    [JsonConverter(typeof(ObscuredJsonConverter))]
    public struct ObscuredLong
    {
        [SerializeField]
        private long hiddenValue;

        private ObscuredLong(long value)
        {
            hiddenValue = value;
        }

        public static implicit operator ObscuredLong(long value)
        {
            return new ObscuredLong(value);
        }

        public static implicit operator long(ObscuredLong value)
        {
            return value.hiddenValue;
        }

        public static ObscuredLong operator ++(ObscuredLong input)
        {
            return new ObscuredLong(input.hiddenValue + 1);
        }

        public static ObscuredLong operator --(ObscuredLong input)
        {
            return new ObscuredLong(input.hiddenValue - 1);
        }

        public static bool operator ==(ObscuredLong a, ObscuredLong b)
        {
            return a.hiddenValue == b.hiddenValue;
        }

        public static bool operator !=(ObscuredLong a, ObscuredLong b)
        {
            return a.hiddenValue != b.hiddenValue;
        }

        public bool Equals(ObscuredLong other)
        {
            return hiddenValue.Equals(other.hiddenValue);
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredLong && Equals((ObscuredLong)obj);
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
