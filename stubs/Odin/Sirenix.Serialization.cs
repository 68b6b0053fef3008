// Stand-in for Odin Serializer (Sirenix.Serialization): the serialization calls the game makes, handed on to Newtonsoft.Json with type names.
using System;
using System.Text;
using Newtonsoft.Json;

namespace Sirenix.Serialization
{
    /// <summary>Formats Odin writes.</summary>
    public enum DataFormat
    {
        Binary = 0,
        JSON = 1,
        Nodes = 2,
    }

    /// <summary>Makes Odin serialize a member Unity would not.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class OdinSerializeAttribute : Attribute
    {
    }

    /// <summary>Odin's per-type serializer base.</summary>
    public abstract class Serializer
    {
    }

    /// <summary>
    /// Serializes values to bytes and back. Every format is written as UTF-8 JSON with type names,
    /// so a value reads back as the type it was written as.
    /// </summary>
    public static class SerializationUtility
    {
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            PreserveReferencesHandling = PreserveReferencesHandling.Objects,
            Converters = { new UnityObjectReferenceConverter() },
        };

        /// <summary>
        /// Odin writes a Unity object only through an external reference resolver; with none given,
        /// as in these calls, the reference is written as null and reads back as null.
        /// </summary>
        private sealed class UnityObjectReferenceConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) => typeof(UnityEngine.Object).IsAssignableFrom(objectType);

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => writer.WriteNull();

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                reader.Skip();
                return null;
            }
        }

        public static byte[] SerializeValue<T>(T value, DataFormat format)
        {
            string json = JsonConvert.SerializeObject(new Box<T> { Value = value }, settings);
            return Encoding.UTF8.GetBytes(json);
        }

        public static T DeserializeValue<T>(byte[] bytes, DataFormat format)
        {
            if (bytes == null || bytes.Length == 0)
            {
                return default;
            }
            Box<T> box = JsonConvert.DeserializeObject<Box<T>>(Encoding.UTF8.GetString(bytes), settings);
            return box == null ? default : box.Value;
        }

        public static byte[] SerializeValueWeak(object value, DataFormat format)
        {
            return SerializeValue(value, format);
        }

        public static object DeserializeValueWeak(byte[] bytes, DataFormat format)
        {
            return DeserializeValue<object>(bytes, format);
        }

        /// <summary>Written as Odin's binary format would be; read back with <see cref="Deserialize{T}"/>.</summary>
        public static byte[] Serialize<T>(T value)
        {
            return SerializeValue(value, DataFormat.Binary);
        }

        public static T Deserialize<T>(byte[] bytes)
        {
            return DeserializeValue<T>(bytes, DataFormat.Binary);
        }

        /// <summary>A deep copy made by writing and reading back.</summary>
        public static object CreateCopy(object obj)
        {
            if (obj == null)
            {
                return null;
            }
            if (obj is string || obj.GetType().IsPrimitive || obj is UnityEngine.Object)
            {
                return obj;
            }
            byte[] bytes = SerializeValueWeak(obj, DataFormat.Binary);
            return DeserializeValueWeak(bytes, DataFormat.Binary);
        }

        private sealed class Box<T>
        {
            public T Value;
        }
    }

    /// <summary>Unity-aware helpers of the serializer.</summary>
    public static class UnitySerializationUtility
    {
        /// <summary>True when the reference is missing or points at a destroyed engine object.</summary>
        public static bool GuessIfUnityObjectIsDestroyed(UnityEngine.Object obj)
        {
            return obj == null;
        }
    }
}

namespace Sirenix.Serialization.Utilities
{
    /// <summary>Engine object helpers of the serializer.</summary>
    public static class UnityExtensions
    {
        /// <summary>True for a missing reference or a destroyed engine object.</summary>
        public static bool SafeIsUnityNull(this UnityEngine.Object obj)
        {
            return obj == null;
        }
    }
}
