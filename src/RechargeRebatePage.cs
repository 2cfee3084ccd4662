/*
 * Shows the recharge rebate event: a row of tier markers over a progress slider, the amount that
 * can be claimed or was already claimed, and how much more must be recharged to reach the next
 * tier. Init builds the tier markers from the rebate list in RechargeRebateXml. Show registers the
 * reply listener and then sends the info request, and Hide removes the listener again. Each reply
 * is stored in _model, and all labels, the slider and the claim button are redrawn from it. The
 * claim and recharge buttons only send a request or start payment; the redraw comes from the next
 * info reply.
 */
using UnityEngine;

public class RechargeRebatePage : BasePage
{
    /// <summary>
    /// Width in local units that the tier markers are spread across.
    /// </summary>
    private const float SLIDER_LENGTH = 1200f;

    private UILabel _timeLabel;
    private UILabel _infoLabel1;
    private UILabel _infoLabel2;
    private UISlider _uiSlider;

    private UIButton _getBtn;
    private UIButton _rechargeBtn;

    /// <summary>
    /// Last entry of the rebate list.
    /// </summary>
    private RebateItemInfo _maxItemInfo;

    private ProtoMsg.stRetOSRechargeRebateMsg_SC _model;

    public RechargeRebatePage(Transform parent, string type) : base(parent, type)
    {
    }

