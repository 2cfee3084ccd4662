/*
 * Reward page of the ranked event. Init localizes the three buttons, builds one reward row per
 * config entry and wires the rules, ranking and claim buttons. Show registers the open-time
 * listener before sending its request, then shows the page, and Hide removes the listener. Each
 * open-time reply fills the event end and claim deadlines and sets the claim button state.
 */
using UnityEngine;

public class QualitifyRewardRankPage:BasePage 
{
    UIGrid _rewardGrid;
    UIButton _ruleBtn;
    UIButton _rankBtn;
    UIButton _rewardBtn;
    UILabel _timeLabel;
    UILabel _closeTimeLabel;
    UILabel _rewardBtnLabel;
    public QualitifyRewardRankPage(Transform parent, string type)
        : base(parent, type, null)
    {

    }

    protected override void Init()
    {
        transform.Find("btn1/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("活动规则");
        transform.Find("btn2/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("查看排名");
        transform.Find("btn3/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("领取奖励");

        _rewardGrid = CommonUtil.GetComponent<UIGrid>(this.transform, "rewardListCont");

        // Rows are built once per Init, in config order, each brought to this page's top depth.
        foreach (QualitifyRewardItemInfo info in SingletonInstance<QualitifyRewardXml>.Instance.rewardList)
        {
            QualitifyRewardItemGrid grid = QualitifyRewardItemGrid.GetQualitifyRewardItemGrid();
            grid.Info = info;
            _rewardGrid.AddChild(grid.transform);
            NguiUtil.BringToTop(this.gameObject, grid.gameObject);
        }
        _ruleBtn = CommonUtil.GetComponent<UIButton>(this.transform, "btn1");
        _rankBtn = CommonUtil.GetComponent<UIButton>(this.transform, "btn2");
        _rewardBtn = CommonUtil.GetComponent<UIButton>(this.transform, "btn3");
        UIEventListener.Get(_ruleBtn.gameObject).onClick = OnRuleBtnClick;
        UIEventListener.Get(_rankBtn.gameObject).onClick = OnRankBtnClick;
        UIEventListener.Get(_rewardBtn.gameObject).onClick = OnRewardBtnClick;
        _timeLabel = CommonUtil.GetComponent<UILabel>(this.transform, "timeLabel");
        _closeTimeLabel = CommonUtil.GetComponent<UILabel>(this.transform, "closeTimeLabel");
        _rewardBtnLabel = CommonUtil.GetComponent<UILabel>(_rewardBtn.transform, "Label");
    }

    private void OnRuleBtnClick(GameObject obj)
    {
        ModuleManager.Show(ModuleEnum.UI_QUALITIFY_RANK_RULE, null, false, false, true);
    }

    private void OnRankBtnClick(GameObject obj)
    {
        ModuleManager.Show(ModuleEnum.UI_QUALITIFY_RANK_PANEL, null, false, false, true);
    }

    private void OnRewardBtnClick(GameObject obj)
    {
        // This only sends the claim request; the button's look changes only when OnGetInfo handles
        // an open-time reply.
        ProtoManager.Send(new ProtoMsg.stReqPaiWeiActGetRew_CS());
    }

    private void OnGetInfo(BaseEvent e)
    {
        ProtoEvent protoEvent = (ProtoEvent)e;
        ProtoMsg.stRetPaiWeiActOpenTime_SC info = protoEvent.GetData<ProtoMsg.stRetPaiWeiActOpenTime_SC>();
        // Once server time reaches end_time, the end label shows the finished text instead of a
        // date. The claim deadline is shown either way.
        if (TimeManager.Time >= info.end_time)
        {
            _timeLabel.text = LanguageXml.GetLanguage("活动截止时间：已结束");
        }
        else
        {
            _timeLabel.text = LanguageXml.GetLanguage("活动截止时间：") + TimeUtil.ParseToDateString(info.end_time);
        }
        _closeTimeLabel.text = LanguageXml.GetLanguage("领奖截止时间：") + TimeUtil.ParseToDateString(info.close_time);
        // The label is reset first so the claimed text from an earlier reply does not stay. States
        // 0 and 2 grey the button and disable its collider, and state 1 enables it. Any other
        // value leaves the button as it was.
        _rewardBtnLabel.text = LanguageXml.GetLanguage("领取奖励");

        //0=没领取，1=可领取，2=领取完毕
        if (info.state == 0)
        {
            NguiUtil.SetGreyAndBoxCollider(_rewardBtn.gameObject, true);
        }
        else if(info.state == 1)
        {
            NguiUtil.SetGreyAndBoxCollider(_rewardBtn.gameObject, false);
        }
        else if(info.state == 2)
        {
            _rewardBtnLabel.text = LanguageXml.GetLanguage("已领取");
            NguiUtil.SetGreyAndBoxCollider(_rewardBtn.gameObject, true);
        }
    }

    public override void Show()
    {
        // The listener is added before the request is sent, so the reply reaches OnGetInfo.
        ProtoManager.AddMsgListener<ProtoMsg.stRetPaiWeiActOpenTime_SC>(OnGetInfo);
        ProtoManager.Send(new ProtoMsg.stReqPaiWeiActOpenTime_CS());
        base.Show();
    }

    public override void Hide()
    {
        ProtoManager.RemoveMsgListener<ProtoMsg.stRetPaiWeiActOpenTime_SC>(OnGetInfo);
        base.Hide();
    }
}
