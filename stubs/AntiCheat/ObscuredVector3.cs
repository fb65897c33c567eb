// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredVector3 (plug-in): holds the plain Vector3 value, no encryption.
using System;
using Newtonsoft.Json;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>A Vector3 that converts to and from the plain type; kept as three floats so any formatter can save it.</summary>
    [Serializable]
    [JsonConverter(typeof(ObscuredJsonConverter))]
    public struct ObscuredVector3
    {
        [SerializeField]
        private float x;
        [SerializeField]
        private float y;
        [SerializeField]
        private float z;

        private ObscuredVector3(Vector3 value)
        {
            x = value.x;
            y = value.y;
            z = value.z;
        }

        public static implicit operator ObscuredVector3(Vector3 value)
        {
            return new ObscuredVector3(value);
        }

        public static implicit operator Vector3(ObscuredVector3 value)
        {
            return new Vector3(value.x, value.y, value.z);
        }

        public static bool operator ==(ObscuredVector3 a, ObscuredVector3 b)
        {
            return (Vector3)a == (Vector3)b;
        }

        public static bool operator !=(ObscuredVector3 a, ObscuredVector3 b)
        {
            return (Vector3)a != (Vector3)b;
        }

        public bool Equals(ObscuredVector3 other)
        {
            return x.Equals(other.x) && y.Equals(other.y) && z.Equals(other.z);
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredVector3 && Equals((ObscuredVector3)obj);
        }

        public override int GetHashCode()
        {
            return ((Vector3)this).GetHashCode();
        }

        public override string ToString()
        {
            return ((Vector3)this).ToString();
        }
    }
}
