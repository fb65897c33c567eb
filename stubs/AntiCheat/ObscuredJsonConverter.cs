// Stand-in for CodeStage Anti-Cheat Toolkit (plug-in): lets Newtonsoft.Json save the Obscured types as their plain values.
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>Writes an Obscured value as the plain JSON value and reads it back from one.</summary>
    internal sealed class ObscuredJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(ObscuredInt) || objectType == typeof(ObscuredLong)
                || objectType == typeof(ObscuredFloat) || objectType == typeof(ObscuredBool)
                || objectType == typeof(ObscuredString) || objectType == typeof(ObscuredVector3);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
            }
            else if (value is ObscuredInt)
            {
                writer.WriteValue((int)(ObscuredInt)value);
            }
            else if (value is ObscuredLong)
            {
                writer.WriteValue((long)(ObscuredLong)value);
            }
            else if (value is ObscuredFloat)
            {
                writer.WriteValue((float)(ObscuredFloat)value);
            }
            else if (value is ObscuredBool)
            {
                writer.WriteValue((bool)(ObscuredBool)value);
            }
            else if (value is ObscuredString)
            {
                writer.WriteValue((string)(ObscuredString)value);
            }
            else
            {
                Vector3 v = (ObscuredVector3)value;
                writer.WriteStartObject();
                writer.WritePropertyName("x");
                writer.WriteValue(v.x);
                writer.WritePropertyName("y");
                writer.WriteValue(v.y);
                writer.WritePropertyName("z");
                writer.WriteValue(v.z);
                writer.WriteEndObject();
            }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            JToken token = JToken.Load(reader);
            bool empty = token.Type == JTokenType.Null || token.Type == JTokenType.Undefined;
            if (objectType == typeof(ObscuredString))
            {
                return empty ? null : (ObscuredString)token.ToObject<string>();
            }
            if (empty)
            {
                return Activator.CreateInstance(objectType);
            }
            if (objectType == typeof(ObscuredInt))
            {
                return (ObscuredInt)token.ToObject<int>();
            }
            if (objectType == typeof(ObscuredLong))
            {
                return (ObscuredLong)token.ToObject<long>();
            }
            if (objectType == typeof(ObscuredFloat))
            {
                return (ObscuredFloat)token.ToObject<float>();
            }
            if (objectType == typeof(ObscuredBool))
            {
                return (ObscuredBool)token.ToObject<bool>();
            }
            JObject o = (JObject)token;
            return (ObscuredVector3)new Vector3(
                o.Value<float?>("x") ?? 0f, o.Value<float?>("y") ?? 0f, o.Value<float?>("z") ?? 0f);
        }
    }
}
