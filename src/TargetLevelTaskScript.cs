/*
 * Drives one row of the target list: an unlocked layout with a name and claim-state sprites, a
 * locked layout that shows the required level, and a selection arrow. Init picks the layout by
 * comparing the player's level with the config's OpenLevel. For the preselected row, Init also
 * writes the selection into the controller statics and asks the system for its page. A click moves
 * the arrow from the previously selected row to this one, switches the page and refreshes the
 * claim button.
 */
using UnityEngine;

/// <summary>
/// 目标界面任务
/// </summary>
public class TargetLevelTaskScript : MonoBehaviour
{

    /// <summary>
    /// 获取组件
    /// </summary>
    void Awake()
    {
        sprite_KaiQi = CommonUtil.GetComponent<UISprite>(transform, "Sprite_kaiqi/Sprite");
        sprite = CommonUtil.GetComponent<UISprite>(transform, "Sprite_kaiqi/Sprite_color");
        targetState1 = transform.Find("Sprite_kaiqi");
        label_Name1 = CommonUtil.GetComponent<UILabel>(transform, "Sprite_kaiqi/Label");
        targetState2 = transform.Find("Sprite_weikaiqi");
        label_TargetTerm2 = CommonUtil.GetComponent<UILabel>(transform, "Sprite_weikaiqi/Label_term2");
        label_Name2 = CommonUtil.GetComponent<UILabel>(transform, "Sprite_weikaiqi/Label_Name");
        chioseTask = transform.Find("JianTou"); ;
        UIEventListener.Get(gameObject).onClick = ChioseTarget;
    }

    /// <summary>
    /// 界面初始化
    /// </summary>
    public void Init(ProtoMsg.stGogalEntry msg, int index, bool isTrue = false)
    {
        id = msg.id;
        this.index = index;
        TargetLevelConf conf = SingletonInstance<ConfigManager>.Instance.TargetLevelConfDictionary[msg.id];
        if (conf != null)
        {
            if (Global.ActorInfo.Level >= conf.OpenLevel)
            {
                targetState1.gameObject.SetActive(true);
                targetState2.gameObject.SetActive(false);
                label_Name1.text = conf.name;
                // A row that arrives in the AlreadUnlock state is drawn as claimed; any other
                // state is drawn as open and not yet claimed.
                if (msg.state == (int)ProtoMsg.GOALGUIDANCE_OP_TYPE.ECommand_AlreadUnlock)
                {
                    SetTargetStateOver();
                }
                else
                {
                    SetTargetStateKaiQi();
                }
            }
            else
            {
                targetState1.gameObject.SetActive(false);
                targetState2.gameObject.SetActive(true);
                if (conf != null)
                {
                    label_Name2.text = conf.name;
                    // The requirement text is built from two localised pieces placed around the
                    // OpenLevel number.
                    label_TargetTerm2.text = LanguageXml.GetLanguage("等级") + conf.OpenLevel + LanguageXml.GetLanguage("开启");
                }
            }
        }
        chioseTask.gameObject.SetActive(isTrue);
        if (isTrue)
        {
            // chioseId and currentId are both set before SetPage, so if this row's page is already
            // current, SetPage returns without re-initialising it.
            TargetLevelController.chioseId = id;
            TargetLevelController.currentId = id;
            TargetLevelController.chioseIndex = index;
            TargetLevelController.targetLevelSys.SetPage(id);
            chioseTask.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 选择任务
    /// </summary>
    public void ChioseTarget(GameObject go)
    {
        GuideUtils.UpdateGuideInfo(go);
        //先关掉之前的任务
        TargetLevelController.targetLevelSys.CloseJianTou();
        // CloseJianTou above used the old chioseIndex; only now does the selection move to this
        // row.
        TargetLevelController.chioseId = id;
        TargetLevelController.chioseIndex = this.index;
        TargetLevelController.targetLevelSys.SetPage(id);
        // currentId is updated after SetPage, so SetPage can compare the new chioseId with the
        // previous selection.
        TargetLevelController.currentId = id;
        chioseTask.gameObject.SetActive(true);
        // Refreshes the claim button for the new selection once its page has been initialised.
        TargetLevelController.targetLevelSys.UpdateButtonState();
    }

    /// <summary>
    /// 关闭箭头
    /// </summary>
    public void CloseJianTou()
    {
        chioseTask.gameObject.SetActive(false);
    }

    /// <summary>
    /// 更新图片状态
    /// </summary>
    public void UpdateSprite()
    {
        SetTargetStateOver();
    }

    /// <summary>
    /// 设置已领取状态
    /// </summary>
    private void SetTargetStateOver()
    {
        // Used at Init for rows already claimed and through UpdateSprite after a claim; it greys
        // the sprite and the name label.
        sprite_KaiQi.spriteName = "yilingqu";
        sprite.spriteName = "shuming";
        NguiUtil.SetGrey(sprite.gameObject, true);
        NguiUtil.SetGrey(label_Name1.gameObject, true);
    }

    /// <summary>
    /// 开启未领取状态
    /// </summary>
    private void SetTargetStateKaiQi()
    {
        sprite_KaiQi.spriteName = "yikaqi";
        sprite.spriteName = "shuming1";
    }

    private Transform targetState1;
    private UILabel label_Name1;
    private Transform targetState2;
    private UILabel label_TargetTerm2;
    private UILabel label_Name2;
    private GameObject effect;
    private Transform chioseTask;
    private UISprite sprite_KaiQi;
    private UISprite sprite;
    private int id;
    private int index;
}

/// <summary>
/// 目标界面开启状态
/// </summary>
public enum TargetLevelState
{
    /// <summary>
    /// UNOPEN takes the value 2.
    /// </summary>
    OPEN = 1,//开启
    UNOPEN//为开启
}

/// <summary>
/// 目标界面类型
/// </summary>
public enum TargetLevelType
{
    /// <summary>
    /// GetPage compares conf.OpenType with these values: 1 selects page1, 2 selects page2 and 3
    /// selects page3.
    /// </summary>
    TARGET_LEVEL_TYPE_ONE = 1,//侠徒
    TARGET_LEVEL_TYPE_TWO,//侠客
    TARGET_LEVEL_TYPE_THREE//侠师

}
