/*
 * Same camp-coin handling as the other map processes: Start listens for the reply and sends the
 * request, and the handler stores the reply and refreshes the toolbar, delayed 3 seconds for
 * quick_fight replies. onAddHeroComplete shows the PK tips panel whenever quick fight is not
 * forbidden, with no check on CampManager.
 */
using UnityEngine;

public class MapProcess_2 : BaseMapProcess
{
    public MapProcess_2() : base() { }

    public override void Start()
    {
        base.Start();
        ProtoManager.AddMsgListener<ProtoMsg.ackCampCoin_SC>(onGetBountyInfo);
        ProtoManager.Send<ProtoMsg.reqCampCoin_CS>(new ProtoMsg.reqCampCoin_CS());
    }

    public override void Update()
    {

    }

    public override void onAddHeroComplete()
    {
        if (!Global.isForbidQuickFight)
        {
            ModuleManager.Show(ModuleEnum.UI_PK_TIPS);
        }
    }

    public override void OnDisable()
    {
        base.OnDisable();

        ProtoManager.RemoveMsgListener<ProtoMsg.ackCampCoin_SC>(onGetBountyInfo);
    }

    private void onGetBountyInfo(BaseEvent e)
    {
        ProtoEvent protoEvent = e as ProtoEvent;
        ProtoMsg.ackCampCoin_SC mark = protoEvent.GetData<ProtoMsg.ackCampCoin_SC>();

        SetTimeout.Start(()=>{
            // Pops the daily gain only when a previous reply exists and the new daily total is
            // larger; for example, 50 after 40 shows 10.
            if (SingletonInstance<CampManager>.Instance.ackCampCoin != null && (mark.daily_add_camp_coin > SingletonInstance<CampManager>.Instance.ackCampCoin.daily_add_camp_coin))
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("获得阵营币") + (int)(mark.daily_add_camp_coin - SingletonInstance<CampManager>.Instance.ackCampCoin.daily_add_camp_coin), 1.5f);
            }
            SingletonInstance<CampManager>.Instance.ackCampCoin = mark;
            Toolbar.Instance.UpdateCampRes(mark);
        }, mark.quick_fight ? 3f : 0f, true);
    }
}
