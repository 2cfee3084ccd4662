/*
 * Requests camp coin on start and handles the reply like the other camp maps. The handler waits 3
 * seconds for quick_fight replies and 0 otherwise, pops any rise in daily coin, stores the reply,
 * and passes the stored copy to the toolbar. The PK tips panel opens after the hero is added
 * unless quick fight is forbidden.
 */
using UnityEngine;

public class MapProcess_3 : BaseMapProcess {

    public MapProcess_3() : base() { }

    public override void Start() {
        base.Start();

        ProtoManager.AddMsgListener<ProtoMsg.ackCampCoin_SC>(onGetBountyInfo);
        ProtoManager.Send<ProtoMsg.reqCampCoin_CS>(new ProtoMsg.reqCampCoin_CS());
    }

    public override void Update() {

    }

    public override void onAddHeroComplete() {
        if (!Global.isForbidQuickFight)
        {
            ModuleManager.Show(ModuleEnum.UI_PK_TIPS);
        }
    }

    public override void OnDisable() {
        base.OnDisable();

        ProtoManager.RemoveMsgListener<ProtoMsg.ackCampCoin_SC>(onGetBountyInfo);
    }

    private void onGetBountyInfo(BaseEvent e) {
        ProtoEvent protoEvent = e as ProtoEvent;
        ProtoMsg.ackCampCoin_SC mark = protoEvent.GetData<ProtoMsg.ackCampCoin_SC>();

        SetTimeout.Start(() => {
            // With no stored reply, or when the daily value has not risen, no popup appears, and
            // the reply is still stored.
            if (SingletonInstance<CampManager>.Instance.ackCampCoin != null && (mark.daily_add_camp_coin > SingletonInstance<CampManager>.Instance.ackCampCoin.daily_add_camp_coin)) {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("获得阵营币") + (int)(mark.daily_add_camp_coin - SingletonInstance<CampManager>.Instance.ackCampCoin.daily_add_camp_coin), 1.5f);
            }
            SingletonInstance<CampManager>.Instance.ackCampCoin = mark;
            Toolbar.Instance.UpdateCampRes(SingletonInstance<CampManager>.Instance.ackCampCoin);
        }, mark.quick_fight ? 3f : 0f, true);
    }
}
