/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using System;
using System.Collections.Generic;
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby
{
    /// <summary>
    /// Row of picture tiles with one selected. Clicking another tile selects it; clicking the
    /// selected one reports the click. The selected picture's icon is kept for the shadow.
    /// </summary>
    public class UIPicturePage : GComponent
    {
        public GList lstPicture;
        public const string URL = "ui://37b09f24lbpcpag";

        /// <summary>
        /// OnSltChanged gets the newly selected picture id and OnPictureClick gets the id of a
        /// click on the already selected tile. OnShadowTexUpdate fires once texCached holds the
        /// selected picture's icon.
        /// </summary>
        public Action<int> OnSltChanged;
        public Action<int> OnPictureClick;
        public Action OnShadowTexUpdate;

        public NTexture texCached { get; private set; }

        private IList<int> _lstPictures = new List<int>();
        /// <summary>
        /// Index into _lstPictures of the selected tile, -1 until Slt first runs.
        /// </summary>
        private int _sltIdx = -1;

        public static UIPicturePage CreateInstance()
        {
            return (UIPicturePage)UIPackage.CreateObject("Lobby", "PicturePage");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            lstPicture = (GList)GetChild("lstPicture");
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();

            lstPicture.itemRenderer = OnPictureRender;
            lstPicture.onClickItem.Add(OnItemClick);
        }

        public override void Dispose()
        {
            // The callbacks are cleared so the owner is no longer reached after the page is gone.
            OnSltChanged = null;
            OnPictureClick = null;
            OnShadowTexUpdate = null;
            base.Dispose();
        }

        public void SetPictures(IList<int> lstPictures, int sltId)
        {
            _lstPictures = lstPictures;
            _sltIdx = -1;
            // Setting numItems makes the list render the tiles through OnPictureRender.
            lstPicture.numItems = lstPictures.Count;
            // The selection falls back to the first tile when sltId is not in the list. For
            // example, with [7, 9, 12], sltId 9 selects index 1 and sltId 5 selects index 0.
            Slt(Math.Max(0, lstPictures.IndexOf(sltId)));
        }

        public void Scroll2Picture(int pictureId)
        {
            // Ids not in the list are ignored. A match is fully selected, so OnSltChanged fires
            // and a shadow load starts.
            int idx = _lstPictures.IndexOf(pictureId);
            if (idx != -1)
                Slt(idx);
        }

        public void PlayUnlock(int pictureId)
        {
            UIPictureItem item = FetchItem(pictureId);
            // Nothing plays when no current child shows the picture. Otherwise the tile is
            // refreshed to its unlocked state, then the single shared unlock effect is laid over
            // it.
            if (item == null)
                return;
            item.RefreshInfo();
            UIUnlockEffectCom.PlayOn(item);
        }

        public void PlayLit(int pictureId)
        {
            UIPictureItem item = FetchItem(pictureId);
            if (item != null)
                item.PlayLit();
        }

        /// <summary>
        /// The tile's area in global coordinates, or the page's when the picture is not shown.
        /// </summary>
        public Rect CalPictureRect(int pictureId)
        {
            GObject obj = FetchItem(pictureId);
            if (obj == null)
                obj = this;
            Vector2 min = obj.LocalToGlobal(Vector2.zero);
            Vector2 max = obj.LocalToGlobal(new Vector2(obj.width, obj.height));
            return Rect.MinMaxRect(min.x, min.y, max.x, max.y);
        }

        private UIPictureItem FetchItem(int pictureId)
        {
            // Searches only the list's current child objects and returns the first tile whose
            // pictureId matches.
            for (int i = 0; i < lstPicture.numChildren; i++)
            {
                UIPictureItem item = lstPicture.GetChildAt(i) as UIPictureItem;
                if (item != null && item.pictureId == pictureId)
                    return item;
            }
            return null;
        }

        private void OnPictureRender(int index, GObject item)
        {
            (item as UIPictureItem).Init(_lstPictures[index]);
        }

        private void OnItemClick(EventContext context)
        {
            // The child's index is used as the picture index. The range check drops clicks on
            // children beyond the picture count.
            int idx = lstPicture.GetChildIndex(context.data as GObject);
            if (idx < 0 || idx >= _lstPictures.Count)
                return;
            // The first click on a tile selects it, and a second click on the same tile reports
            // it.
            if (idx == _sltIdx)
            {
                if (OnPictureClick != null)
                    OnPictureClick(_lstPictures[idx]);
            }
            else
            {
                Slt(idx);
            }
        }

        private void Slt(int idx)
        {
            // Order matters. The index is stored before the callbacks, so a shadow load from this
            // call compares against it. The list view and the shared GameSltInfo are updated,
            // OnSltChanged fires, and only then does the shadow load start, so the texture always
            // arrives after the selection notice.
            _sltIdx = idx;
            lstPicture.selectedIndex = idx;
            lstPicture.ScrollToView(idx, true);
            GameSltInfo.pictureIdx = idx;
            GameSltInfo.CurPictureScreenPos = idx;
            int pictureId = _lstPictures[idx];
            if (OnSltChanged != null)
                OnSltChanged(pictureId);
            LoadShadowTex(pictureId);
        }

        /// <summary>
        /// A load that ends after the page is gone or another picture is selected is dropped.
        /// </summary>
        private void LoadShadowTex(int pictureId)
        {
            PictureInfo info = GameModel.inst.FetchPictureInfo(pictureId);
            if (info == null)
                return;
            JigsawAssetBroker.FetchIconTexAsync(GameDataUtil.IconPicker(info, false), (Texture2D tex) =>
            {
                // For example, picture A is selected and its load starts, then B is selected. When
                // A's texture arrives, _lstPictures[_sltIdx] is B, so it is dropped and texCached
                // keeps its older value.
                if (isDisposed || tex == null || _sltIdx == -1 || _lstPictures[_sltIdx] != pictureId)
                    return;
                texCached = new NTexture(tex);
                if (OnShadowTexUpdate != null)
                    OnShadowTexUpdate();
            });
        }
    }
}
