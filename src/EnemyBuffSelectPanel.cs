/*
 * Revenge options for one enemy: OnShow takes the stEnemyInfo passed as module data and fills the
 * cost and defence-bonus labels, and each of the three buttons sends RequestRevenge with level 1,
 * 2 or 3 for that enemy's charid. Level 1 is sent without any check. Levels 2 and 3 first compare
 * the player's Diamand balance with cost_2 or cost_3 from RelationManager.stRetEnemyListModel and,
 * when it is too low, show a recharge prompt instead of sending.
 */
using UnityEngine;
using ProtoMsg;

public class EnemyBuffSelectPanel : AppModule
{
    /// <summary>
    /// Set in OnShow; every click handler reads its charid, so they depend on OnShow having run.
    /// </summary>
    private stEnemyInfo _stEnemyInfo;

    private UILabel _percentLabel;
    private UILabel _midLabel;
    private UILabel _maxLabel;
    
    protected override void OnAwake()
    {
        UIEventListener.Get(transform.Find("xiaofu").gameObject).onClick = OnXiaofuClick;
        UIEventListener.Get(transform.Find("zhongfu").gameObject).onClick = OnZhongfuClick;
        UIEventListener.Get(transform.Find("dafu").gameObject).onClick = OnDafuClick;

        _percentLabel = CommonUtil.GetComponent<UILabel>(transform, "percentLabel");
        _midLabel = CommonUtil.GetComponent<UILabel>(transform.Find("zhongfu"), "LabelTxt");
        _maxLabel = CommonUtil.GetComponent<UILabel>(transform.Find("dafu"), "LabelTxt");

        transform.Find("tipLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("复仇后该玩家将自动从复仇列表中删除");
        transform.Find("tltle/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("复仇属性购买");
        transform.Find("xiaofu/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("免费");
        transform.Find("xiaofu/tipLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("小幅降低对方攻击");
        transform.Find("zhongfu/tipLabel").gameObject.GetComponent<UILabel>().text =LanguageXml.GetLanguage("中幅降低对方攻击");
        transform.Find("dafu/tipLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("大幅降低对方攻击");
    }

    private void OnXiaofuClick(GameObject go)
    {
        RelationManager.Instance.RequestRevenge(_stEnemyInfo.charid, 1);
    }

    private void OnZhongfuClick(GameObject go)
    {
        // Strict comparison: a balance equal to the cost is enough, e.g. 50 against a cost_2 of 50
        // goes on to the request.
        if (Global.ActorInfo.Diamand < RelationManager.stRetEnemyListModel.cost_2)
        {
            Alert.Show(LanguageXml.GetLanguage("元宝不足，是否前往充值？"), PayManager.Pay);
            return;
        }
        RelationManager.Instance.RequestRevenge(_stEnemyInfo.charid, 2);
    }

    private void OnDafuClick(GameObject go)
    {
        if (Global.ActorInfo.Diamand < RelationManager.stRetEnemyListModel.cost_3)
        {
            Alert.Show(LanguageXml.GetLanguage("元宝不足，是否前往充值？"), PayManager.Pay);
            return;
        }
        RelationManager.Instance.RequestRevenge(_stEnemyInfo.charid, 3);
    }

    protected override void OnShow()
    {
        // data must hold a stEnemyInfo; the cast throws if it holds another type.
        _stEnemyInfo = (stEnemyInfo)data;
        UpdateView();
    }

    protected override void OnHide()
    {
      
    }

    private void UpdateView()
    {
        // Costs are read each time the panel is shown, so they follow the latest enemy list model.
        _midLabel.text = RelationManager.stRetEnemyListModel.cost_2.ToString();
        _maxLabel.text = RelationManager.stRetEnemyListModel.cost_3.ToString();
        // value_up sits between two localized texts, e.g. 15 is shown between the defence label
        // and the percent suffix.
        _percentLabel.text = LanguageXml.GetLanguage("提升自身防御") + _stEnemyInfo.value_up.ToString()  + LanguageXml.GetLanguage("%（仇恨度越高，可增加防御越多）");
    }
}
