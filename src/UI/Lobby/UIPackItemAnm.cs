/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby
{
    /// <summary>
    /// Wraps a UIPackItem with fly-in and fly-out transitions. Its IWrapperItem hooks play the
    /// fly-in when the item is added and dispose it when it is removed.
    /// </summary>
    public class UIPackItemAnm : GComponent, IWrapperItem
    {
        public UIPackItem itemPack;
        public Transition tlFlyIn;
        public Transition tlFlyOut;
        public const string URL = "ui://37b09f24ijwfwfd";

        public static Vector2Int STAND_SIZE = new Vector2Int(273, 220);
        private int _idxItem;
        /// <summary>
        /// Ensures the fly-in plays at most once per instance.
        /// </summary>
        private bool _anmPlayed;

        public static UIPackItemAnm CreateInstance()
        {
            return (UIPackItemAnm)UIPackage.CreateObject("Lobby", "PackItemAnm");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            itemPack = (UIPackItem)GetChild("itemPack");
            tlFlyIn = GetTransition("tlFlyIn");
            tlFlyOut = GetTransition("tlFlyOut");
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();

        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public void Init(int packId, int theme, int idx, int pos)
        {
            _idxItem = idx;
            itemPack.InitPackInfo(packId, theme, idx, pos);
        }

        public void DelayFlyOut(float dur)
        {
            // The first value of the fly-out's endValue is set to the root height, so the target
            // follows the current screen height.
            tlFlyOut.SetValue("endValue", 0, GRoot.inst.height);
            // A duration of 0 plays at once. Any other value is passed as the play delay, with one
            // play.
            if (dur == 0f)
                tlFlyOut.Play();
            else
                tlFlyOut.Play(1, dur, null);
        }

        public GObject obj
        {
            get { return this; }
        }

        public void OnAdd2Wrapper()
        {
            // Skip when the animation has already played or the config turns pack item animation
            // off.
            if (_anmPlayed || !UIAnmCfg.packItemAnm)
                return;

            tlFlyIn.SetValue("beginValue", 0, GRoot.inst.height);
            tlFlyIn.Play();
            _anmPlayed = true;
        }

        public void OnRemovedWrapper()
        {
            // Removal disposes the item, so it cannot be added again.
            Dispose();
        }
    }
}
