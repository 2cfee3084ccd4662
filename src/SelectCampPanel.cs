using UnityEngine;

/// <summary>
/// UI_SelectCamp: choosing a camp for a player who has none (MainMenu opens it instead of the camp
/// screen). Wulin is camp 2 and Eren camp 1, as at role creation; CampManager sends the choice and
/// its answer sets the actor's camp, after which the camp screen opens.
/// </summary>
public class SelectCampPanel : AppModule
{
    private const int CAMP_EREN = 1;
    private const int CAMP_WULIN = 2;

    protected override void OnAwake()
    {
        UIEventListener.Get(transform.Find("wulinBtn").gameObject).onClick = (GameObject go) => Select(CAMP_WULIN);
        UIEventListener.Get(transform.Find("erenBtn").gameObject).onClick = (GameObject go) => Select(CAMP_EREN);
        UIEventListener.Get(transform.Find("closeBtn").gameObject).onClick = OnClosePanel;
    }

    protected override void OnShow()
    {
        ProtoManager.AddMsgListener<ProtoMsg.stAckSelectCamp_SC>(OnSelectCamp);
    }

    protected override void OnHide()
    {
        ProtoManager.RemoveMsgListener<ProtoMsg.stAckSelectCamp_SC>(OnSelectCamp);
    }

    private void Select(int camp)
    {
        CampManager.Instance.SelectCamp(camp);
    }

    private void OnSelectCamp(BaseEvent e)
    {
        ProtoMsg.stAckSelectCamp_SC ack = ((ProtoEvent)e).GetData<ProtoMsg.stAckSelectCamp_SC>();
        if (ack.res == 0)
        {
            Hide();
            ModuleManager.Show(ModuleEnum.UI_CampPanel);
        }
    }
}
