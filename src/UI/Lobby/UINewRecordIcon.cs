/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby
{
    /// <summary>
    /// Shows a record's piece count and rotation flag. PlayNewRecord hides the icon, shows it again
    /// 1.5 seconds later with a particle effect and transition, and removes the effect 3 seconds
    /// after that.
    /// </summary>
    public class UINewRecordIcon : GComponent
    {
        public Controller ctrlRotate;
        public GTextField lblPieceCnt;
        public GGraph gpEffectHolder;
        public Transition tlNewRecord;
        public const string URL = "ui://37b09f24es7n4v";

        /// <summary>
        /// Effect prefab shared by all instances and loaded once.
        /// </summary>
        private static GameObject prefabUI;
        private GoWrapper _wrapper;

        public static UINewRecordIcon CreateInstance()
        {
            return (UINewRecordIcon)UIPackage.CreateObject("Lobby", "NewRecordIcon");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlRotate = GetController("ctrlRotate");
            lblPieceCnt = (GTextField)GetChild("lblPieceCnt");
            gpEffectHolder = (GGraph)GetChild("gpEffectHolder");
            tlNewRecord = GetTransition("tlNewRecord");
        }

        public override void Dispose()
        {
            CloseEffect();
            // Remove both pending callbacks so they cannot run on a disposed component.
            Timers.inst.Remove(OnPlayNewRecord);
            Timers.inst.Remove(OnDelayRemoveEffect);
            base.Dispose();
        }

        public void SetRecordInfo(GamePlayRecordInfo info)
        {
            if (info == null)
                Hide();
            else
            {
                visible = true;
                lblPieceCnt.text = string.Format("[color=#b14f00,#6e1f00]{0}[/color]", PieceCntUtil.Piece2String(info.cnt));
                // A rotating record selects page 0, otherwise page 1. Page 2 is used by Hide.
                ctrlRotate.selectedIndex = info.rotate ? 0 : 1;
            }
        }

        public void Hide()
        {
            // Hide changes only the controller page and leaves visible as it is.
            ctrlRotate.selectedIndex = 2;
        }

        public void PlayNewRecord()
        {
            InitEffectPrefab();

            visible = false;
            // Repeat 1 runs OnPlayNewRecord once, after 1.5 seconds.
            Timers.inst.Add(1.5f, 1, OnPlayNewRecord);
        }

        private void OnPlayNewRecord(object param)
        {
            visible = true;

            // CloseEffect nulls _wrapper, so each play builds a new wrapper around the new
            // instance.
            CloseEffect();
            GameObject go = GameObject.Instantiate(prefabUI);
            go.transform.localScale = new Vector3(100, 100, 1);

            if (_wrapper == null)
            {
                _wrapper = new GoWrapper(go);
                gpEffectHolder.SetNativeObject(_wrapper);
            }

            tlNewRecord.Play();
            // The effect is removed 3 seconds later. The transition is left running.
            Timers.inst.Add(3.0f, 1, OnDelayRemoveEffect);
        }

        private void OnDelayRemoveEffect(object param)
        {
            CloseEffect();
        }

        private void InitEffectPrefab()
        {
            if (prefabUI != null)
                return;

            prefabUI = Resources.Load<GameObject>("Prefabs/NewRecord_FX");
        }

        private void CloseEffect()
        {
            if (_wrapper != null)
            {
                _wrapper.Dispose();
                _wrapper = null;
            }
        }
    }
}
