using System.Collections.Generic;

/// <summary>
/// ISO 639-1 language codes (with the region where the script differs) for the codes that
/// LangueName lists; an unknown code falls back to English.
/// </summary>
public static class LangueCode
{
    static readonly Dictionary<string, string> _dicIso = new Dictionary<string, string>
    {
        { "en_US", "en" }, { "zh_CN", "zh-CN" }, { "zh_TW", "zh-TW" }, { "pt", "pt" }, { "ru", "ru" },
        { "ja", "ja" }, { "es", "es" }, { "ko", "ko" }, { "id", "id" }, { "de", "de" },
    };

    public static string Code2Iso(string code)
    {
        string iso;
        return _dicIso.TryGetValue(code, out iso) ? iso : "en";
    }
}
