/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;

namespace UI.Common
{
    public class CommonBinder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(UIItemWrapper.URL, typeof(UIItemWrapper));
        }
    }
}
