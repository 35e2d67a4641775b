using UnityEngine;

namespace Ad
{
    /// <summary>
    /// The UI camera's view of FairyGUI's world: one unit per GRoot unit, y up from GRoot's top-left.
    /// </summary>
    public static class AdCamera
    {
        /// <summary>
        /// A world position to Unity screen pixels (origin bottom-left).
        /// </summary>
        public static Vector3 CvtPos2Screen(Vector3 worldPos)
        {
            Vector2 pix = UnitCvtUtil.FairyGUISize2ActualPix(worldPos);
            return new Vector3(pix.x, Screen.height + pix.y, 0);
        }
    }
}
