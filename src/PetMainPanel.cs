/*
 * Pet list panel with three filter drop-downs for quality, chase state and result state, built
 * from localized option lists. The selected indices are static, so they are shared by all
 * instances and kept after the panel closes. A reopened panel therefore shows the remembered
 * option in each drop-down, or the drop-down's title when the index is 0. Each selection callback
 * stores the callback index minus one and then calls UpdateSearchType.
 */
using System.Collections.Generic;

public class PetMainPanel : AppModule
{
    string QUALITY_TITLE;
    string CHASE_STATE_TITLE;
    string RESULT_STATE_TITLE;
    List<string> qualityNameList;
    List<string> chaseStateNameList;
    List<string> resultStateNameList;

    /// <summary>
    /// These are static and shared by every instance for the lifetime of the process, so a new
    /// panel starts from the last selection.
    /// </summary>
    static int qualityIndex;
    static int chaseStateIndex;
    static int resultStateIndex;

    private DropListGroup dropListGroup;
    private UIButton _addBtn;
    private UIButton _flowBtn;
    private UIButton _getBtn;


    public PetMainPanel()
    {
        // These titles are shown on a drop-down in place of an option whenever its stored index is
        // 0.
        QUALITY_TITLE = LanguageXml.GetLanguage("品质");
        CHASE_STATE_TITLE = LanguageXml.GetLanguage("追打状态");
        RESULT_STATE_TITLE = LanguageXml.GetLanguage("造成状态");
        // Position 0 of each list is the "all" option, and later positions follow the order in
        // which entries are added. Stored indices refer to these positions, so reordering the
        // entries changes what a saved index selects.
        qualityNameList = new List<string>();
        qualityNameList.Add(LanguageXml.GetLanguage("全部"));
        qualityNameList.Add(LanguageXml.GetLanguage("绿"));
        qualityNameList.Add(LanguageXml.GetLanguage("蓝"));
        qualityNameList.Add(LanguageXml.GetLanguage("紫"));
        qualityNameList.Add(LanguageXml.GetLanguage("金"));
        qualityNameList.Add(LanguageXml.GetLanguage("橙"));
        qualityNameList.Add(LanguageXml.GetLanguage("红"));
        chaseStateNameList = new List<string>();
        chaseStateNameList.Add(LanguageXml.GetLanguage("全部"));
        chaseStateNameList.Add(LanguageXml.GetLanguage("追击天"));
        chaseStateNameList.Add(LanguageXml.GetLanguage("追击地"));
        chaseStateNameList.Add(LanguageXml.GetLanguage("追击人"));
        // The result-state list has 14 entries, from index 0 for "all" to index 13.
        resultStateNameList = new List<string>();
        resultStateNameList.Add(LanguageXml.GetLanguage("全部"));
        resultStateNameList.Add(LanguageXml.GetLanguage("天"));
        resultStateNameList.Add(LanguageXml.GetLanguage("地"));
        resultStateNameList.Add(LanguageXml.GetLanguage("人"));
        resultStateNameList.Add(LanguageXml.GetLanguage("中毒"));
        resultStateNameList.Add(LanguageXml.GetLanguage("点燃"));
        resultStateNameList.Add(LanguageXml.GetLanguage("流血"));
        resultStateNameList.Add(LanguageXml.GetLanguage("混乱"));
        resultStateNameList.Add(LanguageXml.GetLanguage("标记"));
        resultStateNameList.Add(LanguageXml.GetLanguage("眩晕"));
        resultStateNameList.Add(LanguageXml.GetLanguage("定身"));
        resultStateNameList.Add(LanguageXml.GetLanguage("麻痹"));
        resultStateNameList.Add(LanguageXml.GetLanguage("睡眠"));
        resultStateNameList.Add(LanguageXml.GetLanguage("封穴"));
    }

    protected override void OnAwake()
    {
        base.OnAwake();
        CloseButton.AddCloseButton(transform, Hide);
        List<DropListElement> list = new List<DropListElement>();
        // A nonzero stored index shows that entry of the list as the initial text. An index of 0
        // shows the title instead.
        DropListElement elementQuality = new DropListElement(transform.Find("qualitySearchList"), qualityNameList, qualityIndex != 0 ? qualityNameList[qualityIndex] : QUALITY_TITLE, OnQualitySelect);
        list.Add(elementQuality);
        DropListElement elementChaseState = new DropListElement(transform.Find("chaseStateSearchList"), chaseStateNameList, chaseStateIndex != 0 ? chaseStateNameList[chaseStateIndex] : CHASE_STATE_TITLE, OnChaseStateSelect);
        list.Add(elementChaseState);
        DropListElement elementResultState = new DropListElement(transform.Find("resultStateSearchList"), resultStateNameList, resultStateIndex != 0 ? resultStateNameList[resultStateIndex] : RESULT_STATE_TITLE, OnResultStateSelect);
        list.Add(elementResultState);
        // All three drop-downs are handed to a single DropListGroup.
        dropListGroup = new DropListGroup();
        dropListGroup.AddDropList(list);
        this._addBtn = transform.Find("layer/addBtn").gameObject.GetComponent<UIButton>();
        this._flowBtn = transform.Find("layer/flowBtn").gameObject.GetComponent<UIButton>();
        this._getBtn = transform.Find("layer/getBtn").gameObject.GetComponent<UIButton>();
        // The get button starts hidden. The add and flow buttons are only cached here.
        this._getBtn.gameObject.SetActive(false);
    }

    void OnQualitySelect(int index)
    {
        // The callback index is stored minus one, so a callback index of 2 is kept as 1.
        qualityIndex = index;
        qualityIndex -- ;
        UpdateSearchType();
    }

    void OnChaseStateSelect(int index)
    {
        // Same minus-one mapping as the quality callback.
        chaseStateIndex = index;
        chaseStateIndex --;
        UpdateSearchType();
    }

    void OnResultStateSelect(int index)
    {
        // Same minus-one mapping as the quality callback.
        resultStateIndex = index;
        resultStateIndex--;
        UpdateSearchType();
    }

    void UpdateSearchType()
    {
    }

    protected override void OnShow()
    {
        base.OnShow();
    }

    protected override void OnHide()
    {
        base.OnHide();
    }
}
