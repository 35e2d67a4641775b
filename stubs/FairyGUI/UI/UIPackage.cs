// Stand-in for FairyGUI's UIPackage, PackageItem and UIObjectFactory: packages are view files Assets/Resources/UI/<name>.xml.
// View format: <package id name> holding <component id name extends width height> elements, each with
// <controller name pages>, <transition name duration> and <child name type src|defaultItem x y width height text visible>
// (lists also layout="row|flow_hz", lineGap, colGap); a component's URL is "ui://" + package id + component id,
// type is graph|image|text|richtext|loader|list|button|label|component.
using System;
using System.Collections.Generic;
using FairyGUI.Utils;
using UnityEngine;

namespace FairyGUI
{
    /// <summary>A component of a package: its id, name and view element.</summary>
    public class PackageItem
    {
        public UIPackage owner;
        public string id;
        public string name;
        public XML xml;
    }

    public class UIPackage
    {
        static readonly List<UIPackage> _packages = new List<UIPackage>();
        static readonly Dictionary<string, Dictionary<string, string>> _strings = new Dictionary<string, Dictionary<string, string>>();

        readonly Dictionary<string, PackageItem> _itemsById = new Dictionary<string, PackageItem>();
        readonly Dictionary<string, PackageItem> _itemsByName = new Dictionary<string, PackageItem>();

        internal string id;
        string _name, _assetPath;

        #region Packages
        /// <summary>Loads e.g. "UI/Lobby" from Resources; adding a package twice returns the first.</summary>
        public static UIPackage AddPackage(string assetPath)
        {
            UIPackage pkg = _packages.Find(p => p._assetPath == assetPath);
            if (pkg != null) return pkg;
            TextAsset asset = Resources.Load<TextAsset>(assetPath);
            if (asset == null) throw new Exception("UIPackage: package not found: " + assetPath);
            XML xml = new XML(asset.text);
            pkg = new UIPackage { _assetPath = assetPath, id = xml.GetAttribute("id", ""), _name = xml.GetAttribute("name") };
            foreach (XML c in xml.Elements("component"))
            {
                var item = new PackageItem { owner = pkg, id = c.GetAttribute("id"), name = c.GetAttribute("name"), xml = c };
                pkg._itemsById[item.id] = item;
                pkg._itemsByName[item.name] = item;
            }
            _packages.Add(pkg);
            return pkg;
        }

        /// <summary>Finds the item of "ui://&lt;package id&gt;&lt;item id&gt;".</summary>
        internal static PackageItem GetItemByURL(string url)
        {
            if (url == null || !url.StartsWith("ui://")) return null;
            string rest = url.Substring(5);
            foreach (UIPackage p in _packages)
                if (p.id.Length > 0 && rest.StartsWith(p.id) && p._itemsById.TryGetValue(rest.Substring(p.id.Length), out PackageItem pi)) return pi;
            return null;
        }
        #endregion

        #region Creation
        public static GObject CreateObject(string pkgName, string resName)
        {
            UIPackage pkg = _packages.Find(p => p._name == pkgName);
            // Unlike FairyGUI, which logs an error and returns null for a package or component it
            // cannot find, this stub throws.
            if (pkg == null) throw new Exception("UIPackage: package not added: " + pkgName);
            if (!pkg._itemsByName.TryGetValue(resName, out PackageItem pi)) throw new Exception("UIPackage: no component " + resName + " in " + pkgName);
            return CreateObject(pi);
        }

        internal static GObject CreateObjectFromURL(string url)
        {
            PackageItem pi = GetItemByURL(url);
            if (pi == null) throw new Exception("UIPackage: no component at " + url);
            return CreateObject(pi);
        }

        /// <summary>Creates the item's extension class (or its extends base) and builds it.</summary>
        internal static GObject CreateObject(PackageItem pi)
        {
            GObject obj = UIObjectFactory.NewObject(pi);
            obj.packageItem = pi;
            obj.name = pi.name;
            obj.SetSize(pi.xml.GetAttributeFloat("width"), pi.xml.GetAttributeFloat("height"));
            obj.ConstructFromResource();
            return obj;
        }

