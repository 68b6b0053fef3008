// Stand-in for the Unity engine (UnityEngine.JsonUtility): JSON of serialized fields, handing on to Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    /// <summary>JSON as the engine's serializer sees objects: public and [SerializeField] fields, no properties; engine objects by instance id.</summary>
    public static class JsonUtility
    {
        private sealed class FieldsResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                List<MemberInfo> members = new List<MemberInfo>();
                Stack<Type> chain = new Stack<Type>();
                for (Type t = objectType; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
                {
                    chain.Push(t);
                }
                foreach (Type t in chain)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (Cloner.IsSerialized(f))
                        {
                            members.Add(f);
                        }
                    }
                }
                return members;
            }

            internal List<MemberInfo> Members(Type objectType)
            {
                return GetSerializableMembers(objectType);
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = true;
                p.Writable = true;
                return p;
            }

            protected override JsonContract CreateContract(Type objectType)
            {
                if (typeof(Object).IsAssignableFrom(objectType))
                {
                    return CreateObjectContract(objectType);
                }
                // Types that are not engine objects get Newtonsoft's default contracts, so a
                // Dictionary field is written as a JSON object and an array or list passed at the
                // top level becomes a JSON array. Unity's JsonUtility skips dictionary fields and
                // does not serialize a top-level array.
                return base.CreateContract(objectType);
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                JsonObjectContract c = base.CreateObjectContract(objectType);
                if (typeof(ISerializationCallbackReceiver).IsAssignableFrom(objectType))
                {
                    c.OnSerializingCallbacks.Add((o, ctx) => ((ISerializationCallbackReceiver)o).OnBeforeSerialize());
                    c.OnDeserializedCallbacks.Add((o, ctx) => ((ISerializationCallbackReceiver)o).OnAfterDeserialize());
                }
                return c;
            }
        }

        /// <summary>Engine objects inside the graph are written as {"instanceID": n} and read back from the live objects.</summary>
        private sealed class ObjectReferenceConverter : JsonConverter
        {
            public object Root;

            public override bool CanConvert(Type objectType)
            {
                return typeof(Object).IsAssignableFrom(objectType);
            }

            public override bool CanWrite => true;

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                if (ReferenceEquals(value, Root))
                {
                    Root = null;
                    JObject fields = new JObject();
                    foreach (MemberInfo m in ((FieldsResolver)serializer.ContractResolver).Members(value.GetType()))
                    {
                        FieldInfo f = (FieldInfo)m;
                        object v = f.GetValue(value);
                        fields[f.Name] = v == null ? JValue.CreateNull() : JToken.FromObject(v, serializer);
                    }
                    fields.WriteTo(writer);
                    return;
                }
                writer.WriteStartObject();
                writer.WritePropertyName("instanceID");
                writer.WriteValue(value is Object o && o != null ? o.GetInstanceID() : 0);
                writer.WriteEndObject();
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.Null)
                {
                    return null;
                }
                JObject obj = JObject.Load(reader);
                int id = obj.Value<int?>("instanceID") ?? 0;
                if (id == 0)
                {
                    return null;
                }
                return Engine.AllObjects.FirstOrDefault(o => o.GetInstanceID() == id && objectType.IsInstanceOfType(o));
            }
        }

        /// <summary>
        /// ReferenceLoopHandling.Ignore silently drops any field that would loop back to an object
        /// already being written. Unity's serializer has no such check for plain serializable
        /// classes and only stops at its fixed nesting-depth limit.
        /// </summary>
        private static JsonSerializerSettings Settings(object root)
        {
            return new JsonSerializerSettings
            {
                ContractResolver = new FieldsResolver(),
                Converters = { new ObjectReferenceConverter { Root = root } },
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                ObjectCreationHandling = ObjectCreationHandling.Replace
            };
        }

        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null)
            {
                return string.Empty;
            }
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, Settings(obj));
        }

        public static T FromJson<T>(string json)
        {
            return (T)FromJson(json, typeof(T));
        }

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            if (type == null)
            {
                throw new ArgumentNullException(nameof(type));
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            }
            try
            {
                return JsonConvert.DeserializeObject(json, type, Settings(null));
            }
            catch (JsonException e)
            {
                // The engine reports bad JSON as an ArgumentException.
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json))
            {
                return;
            }
            if (objectToOverwrite == null)
            {
                throw new ArgumentNullException(nameof(objectToOverwrite));
            }
            JsonSerializerSettings settings = Settings(null);
            settings.ObjectCreationHandling = ObjectCreationHandling.Replace;
            if (objectToOverwrite is Object)
            {
                JsonSerializer serializer = JsonSerializer.Create(settings);
                // Malformed JSON throws Newtonsoft's JsonReaderException here, and from
                // PopulateObject below, without the ArgumentException wrapping that FromJson
                // applies. Unity reports a parse error from FromJsonOverwrite as an
                // ArgumentException as well.
                JObject data = JObject.Parse(json);
                foreach (MemberInfo m in ((FieldsResolver)serializer.ContractResolver).Members(objectToOverwrite.GetType()))
                {
                    FieldInfo f = (FieldInfo)m;
                    if (data.TryGetValue(f.Name, out JToken token))
                    {
                        f.SetValue(objectToOverwrite, token.ToObject(f.FieldType, serializer));
                    }
                }
                return;
            }
            JsonConvert.PopulateObject(json, objectToOverwrite, settings);
        }
    }
}
