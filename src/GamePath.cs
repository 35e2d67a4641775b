/// <summary>
/// Server roots, chosen by GameModel.InitCfgInfo from the built-in catalogue; each ends with "/".
/// </summary>
public class GamePath
{
    public const string NAME_MY_PICTURE_FILE = "my_pictures.json";

    public static string IMG_RES_ROOT_URL = string.Empty;
    public static string API_ROOT_URL = string.Empty;
    public static string STORY_TXT_ROOT_URL = string.Empty;

    public static string ILLUSTRATION_URL_ROOT
    {
        get { return IMG_RES_ROOT_URL + "Illustrate/"; }
    }
}
