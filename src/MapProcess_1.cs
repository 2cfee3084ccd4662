/*
 * On start, listens for camp-coin replies and requests the current camp coin from the server. The
 * reply handler updates CampManager and the toolbar, after a 3-second delay when the reply is
 * marked quick_fight and immediately otherwise. onAddHeroComplete shows the PK tips panel when
 * CampManager asks for it and quick fight is not forbidden. OnDisable removes the listener.
 */
using UnityEngine;

public class MapProcess_1 : BaseMapProcess
{
    public MapProcess_1()
        : base()
    {

    }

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
        if (Global.IsDebug)
            Debug.Log(LanguageXml.GetLanguage("快速战斗提示"));
        if (SingletonInstance<CampManager>.Instance.isShowPkTips && !Global.isForbidQuickFight)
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
            // A gain popup only appears when there is an earlier reply to compare with: stored 20
            // and new 35 show a gain of 15. The first reply is stored without a popup.
            if (SingletonInstance<CampManager>.Instance.ackCampCoin != null && (mark.daily_add_camp_coin > SingletonInstance<CampManager>.Instance.ackCampCoin.daily_add_camp_coin))
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("获得阵营币") + (int)(mark.daily_add_camp_coin - SingletonInstance<CampManager>.Instance.ackCampCoin.daily_add_camp_coin), 1.5f);
            }
            SingletonInstance<CampManager>.Instance.ackCampCoin = mark;
            Toolbar.Instance.UpdateCampRes(mark);
        }, mark.quick_fight ? 3f : 0f, true);
    }
}
