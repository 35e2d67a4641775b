/// <summary>
/// UI package name strings; each constant's value equals its field name.
/// </summary>
public static class UIPackageName
{
    public const string Preload = "Preload";
    public const string Common = "Common";
    public const string Lobby = "Lobby";
    public const string GamePlay = "GamePlay";
}
