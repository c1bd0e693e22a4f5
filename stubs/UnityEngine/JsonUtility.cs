// Stands in for Unity's UnityEngine.JsonUtility: JSON of an object's serialized fields (public
// ones not [NonSerialized], and private ones marked [SerializeField]), through Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    /// <summary>Turns objects into JSON and back, fields only, as Unity does.</summary>
    public static class JsonUtility
    {
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldsResolver(),
            Formatting = Formatting.None,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        /// <summary>The object's serialized fields as compact JSON.</summary>
        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj, settings);

        /// <summary>A new T from JSON.</summary>
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        /// <summary>A new object of the type from JSON.</summary>
        public static object FromJson(string json, Type type) => JsonConvert.DeserializeObject(json, type, settings);

        /// <summary>Gives Newtonsoft the fields that Unity would serialize, base types' first.</summary>
        private sealed class FieldsResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                List<Type> types = new List<Type>();
                for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType)
                {
                    types.Insert(0, t);
                }

                List<MemberInfo> members = new List<MemberInfo>();
                foreach (Type t in types)
                {
                    foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        bool marked = field.IsDefined(typeof(SerializeField)) || field.IsDefined(typeof(SerializeReference));
                        bool serialized = field.IsPublic ? !field.IsDefined(typeof(NonSerializedAttribute)) : marked;
                        if (serialized && !typeof(Delegate).IsAssignableFrom(field.FieldType))
                        {
                            members.Add(field);
                        }
                    }
                }

                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                property.Writable = true;
                return property;
            }
        }
    }
}
