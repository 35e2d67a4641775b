/// <summary>
/// Whether newly added pack and picture tiles play their fly-in; walls turn it on while filling.
/// </summary>
public static class UIAnmCfg
{
    public static bool packItemAnm;
    public static bool pictureItemAnm;
}
