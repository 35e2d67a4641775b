// Stand-in for FairyGUI's Controller: a page index; setting selectedIndex fires onChanged.
using System;

namespace FairyGUI
{
    public class Controller
    {
        int _selectedIndex;
        EventListener _onChanged;

        public string name;

        public Controller(string name, int pageCount)
        {
            this.name = name;
            this.pageCount = pageCount;
        }

        public EventListener onChanged => _onChanged ??= new EventListener(this, "onChanged");

        public int pageCount { get; }

        public int selectedIndex
        {
            get => _selectedIndex;
            set
            {
                if (_selectedIndex == value) return;
                // Only the index changes here. FairyGUI also applies the new page to the owner's
                // children whose gears follow this controller, before onChanged fires.
                SetSelectedIndex(value);
                _onChanged?.Call();
            }
        }

        /// <summary>Changes the page without firing onChanged.</summary>
        public void SetSelectedIndex(int value)
        {
            if (value < -1 || value >= pageCount) throw new Exception("Invalid index " + value + " of " + name);
            _selectedIndex = value;
        }
    }
}
