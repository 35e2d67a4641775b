/*
 * Chooses and loads the interface language. LangueTool maps any Chinese system language to zh_CN
 * and everything else to en_US. The LangueModel singleton prefers a code saved in PlayerPrefs over
 * that default, then loads three resources for the code: code text and template text are parsed as
 * XML into dictionaries keyed by each element's original attribute, and UI text is handed to
 * FairyGUI as its string source. The lookup methods return the translated text when a key exists
 * and otherwise the input unchanged, including before a load callback has filled the dictionaries.
 * ChangeLangue saves the new code and reloads all three resources.
 */
using UnityEngine;
using System.Collections.Generic;
using FairyGUI.Utils;
using LitJson;
using FairyGUI;
using System;

public static class LangueTool
{
    public static string GetSystemDefaultLangue()
    {
        var code = "en_US";
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional:
                code = "zh_CN";
                break;
            default: code = "en_US"; break;

        }
        return code;
    }
}
public sealed class LangueModel
{
    static readonly LangueModel _inst;
    public const string PREFS_KEY_LANGUE = "langue_code";

    static LangueModel()
    {
        _inst = new LangueModel();
    }

    Dictionary<string, string> _dicCodeText = new Dictionary<string, string>();
    Dictionary<string, string> _dicTemplateText = new Dictionary<string, string>();

    private LangueModel()
    {
        // Holds zh_CN until Init replaces it with the saved or system code.
        langueCode = "zh_CN";
        isoCode = LangueCode.Code2Iso(langueCode);
    }
    public static LangueModel inst { get { return _inst; } }

    public string langueCode
    {
        get;
        private set;
    }

    public string isoCode
    {
        get;
        private set;
    }

    public void Init()
    {
        // A saved choice wins; the system default is only used when no preference exists.
        langueCode = PlayerPrefs.GetString(PREFS_KEY_LANGUE, LangueTool.GetSystemDefaultLangue());
        isoCode = LangueCode.Code2Iso(langueCode);
        LoadLangue();
    }

    void LoadLangue()
    {
        LoadCodeText();
        LoadTemplateText();
        LoadUIText();
    }

    void LoadCodeText()
    {
        AssetManager.LoadResource<TextAsset>("Langue/" + langueCode + "_code", textAsset => 
        {
            // A missing asset returns before the clear, so after a language change the previous
            // language's strings stay in use.
            if (textAsset == null)
            {
                Debug.LogWarning("un find langue code text @" + langueCode);
                return;
            }

            _dicCodeText.Clear();
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // With a null resolver, external DTDs and entities in the text are not fetched.
            doc.XmlResolver = null;
            doc.LoadXml(textAsset.text);
            // The last top-level node is taken as the root, so an XML declaration or leading
            // comments before it are skipped.
            var xmlroot = doc.LastChild;
            foreach (System.Xml.XmlElement e in xmlroot.SelectNodes("*"))
            {
                if (e.NodeType != System.Xml.XmlNodeType.Element)
                    continue;
                string text = e.InnerText;
                // Elements without an original attribute share the empty-string key, and a later
                // duplicate key overwrites an earlier one.
                string orgin = e.HasAttribute("original") ? e.GetAttribute("original") : string.Empty;
                _dicCodeText[orgin] = text;
            }
        });
    }

    void LoadTemplateText()
    {
        AssetManager.LoadResource<TextAsset>("Langue/" + langueCode + "_template", textAsset => 
        {
            if (textAsset == null)
            {
                Debug.LogWarning("un find langue template text @" + langueCode);
                return;
            }

            _dicTemplateText.Clear();
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(textAsset.text);
            var xmlroot = doc.LastChild;
            foreach (System.Xml.XmlElement e in xmlroot.SelectNodes("*"))
            {
                if (e.NodeType != System.Xml.XmlNodeType.Element)
                    continue;
                string text = e.InnerText;
                string orgin = e.HasAttribute("original") ? e.GetAttribute("original") : string.Empty;
                _dicTemplateText[orgin] = text;
            }
        });
    }

    void LoadUIText()
    {
        AssetManager.LoadResource<TextAsset>("Langue/" + langueCode + "_ui", textAsset => 
        {
            if (textAsset == null)
            {
                Debug.LogWarning("un find langue ui text @" + langueCode);
                return;
            }

            XML localeXML = new XML(textAsset.text);
            // UI strings are not kept in this class; FairyGUI receives the parsed XML as its
            // string source.
            UIPackage.SetStringsSource(localeXML);
        });
    }

    public string TransCodeText(string original)
    {
        if (_dicCodeText.ContainsKey(original))
        {
            return _dicCodeText[original];
        }
        // Untranslated keys come back unchanged.
        return original;
    }

    public string TransTemplateText(string original)
    {
        if (_dicTemplateText.ContainsKey(original))
        {
            return _dicTemplateText[original];
        }
        return original;
    }

    public void ChangeLangue(string langueCode)
    {
        // Choosing the current code reloads nothing.
        if (this.langueCode.Equals(langueCode))
        {
            return;
        }

        this.langueCode = langueCode;
        isoCode = LangueCode.Code2Iso(langueCode);
        // The choice is saved before the resources reload.
        PlayerPrefs.SetString(PREFS_KEY_LANGUE, langueCode);
        LoadLangue();
    }
}
