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
                if (!_inited)
                {
                    _inited = true;
                    OnInit();
                }
                if (isShowing) OnShown();
            });
        }

        /// <summary>The frame component; the window takes its size.</summary>
        public GComponent contentPane
        {
            get => _contentPane;
            set
            {
                _contentPane = value;
                AddChildAt(value, 0);
                SetSize(value.width, value.height);
            }
        }

        public bool isShowing => parent != null;

        public void Show() { GRoot.inst.AddChild(this); }
        public void Hide() { if (parent == GRoot.inst) GRoot.inst.RemoveChild(this); }

        protected virtual void OnInit() { }
        protected virtual void OnShown() { }
    }
}
