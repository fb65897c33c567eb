// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredFloat (plug-in): holds the plain float value, no encryption.
using System;
using Newtonsoft.Json;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>A float that converts to and from the plain type; saved as the plain value.</summary>
    [Serializable]
    [JsonConverter(typeof(ObscuredJsonConverter))]
    public struct ObscuredFloat
    {
        [SerializeField]
        private float hiddenValue;

        private ObscuredFloat(float value)
        {
            hiddenValue = value;
        }

        public static implicit operator ObscuredFloat(float value)
        {
            return new ObscuredFloat(value);
        }

        public static implicit operator float(ObscuredFloat value)
        {
            return value.hiddenValue;
        }

        public static ObscuredFloat operator ++(ObscuredFloat input)
        {
            return new ObscuredFloat(input.hiddenValue + 1);
        }

        public static ObscuredFloat operator --(ObscuredFloat input)
        {
            return new ObscuredFloat(input.hiddenValue - 1);
        }

        public static bool operator ==(ObscuredFloat a, ObscuredFloat b)
        {
            return a.hiddenValue == b.hiddenValue;
        }

        public static bool operator !=(ObscuredFloat a, ObscuredFloat b)
        {
            return a.hiddenValue != b.hiddenValue;
        }

        public bool Equals(ObscuredFloat other)
        {
            return hiddenValue.Equals(other.hiddenValue);
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredFloat && Equals((ObscuredFloat)obj);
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
