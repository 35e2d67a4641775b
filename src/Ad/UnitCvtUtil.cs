using FairyGUI;
using UnityEngine;

namespace Ad
{
    /// <summary>
    /// Converts between FairyGUI units, screen pixels and the density-independent pixels native views use.
    /// </summary>
    public static class UnitCvtUtil
    {
        private const float DP_PER_INCH = 160f;

        /// <summary>
        /// Unity's screen origin is the bottom-left; native views count from the top-left.
        /// </summary>
        public static Vector3 UnityScreenPos2Native(Vector3 pos)
        {
            return new Vector3(pos.x, Screen.height - pos.y, pos.z);
        }

        /// <summary>
        /// GRoot's design width spans the screen's width.
        /// </summary>
        public static Vector2 FairyGUISize2ActualPix(Vector2 size)
        {
            return size * (Screen.width / GRoot.inst.width);
        }

        public static Vector2Int Size2DP(Vector2 pix)
        {
            float k = DP_PER_INCH / Screen.dpi;
            return new Vector2Int(Mathf.RoundToInt(pix.x * k), Mathf.RoundToInt(pix.y * k));
        }
    }
}
