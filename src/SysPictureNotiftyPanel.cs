/*
 * Steps through the notice pictures listed for SYS_PIC_TXT, one per confirm press. OnAwake loads
 * the first picture and each later press loads the next. The press after the last picture hides
 * the panel, and OnHide then opens the system news module.
 */
using System.Collections.Generic;
using ProtoBuf;
using ProtoMsg;
using UnityEngine;
public class SysPictureNotiftyPanel : AppModule
{
    UITexture bgTexture;

    int index;
    int picTotalNum;
    List<int> resIdList;
    public SysPictureNotiftyPanel()
    {
    }

    protected override void OnAwake()
    {
        bgTexture = transform.Find("Texture").gameObject.GetComponent<UITexture>();
        UIEventListener.Get(transform.Find("confirmBtn").gameObject).onClick = OnConfirm;
        resIdList = ConfigManager.Instance.GetSysNotifyConf((int)SysNotfyType.SYS_PIC_TXT).resIdList;
        picTotalNum = resIdList.Count;
        index = 0;
        OnConfirm(null);
        transform.Find("UILabel_0").GetComponent<UILabel>().text = LanguageXml.GetLanguage("公告");
        transform.Find("confirmBtn/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("我知道了");
        base.OnAwake();
    }

    protected override void OnHide()
    {
        ModuleManager.Show(ModuleEnum.UI_SYSTEM_NEWS, null, false, false, true);
        base.OnHide();
    }

    private void OnConfirm(GameObject go)
    {
        // index advances only when a load finishes, so a press during loading loads the same
        // picture again. An empty list hides the panel during OnAwake.
        if (index >= picTotalNum)
        {
            Hide();
        }
        else if (index < picTotalNum)
        {
            LoadingAlert.ShowAlarm(string.Empty, false, 0, true);
            TextureLoader.Load(AssetUtil.GetSysPicNotifyBgUrl(resIdList[index]),(texture) =>
            {
                LoadingAlert.HideAlarm();
                bgTexture.mainTexture = texture;
                index++;
            });
        }
    }

}
