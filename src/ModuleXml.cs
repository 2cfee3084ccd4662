/*
 * Wraps one module XML element. Read stores the element and its name attribute, and GetModuleChild
 * later builds ModuleChild entries from the element's children on its first call. Read must come
 * first, since the lazy build uses the stored element.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class ModuleXml
{
    public string moduleName;
    private XmlElement xmlElement;
    private List<ModuleChild> moduleChildList;

    public void Read(XmlElement xmlElement)
    {
        this.xmlElement = xmlElement;
        moduleName = xmlElement.GetAttribute("name");
    }

    public List<ModuleChild> GetModuleChild()
    {
        // The list is built once and cached, so later calls return the same list.
        if (moduleChildList == null)
        {
            moduleChildList = new List<ModuleChild>();
            XmlNodeList moduleChildXmlList = xmlElement.ChildNodes;
            for (int i = 0; i < moduleChildXmlList.Count; i++)
            {
                ModuleChild moduleChild = new ModuleChild();
                // The explicit cast throws on any non-element child, such as a comment. font and
                // atlas are set only when the attribute exists; otherwise they keep ModuleChild's
                // default.
                XmlElement moduleChildXml = (XmlElement)moduleChildXmlList[i];
                moduleChild.childName = moduleChildXml.GetAttribute("name");
                if (moduleChildXml.HasAttribute("font"))
                {
                    moduleChild.font = moduleChildXml.GetAttribute("font");
                }
                if (moduleChildXml.HasAttribute("atlas"))
                {
                    moduleChild.atlas = moduleChildXml.GetAttribute("atlas");
                }
                moduleChildList.Add(moduleChild);
            }
        }
        return moduleChildList;
    }
}
