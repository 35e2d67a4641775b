/// <summary>
/// Names of the JSON answers under GamePath.API_ROOT_URL; the product-wide ones carry the PID.
/// </summary>
public class RmtJsonNameUtil
{
    public static int PID;

    public static string ThemesBrief { get { return "brief_" + PID + ".json"; } }
    public static string HomePage { get { return "home_" + PID + ".json"; } }
    public static string Billboard { get { return "billboard_" + PID + ".json"; } }

    public static string PictureSet(int packId) { return "album/" + packId + ".json"; }
    public static string ThemeDetails(int themeId) { return "label/" + themeId + ".json"; }
    public static string VirtualPack(int id) { return "virtual/" + id + ".json"; }
}