        /// <summary>Builds controllers, children and transitions, then applies the strings.</summary>
        internal static void Build(GComponent com, XML xml, PackageItem pi)
        {
            foreach (XML c in xml.Elements("controller"))
                com.AddController(new Controller(c.GetAttribute("name"), c.GetAttributeInt("pages", 1)));
            foreach (XML c in xml.Elements("child")) com.AddChild(CreateChild(c));
            foreach (XML c in xml.Elements("transition"))
                com.AddTransition(new Transition(com, c.GetAttribute("name"), c.GetAttributeFloat("duration")));
            if (pi == null) return;
            if (_strings.TryGetValue(pi.id, out Dictionary<string, string> texts))
                foreach (GObject child in com.GetChildren())
                    if (texts.TryGetValue(child.name, out string t)) child.text = t;
        }

        static GObject CreateChild(XML c)
        {
            string src = c.GetAttribute("src");
            GObject obj;
            if (src != null) obj = CreateObjectFromURL(src);
            else
            {
                obj = UIObjectFactory.NewObject(c.GetAttribute("type", "component"));
                if (obj is GComponent com) Build(com, c, null);
            }
            obj.name = c.GetAttribute("name", "");
            if (obj is GTextField tf) tf.autoSize = c.HasAttribute("width") ? AutoSizeType.None : AutoSizeType.Both;
            if (c.HasAttribute("x") || c.HasAttribute("y")) obj.SetXY(c.GetAttributeFloat("x"), c.GetAttributeFloat("y"));
            if (c.HasAttribute("width") || c.HasAttribute("height")) obj.SetSize(c.GetAttributeFloat("width", obj.width), c.GetAttributeFloat("height", obj.height));
            if (c.HasAttribute("text")) obj.text = c.GetAttribute("text");
            if (c.HasAttribute("visible")) obj.visible = c.GetAttribute("visible") != "false";
            if (obj is GList list)
            {
                list.defaultItem = c.GetAttribute("defaultItem");
                list.lineGap = c.GetAttributeInt("lineGap");
                list.columnGap = c.GetAttributeInt("colGap");
                switch (c.GetAttribute("layout"))
                {
                    case "row": list.layout = ListLayoutType.SingleRow; break;
                    case "flow_hz": list.layout = ListLayoutType.FlowHorizontal; break;
                }
            }
            return obj;
        }
        #endregion

        #region Strings
        /// <summary>&lt;string name="componentId-childName"&gt;text&lt;/string&gt;, applied when the component is built.</summary>
        public static void SetStringsSource(XML source)
        {
            _strings.Clear();
            foreach (XML s in source.Descendants("string"))
            {
                string key = s.GetAttribute("name", "");
                int dash = key.IndexOf('-');
                if (dash <= 0) continue;
                string com = key.Substring(0, dash);
                if (!_strings.TryGetValue(com, out Dictionary<string, string> texts)) _strings[com] = texts = new Dictionary<string, string>();
                texts[key.Substring(dash + 1)] = s.text;
            }
        }
        #endregion
    }

    public static class UIObjectFactory
    {
        static readonly Dictionary<string, Type> _extensions = new Dictionary<string, Type>();

        /// <summary>Components of this URL are created as the given GComponent subclass.</summary>
        public static void SetPackageItemExtension(string url, Type type)
        {
            _extensions[url] = type;
        }

        internal static GObject NewObject(PackageItem pi)
        {
            return _extensions.TryGetValue("ui://" + pi.owner.id + pi.id, out Type type) ? (GObject)Activator.CreateInstance(type) : NewObject(pi.xml.GetAttribute("extends", "Component"));
        }

        /// <summary>The base object of a view kind (child type or component extends).</summary>
        internal static GObject NewObject(string kind)
        {
            switch (kind.ToLowerInvariant())
            {
                case "graph": return new GGraph();
                case "image": return new GImage();
                case "text": return new GTextField();
                case "richtext": return new GRichTextField();
                case "loader": return new GLoader();
                case "list": return new GList();
                case "button": return new GButton();
                case "label": return new GLabel();
                case "component": return new GComponent();
                default: throw new Exception("UIObjectFactory: unknown kind " + kind);
            }
        }
    }
}
