/*
 * Builds and runs a tabbed reward panel. DPActiveButtonManager holds one DPActiveButton per tab,
 * and each DPActiveButton creates a reward row for each chosen config row, taking the row's claim
 * state from the server list passed in. Tab buttons call ChangeState, which hides the open tab and
 * shows the one whose index is the button's name. A DPButton sends a claim request for a row in
 * state 1. On the reply it updates the row's state and sort key, shows the reward popups, then
 * calls UpdateRedPoint and UpdateSort on DPSystem.Instance.DpManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



public class DPActiveButtonManager  
{
    /// <summary>
    /// Cast to int to index dpManger, so each tab's enum value must equal the slot AddState put it
    /// in.
    /// </summary>
    private DPStateEnum curStateId;
    public DPActiveButton[] dpManger;
    byte curAdd;
    public DPActiveButtonManager(int stateCount)
    {
        // The first tab (EveryWeek): curStateId holds a tab's index into dpManger, as ChangeState sets it.
        curStateId = 0;
        curAdd = 0;
        dpManger = new DPActiveButton[stateCount];
    }

    /// <summary>
    /// Fills slots in call order and ignores calls once the array is full, so tabs beyond
    /// stateCount are dropped.
    /// </summary>
    public void AddState(DPActiveButton state)
    {
        if (curAdd < dpManger.Length)
        {
            dpManger[curAdd] = state;
            curAdd++;
        }
    }

    /// <summary>
    /// The button's name must parse as an integer tab index, and int.Parse throws on anything else.
    /// The old tab is hidden before curStateId changes, because Hide is reached through the index
    /// curStateId still holds. Every slot must be filled before the first call.
    /// </summary>
    public void ChangeState(GameObject go)
    {
        dpManger[(int)curStateId].Hide();

        curStateId = (DPStateEnum)(int.Parse(go.name));

        dpManger[(int)curStateId].Show(go);
    }

    public void CloseAllState()
    {
        for (int i = 0; i < dpManger.Length; i++)
        {
            dpManger[i].obj.SetActive(false);
        }
    }

    /// <summary>
    /// A tab's button gets a RedPoint component while any of its rows has state 1, and loses it
    /// otherwise. The GetComponent checks stop a second RedPoint from being added.
    /// </summary>
    public void UpdateRedPoint()
    {
        for (int i = 0; i < dpManger.Length; i++)
        {
            if (dpManger[i].dpManager.IsAddRedPoint())
            {
                RedPoint red = dpManger[i].data.GetComponent<RedPoint>();
                if (red == null)
                {
                    dpManger[i].data.AddComponent<RedPoint>();
                }
                
            }
            else
            {
                RedPoint red = dpManger[i].data.GetComponent<RedPoint>();
                if (red!=null)
                {
                    UnityEngine.Object.Destroy(red);
                }
            }
        }
    }
    public void UpdateSort()
    {
        // Tab 0 is left unsorted; other tabs reorder their rows after a claim.
        if ((int)curStateId == 0)
        {
            return;
        }
        dpManger[(int)curStateId].dpBounsManager.Sort();
    }
}

public class DPBounsManager
{
    public int curAdd;
    public DpPrefabBouns[] bounsManager;
    public DPBounsManager(int count)
    {
        curAdd = 0;
        bounsManager = new DpPrefabBouns[count];
    }
    public void AddPrefabBouns(DpPrefabBouns bouns)
    {
        if (curAdd < bounsManager.Length)
        {
            bounsManager[curAdd] = bouns;
            curAdd++;
        }
    }

    /// <summary>
    /// For each position i in the descending key list, every row whose number equals that key moves
    /// to y = -195*i, or -300*i for type-11 rows. Example: numbers 10, 109 and 8 sort to 109, 10,
    /// 8, so the second row goes to y 0, the first to -195 and the third to -390.
    /// </summary>
    public void Sort()
    {
        int[] sortNumber = GetSortNumber();
        for (int i = 0; i < sortNumber.Length; i++)
        {
            for (int j = 0; j < bounsManager.Length; j++)
            {
                if (bounsManager[j]!=null)
                {
                    DpButtonValue dp = (DpButtonValue)bounsManager[j].dp.data;
                    
                    if (sortNumber[i] == dp.number)
                    {
                        if (dp.dpValue.type == 11)
                        {
                            bounsManager[j].GetObj().transform.localPosition = new Vector3(0, -300 * i, 0);
                        }
                        else
                        {
                            bounsManager[j].GetObj().transform.localPosition = new Vector3(0, -195 * i, 0);
                        }                        
                        
                    }
                }
                
            }
        }
    }

    /// <summary>
    /// Collects each row's number, using 0 for empty slots, and sorts the numbers in descending
    /// order by swapping whenever a later value is larger.
    /// </summary>
    public int[] GetSortNumber()
    {
        int[] numArrar = new int[bounsManager.Length];
        for (int i = 0; i < bounsManager.Length; i++)
        {
            if (bounsManager[i] != null)
            {
                DpButtonValue dp = (DpButtonValue)bounsManager[i].dp.data;
                if (dp != null)
                {
                    numArrar[i] = dp.number;
                }
            }
            
        }

        for (int i = 0; i < numArrar.Length; i++)
        {
            for (int j = i+1; j < numArrar.Length;j++)
            {
                if (numArrar[i]<numArrar[j])
                {
                    int temp=0;
                    temp = numArrar[i];
                    numArrar[i] = numArrar[j];
                    numArrar[j] = temp;

                }   
            }
        }
        return numArrar;
    }

}

public class DPButtonManager
{
    private byte curAdd;
    public DPButtonState[] dpManger;
    private DPStateEnum curStateId;
    public DPButtonManager(int stateCount)
    {
        curAdd = 0;
        dpManger = new DPButtonState[stateCount];
    }

    public DPStateEnum CurStateId
    {
        get { return curStateId; }
        set { curStateId = value; }
    }
    public void AddState(DPButtonState state)
    {
        if (curAdd < dpManger.Length)
        {
            dpManger[curAdd] = state;
            curAdd++;
        }
    }

    /// <summary>
    /// Returns true at the first added row with state 1. Null slots, left when fewer rows were
    /// added than the array holds, are skipped.
    /// </summary>
    public bool IsAddRedPoint()
    {
        for (int i = 0; i < dpManger.Length; i++)
        {
            if (dpManger[i]!=null)
            {
                DpButtonValue a = (DpButtonValue)dpManger[i].data;
                if (a.state == 1)
                {
                    return true;
                }
            }           
        }
        return false;
    }
}

/// <summary>
/// Per-row state that the row's button and the sorting code share. state is the server claim state
/// (0, 1 or 2 in DPButton), and number is the sort key that AddChilder sets and SetSortNumber
/// adjusts.
/// </summary>
public class DpButtonValue
{
    public DpValue dpValue;
    public int state;
    public int number;
}
public abstract class DPButtonState
{
    public object data;
    public abstract void ClickBouns(GameObject go);

    public virtual void UpdateButton()

    {
        
    }

    public abstract void BounsReceive(BaseEvent e);

}

public class DPActiveButton
{
    public DPButtonManager dpManager;
    public DPBounsManager dpBounsManager;
    public GameObject data;
    public GameObject obj;
    public UIGrid grid;
    DPStateEnum state;
    private UILabel currenV, nextV;
    private UILabel label_Intro;

    /// <summary>
    /// Both managers are sized to the full config row count. EveryWeek may add fewer rows, leaving
    /// null slots that the managers skip.
    /// </summary>
    public DPActiveButton(DPStateEnum stateId, Transform trans, Transform transButton,List<ProtoMsg.stNormalVip7Info> list,UILabel label)
    {
        label_Intro = label;
        state = stateId;
        DistinguishedPrivilegeConf conf = DistinguishedPrivilegeXML.GetDistinguishedPrivilegeConf(stateId);
        dpManager = new DPButtonManager(conf.dpValue.Count);
        dpBounsManager = new DPBounsManager(conf.dpValue.Count);
        this.data = transButton.gameObject;
        this.obj = trans.gameObject;
        this.grid = CommonUtil.GetComponent<UIGrid>(trans, "scroll/grid");
        this.currenV = CommonUtil.GetComponent<UILabel>(trans, "currentV");
        this.nextV = CommonUtil.GetComponent<UILabel>(trans, "nextV");

        // EveryWeek adds the rows for the player's current VIP level and the next one. At level 15
        // it adds only the level-15 rows and disables the next-level label. The other listed tabs
        // add every row, and any other state adds none.
        switch (stateId)
        {
            case DPStateEnum.EveryWeek:
                if (Global.ActorInfo.VipLevel == 15)
                {
                    currenV.text = LanguageXml.GetLanguage("当前等级: V") + Global.ActorInfo.VipLevel;
                 
                    nextV.enabled = false;
                    for (int j = 0; j < conf.dpValue.Count; j++)
                    {
                        if (conf.dpValue[j].value == 15)
                        {
                            AddChilder(conf, j, list);
                        }
                    }
                }
                else
                {
                    currenV.text = LanguageXml.GetLanguage("当前等级: V") + Global.ActorInfo.VipLevel;
                    nextV.text = LanguageXml.GetLanguage("升至V")+ (Global.ActorInfo.VipLevel + 1)+LanguageXml.GetLanguage(",每周可领取:");
                    for (int i = 0; i < conf.dpValue.Count; i++)
                    {
                        if (Global.ActorInfo.VipLevel == conf.dpValue[i].value || conf.dpValue[i].value == Global.ActorInfo.VipLevel + 1)
                        {
                            AddChilder(conf, i, list);
                        }
                    }
                }                
                break;
            case DPStateEnum.WuJueMiZHuan:
            case DPStateEnum.KnightCollect:
            case DPStateEnum.GemTheKing:
            case DPStateEnum.RoleLevel:
            case DPStateEnum.MonthPresent:
                for (int w = 0; w < conf.dpValue.Count; w++)
                {
                    AddChilder(conf, w, list);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Gives the clicked tab button its selected look: only the child label UILabel_51 stays
    /// enabled and the sprite becomes zx_btn. It then writes the intro of the tab's first config
    /// row into the shared label, so the config needs at least one row, and activates the content.
    /// </summary>
    public void Show(GameObject go)
    {
        
        UILabel[] label = GetUILabel(go);
        for (int i = 0; i < label.Length; i++)
        {

            if (label[i].name == "UILabel_51")
            {
                label[i].enabled = true;
            }
            else
            {
                label[i].enabled = false;
            }
        }
        DistinguishedPrivilegeConf conf = DistinguishedPrivilegeXML.GetDistinguishedPrivilegeConf(state);
        label_Intro.text = conf.dpValue[0].intro;
        go.GetComponent<UISprite>().spriteName = "zx_btn";
        go.GetComponent<UISprite>().MakePixelPerfect();
        obj.SetActive(true);
    }
    /// <summary>
    /// Reverses Show on this tab's own button (data) rather than on a passed object: UILabel_5
    /// stays enabled, the sprite becomes zx_btn1 and the content is deactivated.
    /// </summary>
    public void Hide()
    {
        UILabel[] label = GetUILabel(data);
        for (int i = 0; i < label.Length; i++)
        {
            if (label[i].name == "UILabel_5")
            {
                label[i].enabled = true;
            }
            else
            {
                label[i].enabled = false;
            }
        }
        data.GetComponent<UISprite>().spriteName = "zx_btn1";
        data.GetComponent<UISprite>().MakePixelPerfect();
        obj.SetActive(false);
    }

    public UILabel[] GetUILabel(GameObject go)
    {
        return go.GetComponentsInChildren<UILabel>();
    }

    /// <summary>
    /// Creates one reward row with sort key |i - 10|, so row 0 gets 10 and row 3 gets 7. Type-11
    /// rows load the DP_BounsReceive_Month prefab; all other rows load DP_BounsReceive.
    /// </summary>
    private void AddChilder(DistinguishedPrivilegeConf conf,int i,List<ProtoMsg.stNormalVip7Info> list)
    {
        DpButtonValue dpValue = new DpButtonValue();
        dpValue.state = GetState(list, conf.dpValue[i].type, conf.dpValue[i].value);
        dpValue.dpValue = conf.dpValue[i];
        dpValue.number = Mathf.Abs(i - 10);

        GameObject childr;
        if (conf.dpValue[i].type == 11)
        {
            childr = Main.Instance.StartLoadGrid("DP_BounsReceive_Month");
        }
        else
        {
            childr = Main.Instance.StartLoadGrid("DP_BounsReceive");
        }
        childr.transform.parent = grid.transform;
        // Setting the parent keeps world scale, so the local scale is reset to 1 afterwards.
        childr.transform.localScale = new Vector3(1, 1, 1);
        DpPrefabBouns dpPrefab = new DpPrefabBouns(dpValue, dpManager, childr.transform);
        dpBounsManager.AddPrefabBouns(dpPrefab);
        grid.AddChild(childr.transform);
    }

    /// <summary>
    /// Matches on both type and value; a row with no entry in the list counts as state 0.
    /// </summary>
    public int GetState(List<ProtoMsg.stNormalVip7Info> list, int type, int value)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (type == list[i].type && value == list[i].value)
            {
                return (int)list[i].state;
            }
        }
        return 0;
    }
}

public class DPApp : MonoBehaviour
{

    // Use this for initialization
    void Awake()
    {
        UIEventListener.Get(this.gameObject).onClick = Click;
    }

    void Click(GameObject go)
    {
        ModuleManager.Show(ModuleEnum.UI_DISTINGSHUED_PRIVILEGE);
    }
}

public class DPButton : DPButtonState
{
    private Transform button;
    /// <summary>
    /// Added to a claimable row's number so that it sorts above unclaimable rows, whose |i - 10|
    /// keys stay below 100 while a tab has fewer than 110 rows.
    /// </summary>
    private const int sortNumber = 100;
    public DPButton(DpButtonValue dpValue,Transform dpButton)
    {
        data = dpValue;
        button = dpButton;
        UpdateButton();
    }
    /// <summary>
    /// Only state 1 sends a claim request, and the reply listener is registered before sending so
    /// the reply can be caught. States 0 and 2 only show a short popup.
    /// </summary>
    public override void ClickBouns(GameObject go)
    {
        DpButtonValue dp = (DpButtonValue)data;
         switch (dp.state)
        {
            case 0:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("未达到领取条件"),1.5f);
                break;
            case 1:
                ProtoManager.AddMsgListener<ProtoMsg.stRetVip7GetRew_SC>(BounsReceive);
                ProtoMsg.stReqVip7GetRew_CS get = new ProtoMsg.stReqVip7GetRew_CS();
                get.type = (uint)dp.dpValue.type;
                get.value = (uint)dp.dpValue.value;
                ProtoManager.Send(get);
                break;
            case 2:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("奖励已领取"), 1.5f);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The listener is removed first, so a single reply is handled. UpdateButton runs before
    /// UpdateSort because it adjusts number, which Sort reads.
    /// </summary>
    public override void BounsReceive(BaseEvent e)
    {
        ProtoManager.RemoveMsgListener<ProtoMsg.stRetVip7GetRew_SC>(BounsReceive);
        ProtoEvent pe = (ProtoEvent)e;
        ProtoMsg.stRetVip7GetRew_SC dp = pe.GetData<ProtoMsg.stRetVip7GetRew_SC>();
        DpButtonValue dp1 = (DpButtonValue)data;
        dp1.state = (int)dp.state;
        UpdateButton();
        BounsTrips();
        DPSystem.Instance.DpManager.UpdateRedPoint(); 
        DPSystem.Instance.DpManager.UpdateSort();

    }

    public override void UpdateButton()
    {

        DpButtonValue dp = (DpButtonValue)data;
        if (button==null)
        {
            Debug.Log(dp.dpValue.des);
        }
        switch (dp.state)
        {
            case 0:
                NguiUtil.SetGrey(button.gameObject, true);
                button.GetComponentInChildren<UILabel>().text = LanguageXml.GetLanguage("未达成");

                // A type-10 row for the level one above the player's hides its button while in
                // state 0.
                if (dp.dpValue.type == 10 && dp.dpValue.value == Global.ActorInfo.VipLevel + 1)
                {
                    button.gameObject.SetActive(false);
                }
                break;
            case 1:
                NguiUtil.SetGrey(button.gameObject, false);
                button.GetComponentInChildren<UILabel>().text = LanguageXml.GetLanguage("可领取");
                break;
            case 2:
                NguiUtil.SetGrey(button.gameObject, true);
                button.GetComponentInChildren<UILabel>().text = LanguageXml.GetLanguage("已领取");
                break;
            default:
                break;
        }
        SetSortNumber();
    }

    /// <summary>
    /// Keeps number in step with state. Example: key 7 becomes 107 on entering state 1, and the
    /// guard stops repeated calls from stacking the offset. It returns to 7 in state 2, while state
    /// 0 leaves it as is.
    /// </summary>
    private void SetSortNumber()
    {
        DpButtonValue dp = (DpButtonValue)data;
        if (dp!=null)
        {
            switch (dp.state)
            {
                case 0:
                    break;
                case 1:
                    if (dp.number < sortNumber)
                    {
                        dp.number += sortNumber;
                    }
                    break;
                case 2:
                    if (dp.number > sortNumber)
                    {
                        dp.number -= sortNumber;
                    }
                    break;
                default:
                    break;
            }
        }
        
    }

    /// <summary>
    /// Turns the rewards configured for this row's type and value into one popup per item, showing
    /// its name and count.
    /// </summary>
    private void BounsTrips()
    {
        
        DpButtonValue dp = (DpButtonValue)data;
        List<ItemInfo> infos = new List<ItemInfo>();
        List<DpBouns> dpValues = DistinguishedPrivilegeXML.GetListDpValue(dp.dpValue.type,dp.dpValue.value);
        for (int j = 0; j < dpValues.Count; j++)
        {
            ItemInfo info = new ItemInfo(null);
            info.ID = dpValues[j].id;
            info.Count = dpValues[j].num;
            infos.Add(info);
        }
        for (int i = 0; i < infos.Count; i++)
        {
			ItemConf item = SingletonInstance<ConfigManager>.Instance.itemConfMap[infos[i].ID];
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("获得：") + item.Name + " " + infos[i].Count + LanguageXml.GetLanguage("个"), 1.5f);
        }
    }

}
