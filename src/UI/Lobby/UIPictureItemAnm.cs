/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby
{
    /// <summary>
    /// Wrapper around a picture tile of the picture wall that flies in from below the first time
    /// it is added.
    /// </summary>
    public class UIPictureItemAnm : GComponent, IWrapperItem
    {
        public UIPictureItem comPicture;
        public UIPictureScreenProbe comProbe;
        public Transition tlFlyIn;
        public Transition tlFlyOut;
        public const string URL = "ui://37b09f24lbpcanm";

        public static Vector2Int STAND_SIZE = new Vector2Int(273, 273);
        private bool _anmPlayed;

        public static UIPictureItemAnm CreateInstance()
        {
            return (UIPictureItemAnm)UIPackage.CreateObject("Lobby", "PictureItemAnm");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            comPicture = (UIPictureItem)GetChild("comPicture");
            comProbe = (UIPictureScreenProbe)GetChild("comProbe");
            tlFlyIn = GetTransition("tlFlyIn");
            tlFlyOut = GetTransition("tlFlyOut");
        }

        public void Init(int pictureId)
        {
            comPicture.Init(pictureId);
        }

        public void DelayFlyOut(float dur)
        {
            tlFlyOut.SetValue("endValue", 0, GRoot.inst.height);
            if (dur == 0f)
                tlFlyOut.Play();
            else
                tlFlyOut.Play(1, dur, null);
        }

        public GObject obj
        {
            get { return this; }
        }

        /// <summary>
        /// The fly-in plays once per instance, while the wall's entry animation is on.
        /// </summary>
        public void OnAdd2Wrapper()
        {
            if (_anmPlayed || !UIAnmCfg.pictureItemAnm)
                return;

            tlFlyIn.SetValue("beginValue", 0, GRoot.inst.height);
            tlFlyIn.Play();
            _anmPlayed = true;
        }

        public void OnRemovedWrapper()
        {
            Dispose();
        }
    }
}
