/// <summary>
/// String constants holding each language's own display name. Being const, the values are copied
/// into calling code at compile time, so changing one requires rebuilding those callers.
/// </summary>
public static class LangueName
{
    public const string en_US = "English";
    public const string zh_CN = "简体中文";
    public const string zh_TW = "繁體中文";
    public const string pt = "Português";
    public const string ru = "русский язык";
    public const string ja = "日本語";
    public const string es = "Español";
    public const string ko = "한국어";
    public const string id = "Indonesia";
    public const string de = "Deutsche";
}