    protected override void Init()
    {
        transform.Find("UILabel_1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("温馨提示：本活动仅累积直接充值所得元宝数，不包含月卡、双倍以及赠送的元宝数量");
        transform.Find("UILabel_2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("活动结束后，尚未领取的元宝会通过邮件形式发送至您的邮箱");

        _timeLabel = CommonUtil.GetComponent<UILabel>(transform, "timeLabel");
        _infoLabel1 = CommonUtil.GetComponent<UILabel>(transform, "infoLabel1");
        _infoLabel2 = CommonUtil.GetComponent<UILabel>(transform, "infoLabel2");

        _getBtn = CommonUtil.GetComponent<UIButton>(transform, "getBtn");
        _rechargeBtn = CommonUtil.GetComponent<UIButton>(transform, "rechargeBtn");

        UIEventListener.Get(_getBtn.gameObject).onClick = OnGetBtnClick;
        UIEventListener.Get(_rechargeBtn.gameObject).onClick = OnRechargeBtnClick;

        _uiSlider = CommonUtil.GetComponent<UISlider>(transform, "sliderSp");
        _uiSlider.value = 0f;

        // Requires a non-empty rebate list, because index Count - 1 would be -1 and the list
        // indexer throws.
        _maxItemInfo = SingletonInstance<RechargeRebateXml>.Instance.rebateList[SingletonInstance<RechargeRebateXml>.Instance.rebateList.Count - 1];

        // One-based position of the current tier, so the first marker sits one step right of the
        // start rather than at it.
        var cou = 0;
        foreach (var rebateItemInfo in SingletonInstance<RechargeRebateXml>.Instance.rebateList)
        {
            cou++;
            var item = RechargeRebateTipItemGrid.GetRechargeRebateTipItemGrid();
            item.rebateItemInfo = rebateItemInfo;
            item.transform.parent = transform;
            NguiUtil.BringToTop(gameObject, item.gameObject);
            float value = -873f;
            float bv    = 0f;
            // Each marker is one equal share of SLIDER_LENGTH further right. With 4 tiers the x
            // positions are -873 + 300, 600, 900 and 1200, which gives -573, -273, 27 and 327.
            bv = SLIDER_LENGTH / SingletonInstance<RechargeRebateXml>.Instance.rebateList.Count * cou;
            item.transform.localPosition = new Vector3(value + bv, 126, 0);
        }
    }

    private void OnGetBtnClick(GameObject obj)
    {
        ProtoManager.Send(new ProtoMsg.stReqOSRechargeRebateRwd_CS());
    }

    private void OnRechargeBtnClick(GameObject obj)
    {
        PayManager.Pay();
    }

    public override void Show()
    {
        base.Show();
        // The listener is added before the request is sent, so the reply cannot arrive before
        // anything is listening for it.
        ProtoManager.AddMsgListener<ProtoMsg.stRetOSRechargeRebateMsg_SC>(OnGetRebateInfo);
        ProtoManager.Send(new ProtoMsg.stReqOSRechargeRebateMsg_CS());
    }

    public override void Hide()
    {
        base.Hide();
        ProtoManager.RemoveMsgListener<ProtoMsg.stRetOSRechargeRebateMsg_SC>(OnGetRebateInfo);
    }                

    private void OnGetRebateInfo(BaseEvent e)
    {
        var ee = (ProtoEvent)e;
        _model = ee.GetData<ProtoMsg.stRetOSRechargeRebateMsg_SC>();

        // endtime is turned into a date string by TimeUtil.
        _timeLabel.text = LanguageXml.GetLanguage("活动截止时间：") + TimeUtil.ParseToDateString(_model.endtime);
        //显示可领取额度
        if (_model.canget != 0)
        {
            _infoLabel1.text = LanguageXml.GetLanguage("当前可领取返利") + _model.canget + LanguageXml.GetLanguage("元宝");
        }
        else
        {
            _infoLabel1.text = LanguageXml.GetLanguage("已领取返利") + _model.haveget + LanguageXml.GetLanguage("元宝");
        }

        //显示升级所需元宝
        var info = GetNextRebateCount(_model.revalue);
        if (info != null)
        {
            _infoLabel2.text = LanguageXml.GetLanguage("再充值") + (info.recharge - _model.revalue) + LanguageXml.GetLanguage("元宝即可领取") + info.rebate + LanguageXml.GetLanguage("元宝");
        }
        else
        {
            _infoLabel2.text = LanguageXml.GetLanguage("已达到本次活动最大返利额");
        }

        //更改滑动条进度
        var value = 0f;
        // Uses greater-or-equal, so an exact tier amount still fills up to that tier's marker
        // instead of counting as past it.
        info = GetNextRebateInfo(_model.revalue);
        if (info != null)
        {
            // Each tier takes an equal share of the slider, whatever its recharge amount.
            var v = 1f / SingletonInstance<RechargeRebateXml>.Instance.rebateList.Count;
            if (info.id == 1)
            {
                // Assumes tier ids are 1-based and match list positions. The first tier is filled
                // by the ratio from zero.
                value = _model.revalue*1f / SingletonInstance<RechargeRebateXml>.Instance.rebateList[0].recharge * v;
            }
            else
            {
                // Example with tiers of 100, 300, 600 and 1000: a revalue of 450 selects id 3.
                // That gives 0.5 for the two full tiers plus (450-300)/(600-300)*0.25 = 0.125, so
                // 0.625, and 0.615 after the offset below.
                value = 1f / SingletonInstance<RechargeRebateXml>.Instance.rebateList.Count * (info.id - 1);
                var lastInfo = SingletonInstance<RechargeRebateXml>.Instance.rebateList[info.id - 2];
                var v2 = (_model.revalue -lastInfo.recharge)*1f / (info.recharge-lastInfo.recharge) * v;
                value += v2;
            }
            // Keeps the bar slightly short of the marker. A revalue of exactly 1000 gives 0.99
            // here; only amounts above the top tier reach 1.
            value -= 0.01f;
        }
        else
        {
            value = 1f;
        }
        _uiSlider.value = value;
        //刷新按钮状态
        UpdateBtnState();
    }

    private void UpdateBtnState()
    {
        // Passes true when nothing can be claimed, so the claim button is greyed out only while
        // canget is 0.
        NguiUtil.SetGreyAndBoxCollider(_getBtn.gameObject, _model.canget==0);
    }

    /// <summary>
    /// 获取下一节点信息
    /// </summary>
    private RebateItemInfo GetNextRebateCount(int hadRecharge)
    {
        foreach (var rebateItemInfo in SingletonInstance<RechargeRebateXml>.Instance.rebateList)
        {
            if (rebateItemInfo.recharge > hadRecharge)
            {
                return rebateItemInfo;
            }
        }
        return null;
    }

    /// <summary>
    /// 获取当前节点信息
    /// </summary>
    private RebateItemInfo GetNextRebateInfo(int hadRecharge)
    {
        foreach (var rebateItemInfo in SingletonInstance<RechargeRebateXml>.Instance.rebateList)
        {
            if (rebateItemInfo.recharge >= hadRecharge)
            {
                return rebateItemInfo;
            }
        }
        return null;
    }
}
