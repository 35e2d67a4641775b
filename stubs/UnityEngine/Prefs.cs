// Stand-in for Unity's PlayerPrefs (JSON in <persistentDataPath>/prefs.json) and JsonUtility (Unity's field rules over Newtonsoft.Json).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> _data;
        static string _file;

        // Re-read whenever persistentDataPath points elsewhere.
        static Dictionary<string, object> Data
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, "prefs.json");
                if (_data != null && file == _file) return _data;
                _file = file;
                _data = new Dictionary<string, object>();
                if (File.Exists(file))
                    foreach (var p in JObject.Parse(File.ReadAllText(file)).Properties())
                        _data[p.Name] = p.Value.Type == JTokenType.Integer ? (int)p.Value : (object)(string)p.Value;
                return _data;
            }
        }

        static T Get<T>(string key, T defaultValue) => Data.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
        /// <summary>
        /// Each Set rewrites prefs.json at once here, whereas Unity keeps changes in memory and
        /// writes them to disk only on PlayerPrefs.Save or when the application quits.
        /// </summary>
        static void Set(string key, object value) { Data[key] = value; Save(); }

        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static bool HasKey(string key) => Data.ContainsKey(key);
        public static void DeleteKey(string key) { if (Data.Remove(key)) Save(); }
        static void Save() => File.WriteAllText(_file, JsonConvert.SerializeObject(Data, Formatting.Indented));
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerSettings _settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityFieldResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        public static string ToJson(object obj) => obj == null ? "" : JsonConvert.SerializeObject(obj, _settings);

        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json)) return default;
            // Unity's FromJson throws an ArgumentException for a type derived from
            // UnityEngine.Object; this stub has no such check and creates any type, using a
            // non-public constructor if that is the only one.
            var obj = (T)Activator.CreateInstance(typeof(T), true);
            FromJsonOverwrite(json, obj);
            return obj;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json)) return;
            try { JsonConvert.PopulateObject(json, objectToOverwrite, _settings); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message, e); }
        }

        // Unity's rules: public or [SerializeField] instance fields (base class first) whose type Unity serializes; properties and dictionaries never.
        class UnityFieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var types = new List<Type>();
                for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType) types.Insert(0, t);
                var list = new List<MemberInfo>();
                foreach (Type t in types)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && Serializable(f.FieldType, true))
                            list.Add(f);
                return list;
            }

            static bool Serializable(Type t, bool allowList)
            {
                if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
                if (typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t)) return false;
                if (t.IsArray) return allowList && t.GetArrayRank() == 1 && Serializable(t.GetElementType(), false);
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return allowList && Serializable(t.GetGenericArguments()[0], false);
                return t.IsDefined(typeof(SerializableAttribute), false) && !typeof(IEnumerable).IsAssignableFrom(t) && t.Namespace?.StartsWith("System") != true;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                p.ValueProvider = new NullAsEmpty(p.ValueProvider, ((FieldInfo)member).FieldType);
                return p;
            }

            protected override JsonContract CreateContract(Type objectType) =>
                objectType.IsPrimitive || objectType.IsEnum || objectType == typeof(string) || objectType.IsArray
                || (objectType.IsGenericType && objectType.GetGenericTypeDefinition() == typeof(List<>))
                    ? base.CreateContract(objectType) : CreateObjectContract(objectType);
        }

        // Unity writes a null string as "", a null list as [] and a null class as its defaults.
        class NullAsEmpty : IValueProvider
        {
            readonly IValueProvider _inner;
            readonly Type _type;
            public NullAsEmpty(IValueProvider inner, Type type) { _inner = inner; _type = type; }
            public void SetValue(object target, object value) => _inner.SetValue(target, value);
            public object GetValue(object target) =>
                _inner.GetValue(target) ?? (_type == typeof(string) ? "" : _type.IsArray ? Array.CreateInstance(_type.GetElementType(), 0) : Activator.CreateInstance(_type, true));
        }
    }
}
