/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Common
{
    /// <summary>
    /// Invisible area that marks a viewport; rectViewPort is the area it covers in global
    /// coordinates.
    /// </summary>
    public class UIViewRectCom : GComponent
    {
        public const string URL = "ui://5cmn0000lbvwrct";

        public static UIViewRectCom CreateInstance()
        {
            return (UIViewRectCom)UIPackage.CreateObject("Common", "ViewRectCom");
        }

        public Rect rectViewPort
        {
            get
            {
                Vector2 min = LocalToGlobal(Vector2.zero);
                Vector2 max = LocalToGlobal(new Vector2(width, height));
                return Rect.MinMaxRect(min.x, min.y, max.x, max.y);
            }
        }
    }
}
