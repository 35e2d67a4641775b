using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

namespace UI.Lobby
{
    /// <summary>
    /// Base of the lobby probes: each tick marks which probes are inside the loader viewport.
    /// </summary>
    public class UIInScreenProbe : GComponent
    {
        public static Rect RectViewPort;

        protected static readonly List<UIInScreenProbe> _lstProbe = new List<UIInScreenProbe>();

        protected bool _inScreen;

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            _lstProbe.Add(this);
        }

        public override void Dispose()
        {
            _lstProbe.Remove(this);
            base.Dispose();
        }

        public static void OnCheckTimeTicker()
        {
            foreach (UIInScreenProbe probe in _lstProbe)
                probe._inScreen = probe.InRect(RectViewPort);
        }

        /// <summary>
        /// True when the probe is shown and overlaps the given global rectangle.
        /// </summary>
        protected bool InRect(Rect view)
        {
            if (!onStage)
                return false;
            Vector2 min = LocalToGlobal(Vector2.zero);
            Vector2 max = LocalToGlobal(new Vector2(width, height));
            return min.x < view.xMax && max.x > view.xMin && min.y < view.yMax && max.y > view.yMin;
        }
    }
}
