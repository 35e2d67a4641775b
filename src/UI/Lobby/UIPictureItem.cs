/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    /// <summary>
    /// Picture tile. ctrlState: 0 locked with its coin price, 1 owned, 2 passed, 3 the finished
    /// entry, 4 the more entry. Owned and passed pictures show their last record.
    /// </summary>
    public class UIPictureItem : GComponent
    {
        public Controller ctrlState;
        public GComponent comIcon;
        public GTextField lblCoin;
        public UINewRecordIcon comRecord;
        public UIPictureItemMark comPictureMark;
        public const string URL = "ui://37b09f24lbpcitm";

        /// <summary>
        /// -1 means the tile shows no picture. Switch2Finish and Switch2More set it, and
        /// OnPictureStateChange then skips refreshing, so a message cannot overwrite the finished
        /// or more page.
        /// </summary>
        private int _pictureId = -1;
        /// <summary>
        /// When set, page 2 is chosen whatever the ownership is. Init clears it and Switch2Passed
        /// sets it, so reusing a tile through Init drops the passed look.
        /// </summary>
        private bool _passed;

        public static UIPictureItem CreateInstance()
        {
            return (UIPictureItem)UIPackage.CreateObject("Lobby", "PictureItem");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlState = GetController("ctrlState");
            comIcon = (GComponent)GetChild("comIcon");
            lblCoin = (GTextField)GetChild("lblCoin");
            comRecord = (UINewRecordIcon)GetChild("comRecord");
            comPictureMark = (UIPictureItemMark)GetChild("comPictureMark");
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();

            // An unlock or a finished game changes the tile's state in place.
            Message.AddListener(MsgType.LOBBY_MY_PICTURE_APPEND, OnPictureStateChange);
            Message.AddListener(MsgType.LOBBY_UPDATE_PICTURE_STATE, OnPictureStateChange);
        }

        public override void Dispose()
        {
            // Removes the two listeners added in ConstructFromResource, so a disposed tile is not
            // refreshed by later messages.
            Message.RemoveListener(MsgType.LOBBY_UPDATE_PICTURE_STATE, OnPictureStateChange);
            Message.RemoveListener(MsgType.LOBBY_MY_PICTURE_APPEND, OnPictureStateChange);
            base.Dispose();
        }

        public int pictureId
        {
            get { return _pictureId; }
        }

        public void Init(int pictureId)
        {
            _pictureId = pictureId;
            _passed = false;
            RefreshInfo();
        }

        /// <summary>
        /// idx and pos are not used; this behaves exactly like Init.
        /// </summary>
        public void Switch2Mine(int pictureId, int idx, int pos)
        {
            Init(pictureId);
        }

        public void Switch2Passed(int pictureId, int idx)
        {
            _pictureId = pictureId;
            _passed = true;
            RefreshInfo();
        }

        /// <summary>
        /// Only the page changes: the icon, coin text, badge and record set by an earlier
        /// RefreshInfo stay on the tile underneath.
        /// </summary>
        public void Switch2Finish()
        {
            _pictureId = -1;
            ctrlState.selectedIndex = 3;
        }

        public void Switch2More()
        {
            _pictureId = -1;
            ctrlState.selectedIndex = 4;
        }

        public void PlayLit()
        {
            // The tile is refreshed first so the record shown is current before the new-record
            // animation plays.
            RefreshInfo();
            comRecord.PlayNewRecord();
        }

        public void RefreshInfo()
        {
            // When the model has no info for the id, the tile is left exactly as it was.
            PictureInfo info = GameModel.inst.FetchPictureInfo(_pictureId);
            if (info == null)
                return;
            comIcon.icon = GameDataUtil.IconPicker(info, false);
            lblCoin.text = info.coin.ToString();
            comPictureMark.InitInfo(_pictureId);
            // Page choice, for example: a passed tile gives 2; otherwise an achieved picture gives
            // 1 and an unachieved one gives 0, which shows the coin price.
            if (_passed)
                ctrlState.selectedIndex = 2;
            else
                ctrlState.selectedIndex = GameDataUtil.HasAchievePicture(_pictureId) ? 1 : 0;
            // Only a locked tile hides the record; pages 1 and 2 show the picture's last record.
            if (ctrlState.selectedIndex == 0)
                comRecord.Hide();
            else
                comRecord.SetRecordInfo(RecordModel.inst.FetchLastRecordInfo(_pictureId));
        }

        private void OnPictureStateChange(object obj)
        {
            if (_pictureId != -1)
                RefreshInfo();
        }
    }
}
