/*
 * Shows a three-level location chooser made of one SingleAreaGroup per level. On Show it loads the
 * stored location id and seeds the three shared area names that the groups read and change. OK
 * looks up the location that matches the three names, sends its id and coordinates in a
 * stReqCurPosition_CS message and stores the new id. Cancel and OK both end in Hide, which unhooks
 * the groups and the buttons.
 */
using UnityEngine;
using ProtoBuf;
using ProtoMsg;

/// <summary>
/// 选择地区的类.
/// </summary>
public class ChooseArea : MonoBehaviour
{
    public GameObject okBtn;
    public GameObject cancelBtn;

    private UILabel titleTxt;
    //地区:
    private UILabel label1;
    //主要城市:
    private UILabel label2;
    //城市各区:
    private UILabel label3;

    //地区列表
    private SingleAreaGroup singleAreaGroup1;
    //主要城市列表
    private SingleAreaGroup singleAreaGroup2;
    //城市各区列表
    private SingleAreaGroup singleAreaGroup3;

    void Awake()
    {
        okBtn = transform.FindChild("okBtn").gameObject;
        cancelBtn = transform.FindChild("cancelBtn").gameObject;
        titleTxt = transform.FindChild("TitleTxt").GetComponent<UILabel>();
        label1 = transform.FindChild("Label1").GetComponent<UILabel>();
        label2 = transform.FindChild("Label2").GetComponent<UILabel>();
        label3 = transform.FindChild("Label3").GetComponent<UILabel>();

        titleTxt.text = LanguageXml.GetLanguage("请选择您的位置");
        label1.text = LanguageXml.GetLanguage("地区");
        label2.text = LanguageXml.GetLanguage("主要县市");
        label3.text = LanguageXml.GetLanguage("县市各区");
        //地区
        singleAreaGroup1 = transform.FindChild("AreaSearchList").gameObject.AddComponent<SingleAreaGroup>();
        singleAreaGroup1.AreaType = AreaType.Area1;
        //主要城市
        singleAreaGroup2 = transform.FindChild("CitySearchList").gameObject.AddComponent<SingleAreaGroup>();
        singleAreaGroup2.AreaType = AreaType.Area2;
        //城市各区
        singleAreaGroup3 = transform.FindChild("DistrictSearchList").gameObject.AddComponent<SingleAreaGroup>();
        singleAreaGroup3.AreaType = AreaType.Area3;
    }

    public void Show()
    {
        gameObject.SetActive(true);

        LocationConf locationConf = SingletonInstance<ConfigManager>.Instance.GetLocationConf(ActorInfoPanel.locationId.Value);
        // The names are seeded before the groups' Show subscribes to their change events.
        ActorInfoPanel.locationAreaName1.Value = locationConf.area1;
        ActorInfoPanel.locationAreaName2.Value = locationConf.area2;
        ActorInfoPanel.locationAreaName3.Value = locationConf.area3;

        UIEventListener.Get(okBtn).onClick = onSelectArea;
        UIEventListener.Get(cancelBtn).onClick = onHide;

        // Groups are shown in order 1, 2, 3, which sets the order their change handlers subscribe
        // in.
        singleAreaGroup1.Show(ShowSingleAreaGroupAction);
        singleAreaGroup2.Show(ShowSingleAreaGroupAction);
        singleAreaGroup3.Show(ShowSingleAreaGroupAction);
    }

    /// <summary>
    /// 显示某个地区分组时,先隐藏掉剩余的两个地区
    /// </summary>
    /// <param name="singleAreaGroup"></param>
    private void ShowSingleAreaGroupAction(SingleAreaGroup singleAreaGroup)
    {
        // Keeps only the group that was just expanded open by collapsing the other two.
        if (singleAreaGroup != singleAreaGroup1) singleAreaGroup1.onHideSelectView(null);
        if (singleAreaGroup != singleAreaGroup2) singleAreaGroup2.onHideSelectView(null);
        if (singleAreaGroup != singleAreaGroup3) singleAreaGroup3.onHideSelectView(null);
    }

    /// <summary>
    /// 确定选定区域
    /// </summary>
    /// <param name="go"></param>
    void onSelectArea(GameObject go)
    {
        string local1 = ActorInfoPanel.locationAreaName1.Value;
        string local2 = ActorInfoPanel.locationAreaName2.Value;
        string local3 = ActorInfoPanel.locationAreaName3.Value;
        // The chosen location is found from the three names rather than a stored id, so any mix of
        // names that the groups allowed is accepted.
        LocationConf locationConf = SingletonInstance<ConfigManager>.Instance.GetLocationConf(local1, local2, local3);

        //选择地区通知协议;
        stReqCurPosition_CS sendData = new stReqCurPosition_CS();
        sendData.id = (uint)locationConf.id;
        sendData.latitude = locationConf.latitude;
        sendData.longitude = locationConf.longitude;
        ProtoManager.Send(sendData);

        // Storing the id makes the next Show start from this location.
        ActorInfoPanel.locationId.Value = locationConf.id;

        Hide();
    }

    void onHide(GameObject go)
    {
        Hide();
    }

    public void Hide()
    {
        singleAreaGroup1.Hide();
        singleAreaGroup2.Hide();
        singleAreaGroup3.Hide();

        gameObject.SetActive(false);

        // Clearing the handlers pairs with Show, which assigns them again each time.
        UIEventListener.Get(okBtn).onClick = null;
        UIEventListener.Get(cancelBtn).onClick = null;
    }
}
