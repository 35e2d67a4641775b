/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;

namespace UI.Lobby
{
    /// <summary>
    /// Maps the URL of each Lobby package item to the class that extends it. FairyGUI then builds
    /// that class instead of a plain component whenever the item is created, whether on its own or
    /// as a child of another component.
    /// </summary>
    public class LobbyBinder
    {
        /// <summary>
        /// Must run before any Lobby window or item is created. PackWindow, RateUsWindow,
        /// StoryWindow and SubscriptionWindow take their contentPane with as; without the mapping
        /// they get null and fail on their first field access. Direct casts, like the one in
        /// UIViewRectCom.CreateInstance, throw instead. The calls are independent of each other, so
        /// their order does not matter.
        /// </summary>
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(UIAchieveCoinFrame.URL, typeof(UIAchieveCoinFrame));
            UIObjectFactory.SetPackageItemExtension(UIAdaptTitle.URL, typeof(UIAdaptTitle));
            UIObjectFactory.SetPackageItemExtension(UIAuthInfoCom.URL, typeof(UIAuthInfoCom));
            UIObjectFactory.SetPackageItemExtension(UIAutoVideoCoinFrame.URL, typeof(UIAutoVideoCoinFrame));
            UIObjectFactory.SetPackageItemExtension(UIBuyCoinBtn.URL, typeof(UIBuyCoinBtn));
            UIObjectFactory.SetPackageItemExtension(UIBuyCoinFrame.URL, typeof(UIBuyCoinFrame));
            UIObjectFactory.SetPackageItemExtension(UICoinFlyInFrame.URL, typeof(UICoinFlyInFrame));
            UIObjectFactory.SetPackageItemExtension(UIConfirmFrame.URL, typeof(UIConfirmFrame));
            UIObjectFactory.SetPackageItemExtension(UIDailyFreeFrame.URL, typeof(UIDailyFreeFrame));
            UIObjectFactory.SetPackageItemExtension(UIDailyPackCvtFrame.URL, typeof(UIDailyPackCvtFrame));
            UIObjectFactory.SetPackageItemExtension(UIDailyPackUnlockFrame.URL, typeof(UIDailyPackUnlockFrame));
            UIObjectFactory.SetPackageItemExtension(UIEditorIcon.URL, typeof(UIEditorIcon));
            UIObjectFactory.SetPackageItemExtension(UIFullGuideFrame.URL, typeof(UIFullGuideFrame));
            UIObjectFactory.SetPackageItemExtension(UIFullLoadingFrame.URL, typeof(UIFullLoadingFrame));
            UIObjectFactory.SetPackageItemExtension(UIGameTitleBar.URL, typeof(UIGameTitleBar));
            UIObjectFactory.SetPackageItemExtension(UIGuidePieceOp.URL, typeof(UIGuidePieceOp));
            UIObjectFactory.SetPackageItemExtension(UIGuidePopCom.URL, typeof(UIGuidePopCom));
            // PackWindow.OnPackRender takes each list cell as UIItemWrapper with as; without this
            // line the wrapper is null and SetSize throws.
            UIObjectFactory.SetPackageItemExtension(UIItemWrapper.URL, typeof(UIItemWrapper));
            UIObjectFactory.SetPackageItemExtension(UILobbyScrollProbe.URL, typeof(UILobbyScrollProbe));
            UIObjectFactory.SetPackageItemExtension(UILobbyThemeWall.URL, typeof(UILobbyThemeWall));
            UIObjectFactory.SetPackageItemExtension(UIMineItem.URL, typeof(UIMineItem));
            UIObjectFactory.SetPackageItemExtension(UIMyCoinCom.URL, typeof(UIMyCoinCom));
            UIObjectFactory.SetPackageItemExtension(UIMyPictureFrame.URL, typeof(UIMyPictureFrame));
            UIObjectFactory.SetPackageItemExtension(UINativeAdItem.URL, typeof(UINativeAdItem));
            UIObjectFactory.SetPackageItemExtension(UINewMark.URL, typeof(UINewMark));
            UIObjectFactory.SetPackageItemExtension(UINewRecordIcon.URL, typeof(UINewRecordIcon));
            UIObjectFactory.SetPackageItemExtension(UIOneMoreTimeAchieveFrame.URL, typeof(UIOneMoreTimeAchieveFrame));
            // The content of PackWindow, whose OnInit reaches the title bar, the pack list and the
            // fade timelines through it.
            UIObjectFactory.SetPackageItemExtension(UIPackFrame.URL, typeof(UIPackFrame));
            UIObjectFactory.SetPackageItemExtension(UIPackItem.URL, typeof(UIPackItem));
            // The pack tile that PackWindow.FetchPackItem creates after a cell's delay and that
            // OnPackRender re-initialises when the cell is reused.
            UIObjectFactory.SetPackageItemExtension(UIPackItemAnm.URL, typeof(UIPackItemAnm));
            UIObjectFactory.SetPackageItemExtension(UIPackItemMark.URL, typeof(UIPackItemMark));
            UIObjectFactory.SetPackageItemExtension(UIPackList.URL, typeof(UIPackList));
            UIObjectFactory.SetPackageItemExtension(UIPictureBriefItem.URL, typeof(UIPictureBriefItem));
            UIObjectFactory.SetPackageItemExtension(UIPictureFrame.URL, typeof(UIPictureFrame));
            UIObjectFactory.SetPackageItemExtension(UIPictureItem.URL, typeof(UIPictureItem));
            UIObjectFactory.SetPackageItemExtension(UIPictureItemAnm.URL, typeof(UIPictureItemAnm));
            UIObjectFactory.SetPackageItemExtension(UIPictureItemMark.URL, typeof(UIPictureItemMark));
            UIObjectFactory.SetPackageItemExtension(UIPictureOpFrame.URL, typeof(UIPictureOpFrame));
            UIObjectFactory.SetPackageItemExtension(UIPictureOpInfoFrame.URL, typeof(UIPictureOpInfoFrame));
            UIObjectFactory.SetPackageItemExtension(UIPicturePage.URL, typeof(UIPicturePage));
            UIObjectFactory.SetPackageItemExtension(UIPictureScreenProbe.URL, typeof(UIPictureScreenProbe));
            UIObjectFactory.SetPackageItemExtension(UIPictureUnlockCom.URL, typeof(UIPictureUnlockCom));
            UIObjectFactory.SetPackageItemExtension(UIPieceSltSlider.URL, typeof(UIPieceSltSlider));
            // The content of RateUsWindow: the five star buttons, the ctrlStar controller, and the
            // rate and later buttons.
            UIObjectFactory.SetPackageItemExtension(UIRateUsFrame.URL, typeof(UIRateUsFrame));
            UIObjectFactory.SetPackageItemExtension(UISSBtnPurpleLite.URL, typeof(UISSBtnPurpleLite));
            UIObjectFactory.SetPackageItemExtension(UISltPieceBtn.URL, typeof(UISltPieceBtn));
            UIObjectFactory.SetPackageItemExtension(UISltPieceBtnOld.URL, typeof(UISltPieceBtnOld));
            UIObjectFactory.SetPackageItemExtension(UISplitPictureCom.URL, typeof(UISplitPictureCom));
            // The content of StoryWindow, with the picture, the story label and the ctrlState that
            // switches to page 1 once the text is loaded.
            UIObjectFactory.SetPackageItemExtension(UIStoryFrame.URL, typeof(UIStoryFrame));
            // Each plan button of SubscriptionWindow. Its ctrlIap index selects the product in
            // arrIapId that a click purchases.
            UIObjectFactory.SetPackageItemExtension(UISubscprtionBtn.URL, typeof(UISubscprtionBtn));
            UIObjectFactory.SetPackageItemExtension(UISubscprtionTestBtn.URL, typeof(UISubscprtionTestBtn));
            UIObjectFactory.SetPackageItemExtension(UISubscriptionDecCom.URL, typeof(UISubscriptionDecCom));
            // The content of SubscriptionWindow, holding the three plan buttons, the description
            // and expiry labels, and the close button.
            UIObjectFactory.SetPackageItemExtension(UISubscriptionFrame.URL, typeof(UISubscriptionFrame));
            UIObjectFactory.SetPackageItemExtension(UITagsCom.URL, typeof(UITagsCom));
            UIObjectFactory.SetPackageItemExtension(UITagsComHolder.URL, typeof(UITagsComHolder));
            UIObjectFactory.SetPackageItemExtension(UITextScrollBar.URL, typeof(UITextScrollBar));
            UIObjectFactory.SetPackageItemExtension(UIThemeDetailItem.URL, typeof(UIThemeDetailItem));
            UIObjectFactory.SetPackageItemExtension(UIThemeFrame.URL, typeof(UIThemeFrame));
            UIObjectFactory.SetPackageItemExtension(UIThemeIcon.URL, typeof(UIThemeIcon));
            UIObjectFactory.SetPackageItemExtension(UIThemeListFrame.URL, typeof(UIThemeListFrame));
            UIObjectFactory.SetPackageItemExtension(UIUnlockEffectCom.URL, typeof(UIUnlockEffectCom));
            UIObjectFactory.SetPackageItemExtension(UIVIPOffSub.URL, typeof(UIVIPOffSub));
            // Items not listed here, or in CommonBinder and GamePlayBinder for their own packages,
            // are created as the plain FairyGUI class of their kind.
            UIObjectFactory.SetPackageItemExtension(UIWindowBgImg.URL, typeof(UIWindowBgImg));
        }
    }
}
