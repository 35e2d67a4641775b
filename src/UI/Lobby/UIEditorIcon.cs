/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;

namespace UI.Lobby
{
    /// <summary>
    /// Editor's-pick badge on the editor collection tile.
    /// </summary>
    public class UIEditorIcon : GComponent
    {
        public const string URL = "ui://37b09f24lbedicn";

        public static UIEditorIcon CreateInstance()
        {
            return (UIEditorIcon)UIPackage.CreateObject("Lobby", "EditorIcon");
        }
    }
}
