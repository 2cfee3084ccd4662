/*
 * Dialog that lets the player choose between quick and normal fight, with a checkbox that drives
 * CampManager's isShowPkTips flag. OnShow sets IsSelectFight from the user info, and the two
 * buttons act as a radio pair through that property. The OK button saves the choice to
 * SettingManager, stores the checkbox state in CampManager and hides the dialog.
 */
using UnityEngine;

public class PKTips : AppModule
{
    UISprite fangkuang;
    GameObject duigou;

    GameObject quickFight;
    GameObject quickFightSelect;

    GameObject normalFight;
    GameObject normalFightSelect;

    bool isSelectFight = true;

    protected override void OnAwake()
    {
        this.fangkuang = this.transform.Find("fangkuang").GetComponent<UISprite>();
        this.duigou = this.transform.Find("fangkuang/duigou").gameObject;

        this.quickFight = this.transform.Find("quickFight").gameObject;
        this.normalFight = this.transform.Find("normalFight").gameObject;

        this.quickFightSelect = quickFight.transform.Find("select").gameObject;
        this.normalFightSelect = normalFight.transform.Find("select").gameObject;

        UIEventListener.Get(quickFight).onClick = onClickFight;
        UIEventListener.Get(normalFight).onClick = onClickNormal;

        Transform okBtn = this.transform.Find("okBtn");
        UIEventListener.Get(okBtn.gameObject).onClick = OnOkClick;
        
        UIEventListener.Get(fangkuang.gameObject).onClick = OnFangKuangClick;
    }

    protected override void OnHide()
    {

    }

    protected override void OnShow()
    {
        // This is inverted: IsSelectFight is true when the stored quick_fight flag is false.
        this.IsSelectFight = !MassiveBufferManager.UserInfo.quick_fight;
    }

    public bool IsSelectFight
    {
        get { return this.isSelectFight; }
        set
        {
            this.isSelectFight = value;
            this.quickFightSelect.SetActive(this.isSelectFight);
            this.normalFightSelect.SetActive(!this.isSelectFight);
        }
    }

    void onClickFight(GameObject obj)
    {
        // Acts only when the other option is selected, so clicking the active option changes
        // nothing.
        if (!this.isSelectFight)
        {
            IsSelectFight = !IsSelectFight;
        }
    }

    void onClickNormal(GameObject obj)
    {
        if (this.isSelectFight)
        {
            IsSelectFight = !IsSelectFight;
        }
    }

    void OnOkClick(GameObject obj)
    {
        SingletonInstance<SettingManager>.Instance.setQuickFightFlag(IsSelectFight);

        // A checked box (duigou active) clears isShowPkTips and an unchecked one sets it.
        if(duigou.activeSelf)
        {
            SingletonInstance<CampManager>.Instance.isShowPkTips = false;
        }else
        {
            SingletonInstance<CampManager>.Instance.isShowPkTips = true;
        }

        Hide();
    }

    void OnFangKuangClick(GameObject obj)
    {
        // Clicking the box toggles its check mark.
        duigou.SetActive(!duigou.activeSelf);
    }

}
