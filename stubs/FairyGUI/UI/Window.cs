// Stand-in for FairyGUI's Window: a component around a contentPane, shown on GRoot; OnInit runs on the first show.
namespace FairyGUI
{
    public class Window : GComponent
    {
        GComponent _contentPane;
        bool _inited;

        public bool modal;

        public Window()
        {
            onAddedToStage.Add(() =>
            {
                if (!_inited) Init();
                if (isShowing) DoShowAnimation();
            });
            onRemovedFromStage.Add(() => OnHide());
        }

        /// <summary>The frame component; the window takes its size.</summary>
        public GComponent contentPane
        {
            get => _contentPane;
            set
            {
                if (_contentPane == value) return;
                if (_contentPane != null) RemoveChild(_contentPane);
                _contentPane = value;
                if (value == null) return;
                AddChildAt(value, 0);
                SetSize(value.width, value.height);
            }
        }

        public bool isShowing => parent != null;

        public void Show() { GRoot.inst.ShowWindow(this); }
        public void Hide() { if (isShowing) DoHideAnimation(); }
        public void HideImmediately() { GRoot.inst.HideWindowImmediately(this); }
        public void BringToFront() { GRoot.inst.BringToFront(this); }
        public void MakeFullScreen() { SetSize(GRoot.inst.width, GRoot.inst.height); }

        public void Init()
        {
            if (_inited) return;
            _inited = true;
            OnInit();
        }

        protected virtual void OnInit() { }
        protected virtual void OnShown() { }
        protected virtual void OnHide() { }
        protected virtual void DoShowAnimation() { OnShown(); }
        protected virtual void DoHideAnimation() { HideImmediately(); }
    }
}
