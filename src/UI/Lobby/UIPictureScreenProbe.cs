/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using System.Collections.Generic;
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby
{
    /// <summary>
    /// Probe on a pack, picture or collection tile: reports the tile's impression once when it
    /// comes into view, and gives its position on the home page.
    /// </summary>
    public class UIPictureScreenProbe : UIInScreenProbe
    {
        public const string URL = "ui://37b09f24lbpcprb";

        public static new Rect RectViewPort;

        public bool InHomePage;

        /// <summary>
        /// Order on screen among the home page tiles, top to bottom and left to right.
        /// </summary>
        public int ScreenPos { get; private set; }

        private PictureInfo _picture;
        private int _packId;
        private int _themeId;
        private int _idx;
        private bool _hasItem;
        private bool _reported;

        public static UIPictureScreenProbe CreateInstance()
        {
            return (UIPictureScreenProbe)UIPackage.CreateObject("Lobby", "PictureScreenProbe");
        }

        public void ResetPack(int packId, int themeId, int idx, int pos)
        {
            Reset(null, packId, themeId, idx, pos);
        }

        public void ResetPicture(PictureInfo info, int packId, int themeId, int idx, int pos)
        {
            Reset(info, packId, themeId, idx, pos);
            _hasItem = info != null;
        }

        /// <summary>
        /// Collection tiles take a home page position but have no impression.
        /// </summary>
        public void ResetMine()
        {
            _hasItem = false;
            _picture = null;
        }

        private void Reset(PictureInfo info, int packId, int themeId, int idx, int pos)
        {
            _picture = info;
            _packId = packId;
            _themeId = themeId;
            _idx = idx;
            ScreenPos = pos;
            _hasItem = true;
            _reported = false;
        }

        /// <summary>
        /// Reports each probe that is in the loader viewport and in the picture viewport, once per
        /// item it was reset with.
        /// </summary>
        public static void OnCheckImpression()
        {
            foreach (UIInScreenProbe item in _lstProbe.ToArray())
            {
                UIPictureScreenProbe probe = item as UIPictureScreenProbe;
                if (probe == null || !probe._hasItem || probe._reported || !probe._inScreen || !probe.InRect(RectViewPort))
                    continue;
                probe._reported = true;
                if (probe._picture != null)
                    AnalysticsUtil.CollectPictureImpression(probe._picture.id, probe._themeId, probe._packId, probe._idx,
                        GameSltInfo.CurScreenName, probe.ScreenPos, probe._picture);
                else
                    AnalysticsUtil.CollectPackImpression(probe._packId, probe._themeId, probe._idx,
                        GameSltInfo.CurScreenName, probe.ScreenPos);
            }
        }

        public static void SortProbes()
        {
            List<UIPictureScreenProbe> lst = new List<UIPictureScreenProbe>();
            foreach (UIInScreenProbe item in _lstProbe)
            {
                UIPictureScreenProbe probe = item as UIPictureScreenProbe;
                if (probe != null && probe.InHomePage && probe.onStage)
                    lst.Add(probe);
            }
            lst.Sort((a, b) =>
            {
                Vector2 pa = a.LocalToGlobal(Vector2.zero);
                Vector2 pb = b.LocalToGlobal(Vector2.zero);
                return pa.y != pb.y ? pa.y.CompareTo(pb.y) : pa.x.CompareTo(pb.x);
            });
            for (int i = 0; i < lst.Count; i++)
                lst[i].ScreenPos = i;
        }
    }
}
