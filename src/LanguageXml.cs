/*
 * Builds a static string lookup from config/i elements, whose first and second child nodes give
 * the key and the value; GetLanguage returns the mapped text or echoes its input.
 */
using System;
using System.Xml;
using System.Collections.Generic;

public class LanguageXml {
    static Dictionary<string, string> languageDic;
    public LanguageXml() {
    }

    public static void Setup(string txt) {
        XmlDocument Root = new XmlDocument();
        Root.LoadXml(txt);
        XmlNodeList langDataList = Root.SelectNodes("config/i");
        languageDic = new Dictionary<string, string>();
        foreach (XmlElement node in langDataList) {
            XmlNodeList nodes = node.ChildNodes;
            string key = nodes.Item(0).InnerText;
            string value = nodes.Item(1).InnerText;
            // Turns the two-character sequence backslash-n into a real newline in both the key and
            // the value.
            if(key.IndexOf("\\n") != -1) {
                key = key.Replace("\\n", "\n");
            }
            if(value.IndexOf("\\n") != -1) {
                value = value.Replace("\\n", "\n");
            }
            // When a key repeats, the first entry is kept and later ones are skipped.
            if (languageDic.ContainsKey(key))
            { 
            }
            else{
                languageDic.Add(key, value);
            }
        }
    }

    /// <summary>
    /// Before Setup has run, or for an unknown key, the input string itself is returned.
    /// </summary>
    public static string GetLanguage(string str) {
        if (languageDic != null && languageDic.ContainsKey(str)) {
            return languageDic[str];
        }
        return str;
    }
}
