/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;

namespace UI.Preload
{
    public class PreloadBinder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(UIPreloadFrame.URL, typeof(UIPreloadFrame));
        }
    }
}
