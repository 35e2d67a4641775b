/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using System.Collections.Generic;

namespace UI.Lobby
{
    /// <summary>
    /// List frame that shows either the in-progress pictures or the passed pictures. InitMyPackages
    /// and InitMyPass swap both the id source and the item renderer.
    /// </summary>
    public class UIMyPictureFrame : GComponent
    {
        public GList lstPackages;
        public const string URL = "ui://37b09f24k0ib5q";

        /// <summary>
        /// Ids behind the current list. Set by either Init method and cleared on Dispose.
        /// </summary>
        private List<int> _lstMyPictureId;
        /// <summary>
        /// True while the frame is in passed mode.
        /// </summary>
        private bool _isPass;

        public static UIMyPictureFrame CreateInstance()
        {
            return (UIMyPictureFrame)UIPackage.CreateObject("Lobby", "MyPictureFrame");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            lstPackages = (GList)GetChild("lstPackages");
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();

        }

        public override void Dispose()
        {
            _lstMyPictureId = null;
            base.Dispose();
        }

        public void InitMyPackages()
        {
            _isPass = false;
            _lstMyPictureId = GameModel.inst.FetchGoingPictures();
            // The renderer is assigned before numItems, because setting numItems renders items
            // through it.
            lstPackages.itemRenderer = OnPictureRender;
            // Two extra slots follow the pictures. With Count 3 there are 5 items: indices 0 to 2
            // are pictures, 3 is finish and 4 is more.
            lstPackages.numItems = _lstMyPictureId.Count + 2;
            lstPackages.ResizeToFit(lstPackages.numItems);
        }

        public void InitMyPass()
        {
            _isPass = true;
            _lstMyPictureId = RecordModel.inst.FetchPassList();
            lstPackages.itemRenderer = OnPassRender;
            // Passed mode has no extra slots.
            lstPackages.numItems = _lstMyPictureId.Count;
            lstPackages.ResizeToFit(lstPackages.numItems);
        }

        internal void OnBackClick()
        {

        }

        private void OnPictureRender(int index, GObject item)
        {
            UIPictureItem ui = item as UIPictureItem;

            // Indices below Count are pictures. The index equal to Count is the finish slot, and
            // anything above is the more slot.
            if (index < _lstMyPictureId.Count)
            {
                ui.Switch2Mine(_lstMyPictureId[index], index, 0);
            }
            else if (index == _lstMyPictureId.Count)
            {
                ui.Switch2Finish();
            }
            else
            {
                ui.Switch2More();
            }
        }

        private void OnPassRender(int index, GObject item)
        {
            UIPictureItem ui = item as UIPictureItem;
            // Each index maps directly to a passed picture id.
            ui.Switch2Passed(_lstMyPictureId[index], index);
        }
    }
}
