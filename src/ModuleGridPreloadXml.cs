/*
 * Maps each module name to the grid names it should preload, read from the '|'-separated
 * preloadGridList attribute of each config child, e.g. "a|b" gives two names.
 */
using System;
using System.Collections.Generic;
using System.Xml;

public class ModuleGridPreloadXml : SingletonInstance<ModuleGridPreloadXml> {
    public Dictionary<string, ModulePreloadGridConf> modulePreloadGridMap = new Dictionary<string, ModulePreloadGridConf>();

    public ModuleGridPreloadXml() {
    }

    public void Setup ( string txt ) {
        XmlDocument Root = new XmlDocument();
        Root.LoadXml(txt);
        XmlNode config = Root.SelectSingleNode("config");
        foreach(XmlElement module in config.ChildNodes){
            ModulePreloadGridConf conf = new ModulePreloadGridConf();
            conf.moduleName = module.GetAttribute("moduleName");
            conf.preloadGridList = module.GetAttribute("preloadGridList").Split('|');
            // The map is created once with the instance and never cleared, so running Setup twice
            // with the same module names makes Add throw.
            modulePreloadGridMap.Add(conf.moduleName, conf);
        }
    }
}
