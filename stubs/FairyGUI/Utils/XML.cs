// Stand-in for FairyGUI's XML utility: a thin read-only wrapper over System.Xml.Linq.
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;

namespace FairyGUI.Utils
{
    public class XML
    {
        readonly XElement _e;

        public XML(string text) { _e = XElement.Parse(text); }
        XML(XElement e) { _e = e; }

        public string name => _e.Name.LocalName;
        public string text => _e.Value;

        public bool HasAttribute(string attrName) => _e.Attribute(attrName) != null;

        public string GetAttribute(string attrName, string defValue = null)
        {
            XAttribute a = _e.Attribute(attrName);
            return a != null ? a.Value : defValue;
        }

        public int GetAttributeInt(string attrName, int defValue = 0)
        {
            int v;
            return int.TryParse(GetAttribute(attrName), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defValue;
        }

        public float GetAttributeFloat(string attrName, float defValue = 0)
        {
            float v;
            return float.TryParse(GetAttribute(attrName), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defValue;
        }

        public bool GetAttributeBool(string attrName, bool defValue = false)
        {
            string s = GetAttribute(attrName);
            return s == null ? defValue : s == "true";
        }

        /// <summary>Child elements, all or those with the given name.</summary>
        public XMLList Elements(string selector = null)
        {
            var list = new XMLList();
            foreach (XElement c in selector == null ? _e.Elements() : _e.Elements(selector)) list.Add(new XML(c));
            return list;
        }

        public XML GetNode(string selector)
        {
            XElement c = _e.Element(selector);
            return c != null ? new XML(c) : null;
        }

        /// <summary>All descendant elements with the given name, in document order.</summary>
        internal XMLList Descendants(string selector)
        {
            var list = new XMLList();
            foreach (XElement c in _e.Descendants(selector)) list.Add(new XML(c));
            return list;
        }
    }

    public class XMLList : List<XML> { }
}
