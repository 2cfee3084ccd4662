/*
 * Pairs a module name with its preload grid names; nothing here reads or fills it.
 */
using UnityEngine;

public class ModulePreloadGridConf
{
    public string moduleName;
    public string[] preloadGridList;
}
