/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    /// <summary>
    /// A picture's brief icon.
    /// </summary>
    public class UIPictureBriefItem : GComponent
    {
        public GLoader ldrIcon;
        public const string URL = "ui://37b09f24fwbrief";

        public static UIPictureBriefItem CreateInstance()
        {
            return (UIPictureBriefItem)UIPackage.CreateObject("Lobby", "PictureBriefItem");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            ldrIcon = (GLoader)GetChild("ldrIcon");
        }

        public void Init(PictureInfo info)
        {
            ldrIcon.url = GameDataUtil.IconPicker(info, false);
        }
    }
}
