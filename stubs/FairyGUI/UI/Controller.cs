// Stand-in for FairyGUI's Controller: a page index (pages named by index); setting selectedIndex fires onChanged.
using System;

namespace FairyGUI
{
    public class Controller
    {
        readonly int _pageCount;
        int _selectedIndex;
        EventListener _onChanged;

        public string name;
        public GComponent parent { get; internal set; }

        public Controller(string name, int pageCount)
        {
            this.name = name;
            _pageCount = pageCount;
        }

        public EventListener onChanged => _onChanged ??= new EventListener(this, "onChanged");

        public int pageCount => _pageCount;

        public int selectedIndex
        {
            get => _selectedIndex;
            set
            {
                if (_selectedIndex == value) return;
                SetSelectedIndex(value);
                _onChanged?.Call();
            }
        }

        /// <summary>Changes the page without firing onChanged.</summary>
        public void SetSelectedIndex(int value)
        {
            if (value < -1 || value >= _pageCount) throw new Exception("Invalid selected index: " + value + " (" + name + ")");
            _selectedIndex = value;
        }

        /// <summary>Pages are named by their index.</summary>
        public string selectedPage
        {
            get => _selectedIndex >= 0 ? _selectedIndex.ToString() : null;
            set => selectedIndex = int.Parse(value);
        }
    }
}
