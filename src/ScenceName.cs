/// <summary>
/// Scene name strings; each constant's value equals its field name.
/// </summary>
public static class ScenceName
{
    public const string Preload = "Preload";
    public const string Lobby = "Lobby";
    public const string JigsawPark = "JigsawPark";
}
