// Stand-in for FairyGUI's basic widgets (text fields, labels, buttons, images, loaders, graphs): state only, no drawing.
using System;
using UnityEngine;

namespace FairyGUI
{
    public class GTextField : GObject
    {
        AutoSizeType _autoSize = AutoSizeType.Both;
        bool _singleLine;

        public bool UBBEnabled;
        const int fontSize = 12, lineSpacing = 3;

        public override string text { get => base.text; set { base.text = value; UpdateSize(); } }
        public AutoSizeType autoSize { get => _autoSize; set { _autoSize = value; UpdateSize(); } }
        public bool singleLine { get => _singleLine; set { _singleLine = value; UpdateSize(); } }

        /// <summary>Estimated: glyphs 0.6 of the font size wide, wrapping at the width unless single-line or auto-sized.</summary>
        float textWidth
        {
            get
            {
                int longest = 0;
                foreach (string line in text.Split('\n')) longest = Math.Max(longest, line.Length);
                return (float)Math.Ceiling(longest * fontSize * 0.6f) + 4;
            }
        }

        public float textHeight
        {
            get
            {
                if (text.Length == 0) return 0;
                int lines = 0;
                foreach (string line in text.Split('\n'))
                {
                    bool wrap = !_singleLine && _autoSize != AutoSizeType.Both && width > 4;
                    lines += wrap ? Math.Max(1, (int)Math.Ceiling(line.Length * fontSize * 0.6f / (width - 4))) : 1;
                    if (_singleLine) break;
                }
                return lines * fontSize + (lines - 1) * lineSpacing + 4;
            }
        }

        void UpdateSize()
        {
            if (_autoSize == AutoSizeType.Both) SetSize(textWidth, textHeight);
            else if (_autoSize == AutoSizeType.Height) SetSize(width, textHeight);
        }
    }

    public class GRichTextField : GTextField { }

    public class GImage : GObject
    {
        public NTexture texture;
    }

    public class GLoader : GObject
    {
        public NTexture texture;

        /// <summary>The loaded resource: a ui:// item or an external path.</summary>
        public string url { get => icon; set => icon = value; }
    }

    /// <summary>A shape; can hold a native engine object through a GoWrapper.</summary>
    public class GGraph : GObject
    {
        DisplayObject _nativeObject;

        public void SetNativeObject(DisplayObject obj)
        {
            if (_nativeObject != null && _nativeObject != obj) _nativeObject.Dispose();
            _nativeObject = obj;
        }

        public override void Dispose()
        {
            _nativeObject?.Dispose();
            _nativeObject = null;
            base.Dispose();
        }
    }

    /// <summary>Text and icon are shown by the "title" and "icon" children when the view has them.</summary>
    public class GLabel : GComponent
    {
        public override string text
        {
            get => base.text;
            set
            {
                base.text = value;
                GObject t = GetChild("title");
                if (t != null) t.text = base.text;
            }
        }

        public override string icon
        {
            get => base.icon;
            set
            {
                base.icon = value;
                GObject i = GetChild("icon");
                if (i != null) i.icon = value;
            }
        }
    }

    /// <summary>A label that can be selected; a click plays UIConfig.buttonSound.</summary>
    public class GButton : GLabel
    {
        static AudioSource _audio;

        public bool selected;

        public GButton() { onClick.Add(OnClickSelf); }

        void OnClickSelf()
        {
            NAudioClip s = UIConfig.buttonSound;
            if (s == null || !s.nativeClip) return;
            if (!_audio)
            {
                var go = new GameObject("Stage");
                UnityEngine.Object.DontDestroyOnLoad(go);
                _audio = go.AddComponent<AudioSource>();
            }
            _audio.PlayOneShot(s.nativeClip);
        }
    }

    public class GScrollBar : GComponent { }
}
