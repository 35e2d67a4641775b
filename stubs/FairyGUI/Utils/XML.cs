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

        public string text => _e.Value;

        public bool HasAttribute(string attrName) => _e.Attribute(attrName) != null;

        public string GetAttribute(string attrName, string defValue = null)
        {
            XAttribute a = _e.Attribute(attrName);
            return a != null ? a.Value : defValue;
        }

        public int GetAttributeInt(string attrName, int defValue = 0)
        {
            return int.TryParse(GetAttribute(attrName), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : defValue;
        }

        public float GetAttributeFloat(string attrName, float defValue = 0)
        {
            return float.TryParse(GetAttribute(attrName), NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : defValue;
        }

        /// <summary>Child elements with the given name.</summary>
        public XMLList Elements(string selector) => List(_e.Elements(selector));

        /// <summary>All descendant elements with the given name, in document order.</summary>
        internal XMLList Descendants(string selector) => List(_e.Descendants(selector));

        static XMLList List(IEnumerable<XElement> elements)
        {
            var list = new XMLList();
            foreach (XElement c in elements) list.Add(new XML(c));
            return list;
        }
    }

    public class XMLList : List<XML> { }
}
