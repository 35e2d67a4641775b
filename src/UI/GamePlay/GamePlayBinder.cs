/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;

namespace UI.GamePlay
{
    public class GamePlayBinder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(UIPlayOpBar.URL, typeof(UIPlayOpBar));
        }
    }
}
