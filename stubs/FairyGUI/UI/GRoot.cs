// Stand-in for FairyGUI's GRoot: the top of the UI tree (720x1280 design size), holding windows and the modal layer.
namespace FairyGUI
{
    public class GRoot : GComponent
    {
        static GRoot _inst;
        public static GRoot inst => _inst ??= new GRoot();

        GGraph _modalLayer;

        GRoot()
        {
            name = "GRoot";
            SetSize(720, 1280);
        }

        /// <summary>The shade under the top modal window.</summary>
        public GGraph modalLayer
        {
            get
            {
                if (_modalLayer == null)
                {
                    _modalLayer = new GGraph { name = "modalLayer" };
                    _modalLayer.SetSize(width, height);
                }
                return _modalLayer;
            }
        }

        public Window GetTopWindow()
        {
            for (int i = numChildren - 1; i >= 0; i--)
                if (GetChildAt(i) is Window w) return w;
            return null;
        }

        public override GObject AddChildAt(GObject child, int index)
        {
            base.AddChildAt(child, index);
            if (child is Window) AdjustModalLayer();
            return child;
        }

        public override GObject RemoveChildAt(int index, bool dispose = false)
        {
            GObject child = base.RemoveChildAt(index, dispose);
            if (child is Window) AdjustModalLayer();
            return child;
        }

        /// <summary>Puts the modal layer just under the topmost modal window, or removes it.</summary>
        void AdjustModalLayer()
        {
            for (int i = numChildren - 1; i >= 0; i--)
            {
                if (GetChildAt(i) is Window w && w.modal)
                {
                    if (modalLayer.parent == null) AddChildAt(modalLayer, i);
                    else SetChildIndex(modalLayer, GetChildIndex(w) - (GetChildIndex(modalLayer) < GetChildIndex(w) ? 1 : 0));
                    return;
                }
            }
            if (_modalLayer != null && _modalLayer.parent != null) RemoveChild(_modalLayer);
        }
    }
}
