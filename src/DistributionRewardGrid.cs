/*
 * A list row that shows one member's name, post and count, and toggles an optional highlight child
 * when selected. The Data setter writes into labels found in OnAwake, so it depends on that lookup
 * having run first.
 */
using UnityEngine;
using ProtoMsg;
public class DistributionRewardGrid : MonoBehaviour {
    protected GameObject select;
    protected UILabel nameTxt;
    protected UILabel postTxt;
    protected UILabel fightTxt;
    protected bool isSelect=false;
    private object data;
	private void Awake () {
        OnAwake();
	}

    protected virtual void OnAwake()
    {
        nameTxt = transform.Find("nameTxt").gameObject.GetComponent<UILabel>();
        postTxt = transform.Find("postTxt").gameObject.GetComponent<UILabel>();
        fightTxt = transform.Find("fightTxt").gameObject.GetComponent<UILabel>();

        Transform selectbg=transform.Find("select");
        if(selectbg!=null)
        {
            select = selectbg.gameObject;
            IsSelect = false;
        }
    }

    public bool IsSelect
    {
        get { return this.isSelect; }
        set
        {
            isSelect = value;
            select.SetActive(value);
        }
    }
    public virtual object Data
    {
        get { return this.data; }
        set 
        {
            stRetGBMemberInfo info = value as stRetGBMemberInfo;
                this.data = info;
                nameTxt.text = info.name;
                // The member's position is cast to int and used as an index into GANG_POST, so it
                // must fall within that table's range.
                postTxt.text=GangJobEnum.GANG_POST[(int)info.position];
                fightTxt.text = info.count+LanguageXml.GetLanguage("次");
        }
    }
}
