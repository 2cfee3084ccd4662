/*
 * Plain wrapper over a mail detail object. The constructor finds the title, body, claim button and
 * claimed sprite under the given object and hooks up the button. Setting mailItemModel redraws the
 * view. Clicking the button asks MailManager to claim that mail's reward, so mailItemModel must be
 * set before the button can be used.
 */
using UnityEngine;

public class MailDetailView
{
    private MailItemModel _mailItemModel;
    private GameObject _res;
    private UILabel _titleTxt;
    private UILabel _contentTxt;
    private UIButton _getRewardBtn;
    private UISprite _hadGetRewardSp;

    public MailDetailView(GameObject res)
    {
        _res = res;
        InitView();
    }

    private void InitView()
    {
        _titleTxt = CommonUtil.GetComponent<UILabel>(_res.gameObject.transform, "mailTitleTxt");
        _contentTxt = CommonUtil.GetComponent<UILabel>(_res.gameObject.transform, "mailDetailTxt");
        _getRewardBtn = CommonUtil.GetComponent<UIButton>(_res.gameObject.transform, "rewardCont/getRewardBtn");
        _hadGetRewardSp = CommonUtil.GetComponent<UISprite>(_res.gameObject.transform, "rewardCont/hadRewardSp");
        UIEventListener.Get(_getRewardBtn.gameObject).onClick = OnGetRewardBtnClick;
    }

    private void OnGetRewardBtnClick(GameObject obj)
    {
        SingletonInstance<MailManager>.Instance.RequestGetReward(_mailItemModel.mailId);
    }

    private void UpdateView()
    {
        _titleTxt.text = _mailItemModel.title;
        _contentTxt.text = _mailItemModel.content;
        // Only READ shows the claimed sprite. UN_READ and REWARD_GET both leave the claim button
        // visible.
        if(_mailItemModel.mailState == MailStateConst.READ)
        {
            _getRewardBtn.gameObject.SetActive(false);
            _hadGetRewardSp.gameObject.SetActive(true);
        }else
        {
            _getRewardBtn.gameObject.SetActive(true);
            _hadGetRewardSp.gameObject.SetActive(false);
        }
    }

    public MailItemModel mailItemModel
    {
        set
        {
            _mailItemModel = value;
            UpdateView();
        }
        get
        {
            return _mailItemModel;
        }
    }
}
