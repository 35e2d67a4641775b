/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    /// <summary>
    /// Unlock effect laid over a picture tile; one is shown at a time.
    /// </summary>
    public class UIUnlockEffectCom : GComponent
    {
        public Transition tlUnlock;
        public const string URL = "ui://37b09f24lbunlck";

        private static UIUnlockEffectCom _effect;

        public static UIUnlockEffectCom CreateInstance()
        {
            return (UIUnlockEffectCom)UIPackage.CreateObject("Lobby", "UnlockEffectCom");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            tlUnlock = GetTransition("tlUnlock");
        }

        public static void PlayOn(GComponent holder)
        {
            CloseEffect();
            _effect = CreateInstance();
            _effect.SetSize(holder.width, holder.height);
            holder.AddChild(_effect);
            _effect.tlUnlock.Play();
        }

        public static void CloseEffect()
        {
            if (_effect == null)
                return;
            _effect.Dispose();
            _effect = null;
        }
    }
}
