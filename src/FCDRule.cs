/*
 * Opens the faction combat rule UI on request and holds no state.
 */
using UnityEngine;

public class FCDRule : SingletonInstance<FCDRule>
{
    public void RequestOpen()
    {
        ModuleManager.Show(ModuleEnum.UI_FACTION_COMBATRULE, null, false, false, true);
    }   
}
