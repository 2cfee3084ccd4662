/*
 * Maps fixed hero sign IDs to display text through LanguageXml.GetLanguage, used by the sign
 * tooltip.
 */
using UnityEngine;

public class HeroSign
{
    public HeroSign()
    {
    }
    /// <summary>
    /// IDs fall into the 200s, 300s, 400s and 500s ranges; 403 and 406 resolve through the same
    /// key.
    /// </summary>
    public static string GetSignName(int id)
    {
        if(id==201)
        {
            return LanguageXml.GetLanguage("五行俱全");
        }
        else if(id==202)
        {
            return LanguageXml.GetLanguage("金");
        }
        else if(id==203)
        {
            return LanguageXml.GetLanguage("木");
        }
        else if(id==204)
        {
            return LanguageXml.GetLanguage("水");
        }
        else if(id==205)
        {
            return LanguageXml.GetLanguage("火");
        }
        else if(id==206)
        {
            return LanguageXml.GetLanguage("土");
        }
        else if(id==301)
        {
            return LanguageXml.GetLanguage("刀剑");
        }
        else if(id==302)
        {
            return LanguageXml.GetLanguage("奇门");
        }
        else if(id==303)
        {
            return LanguageXml.GetLanguage("空手");
        }
        else if(id==401)
        {
            return LanguageXml.GetLanguage("十大恶人");
        }
        else if(id==402)
        {
            return LanguageXml.GetLanguage("东瀛");
        }
        else if(id==403)
        {
            return LanguageXml.GetLanguage("中原");
        }
        else if(id==404)
        {
            return LanguageXml.GetLanguage("移花宫");
        }
        else if(id==405)
        {
            return LanguageXml.GetLanguage("金钱帮");
        }
        else if(id==406)
        {
            return LanguageXml.GetLanguage("中原");
        }
        else if(id==501)
        {
            return LanguageXml.GetLanguage("魔头");
        }
        else if(id==502)
        {
            return LanguageXml.GetLanguage("野心");
        }
        
        // Any ID not listed gives an empty string, so the tooltip shows no text.
        return string.Empty;
    }
}
