using UnityEngine;

/// <summary>
/// The system notice in the middle of the screen (server message 6105 type 1): the scroll banner's queue, from the prefab UI_SYS_MSG_PANEL, each notice for 3 seconds.
/// </summary>
public class SystemMsgPanel : ScrollMsgPanel
{
    private static SystemMsgPanel instance;

    public static new SystemMsgPanel Instance
    {
        get
        {
            if (instance == null)
            {
                instance = Load<SystemMsgPanel>(ModuleEnum.UI_SYS_MSG_PANEL);
            }
            return instance;
        }
    }

    protected override float ShowTime
    {
        get { return 3f; }
    }
}
