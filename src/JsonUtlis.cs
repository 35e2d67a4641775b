using System;
using System.Collections.Generic;
using System.Globalization;
using LitJson;

/// <summary>
/// Dictionary to JSON object and back with LitJson; keys are written as strings and converted
/// back to the key type (e.g. uint ids) when read.
/// </summary>
public static class JsonUtlis
{
    public static Dictionary<K, V> JsonToDic<K, V>(string json)
    {
        Dictionary<K, V> dic = new Dictionary<K, V>();
        if (string.IsNullOrEmpty(json))
            return dic;
        foreach (KeyValuePair<string, V> kv in JsonMapper.ToObject<Dictionary<string, V>>(json))
            dic.Add((K)Convert.ChangeType(kv.Key, typeof(K), CultureInfo.InvariantCulture), kv.Value);
        return dic;
    }

    public static string DicToJson<K, V>(Dictionary<K, V> dic)
    {
        return JsonMapper.ToJson(dic);
    }
}
