/*
 * Persistent chat bar. Setup loads the UI_CHAT_TOOLBAR prefab, keeps it inactive and survives
 * scene loads; initShow then activates it, attaches this component and records its bottom-aligned
 * position. Hide and Show move the bar off-screen and back instead of deactivating it, and add or
 * remove a guide marker on the settings button. UpdateChat stacks messages as ChatInToolbarLabel
 * rows in a scroll view and recycles old rows. The voice buttons send recorded clips to a channel
 * taken from each button's name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ChatInToolBar : MonoBehaviour
{
    private static GameObject mainMenuGo;
    /// <summary>
    /// Set false when Setup starts and true in the load callback; initShow uses mainMenuGo, which
    /// stays null until this is true.
    /// </summary>
    public static bool isLoadComplete;
    /// <summary>
    /// Static, recorded by initShow; Show moves the bar back here after Hide parks it at x 10000.
    /// </summary>
    private static Vector3 currentPos;

    private GuideInfo setBtnGuideInfo;

    private List<Transform> tfList = new List<Transform>();

    //transform
    private UIButton liaotianBtn;
    private UIButton chatSettingBtn;
    private UIScrollView liaotianPanel;
    private UILabel liaotianLabel;
    public UIButton paopaoBtn;
    private UIGrid chatGrid;
    private ChatInToolbarLabel lastLabel;
    private List<ChatInToolbarLabel> labelList;
    /// <summary>
    /// Static and only incremented. Each newly created row gets the next depth, starting at 4041,
    /// so later rows draw above earlier ones.
    /// </summary>
    private static int DEPTH = 4040;
    private UIButton QuickChatBtn;
    private GuideInfo guideInfo;
    private int gapX = 118;

    public static void Setup()
    {
        isLoadComplete = false;
        Main.Instance.StartLoad("UI_CHAT_TOOLBAR", (GameObject go, string tag) =>
        {
            mainMenuGo = go;
            mainMenuGo.SetActive(false);
            GameObject.DontDestroyOnLoad(mainMenuGo);
            isLoadComplete = true;
        });
    }

    public static ChatInToolBar initShow()
    {
        GameObject go = mainMenuGo;
        go.SetActive(true);
        GameObject.DontDestroyOnLoad(go);
        go.AddComponent<ChatInToolBar>();
        go.transform.position += Global.GUIRootOffset;
        ResizeUtil.AlignToBottom(go);
        currentPos = go.transform.position;
        return go.GetComponent<ChatInToolBar>();
    }

    public void Hide()
    {
		RemoveGuideInfo();
        // Moving the bar away instead of deactivating it keeps the object active, so UpdateChat
        // still resets the scroll view while the bar is hidden.
        transform.position = new Vector3(10000,0,0);
    }

    public void Show()
    {
        transform.position = currentPos;
        AddGuideInfo();
    }


    public void Clear()
    {
        if (labelList != null)
        {
            foreach (ChatInToolbarLabel label in labelList)
            {
                UnityEngine.GameObject.Destroy(label.Label.transform.gameObject);
            }
            labelList.Clear();
        }
        lastLabel = null;
    }

    private void RemoveGuideInfo()
    {
        if (setBtnGuideInfo != null)
        {
            Destroy(setBtnGuideInfo);
        }
    }

    private void AddGuideInfo()
    {
        if (chatSettingBtn != null)
        {
            // Each Show adds a new GuideInfo and each Hide destroys the one most recently added.
            setBtnGuideInfo = chatSettingBtn.gameObject.AddComponent<GuideInfo>();
            setBtnGuideInfo.transform = chatSettingBtn.transform;
            setBtnGuideInfo.id = 51101;
        }
    }

    public void Awake()
    {
        liaotianBtn = CommonUtil.GetComponent<UIButton>(transform, "liaotianBg");
        liaotianPanel = CommonUtil.GetComponent<UIScrollView>(transform, "liaotianPanel");
        liaotianLabel = CommonUtil.GetComponent<UILabel>(transform, "liaotianPanel/liaotianLabel");
        chatSettingBtn = CommonUtil.GetComponent<UIButton>(transform, "settingBtn");

        chatGrid = CommonUtil.GetComponent<UIGrid>(transform, "chatGrid");
        paopaoBtn = CommonUtil.GetComponent<UIButton>(transform, "chatGrid/paopaoBtn");
        paopaoBtn.gameObject.SetActive(false);

        QuickChatBtn = CommonUtil.GetComponent<UIButton>(transform, "quickChatBtn");
        QuickChatBtn.gameObject.SetActive(false);
        UIEventListener.Get(liaotianBtn.gameObject).onClick = OnLiaotianClick;
        UIEventListener.Get(chatSettingBtn.gameObject).onClick = OnChatSettingClick;
        UIEventListener.Get(paopaoBtn.gameObject).onClick = onPaopaoClick;
        // Registers whichever of voiceBtn_2 to voiceBtn_7 exist and skips the missing ones.
        for (int i = 2; i <= 7; i++)
        {
            Transform t = transform.Find("chatGrid/voiceBtn_" + i);
            if (t)
            {
                VoiceManager.Instance.AddVoiceController(t.gameObject, OnVoiceHandler);
            }
        }
        GameObject go = transform.Find("liaotianBtn").gameObject;
        UIEventListener.Get(go).onClick = OnLiaotianClick;

        PaopaoChatCountManager.AddEventListener(PaopaoChatCountManager.SHOW_MIC, ShowQuickMic);
        PaopaoChatCountManager.AddEventListener(PaopaoChatCountManager.HIDE_MIC, HideQuickMic);

        // This list order is the left-to-right order ChatToolBarLayOut uses, and inactive entries
        // take no slot.
        tfList.Add(transform.Find("chatGrid/voiceBtn_7"));
        tfList.Add(transform.Find("chatGrid/voiceBtn_3"));
        tfList.Add(transform.Find("chatGrid/voiceBtn_4"));
        tfList.Add(paopaoBtn.gameObject.transform);

        liaotianLabel.gameObject.SetActive(false);
        labelList = new List<ChatInToolbarLabel>();

        (transform.Find("chatGrid/voiceBtn_7/Label").gameObject.GetComponent<UILabel>() as UILabel).text = LanguageXml.GetLanguage("世界");
        (transform.Find("chatGrid/voiceBtn_3/Label").gameObject.GetComponent<UILabel>() as UILabel).text = LanguageXml.GetLanguage("阵营");
        (transform.Find("chatGrid/voiceBtn_4/Label").gameObject.GetComponent<UILabel>() as UILabel).text = LanguageXml.GetLanguage("门派");
        (transform.Find("chatGrid/paopaoBtn/Label").gameObject.GetComponent<UILabel>() as UILabel).text = LanguageXml.GetLanguage("泡泡");
    }

    public void changeToNormal()
    {
        Show();
        // Normal scenes hide voiceBtn_3 and camp war shows it; the row is then laid out again so
        // no gap is left.
        transform.Find("chatGrid/voiceBtn_3").gameObject.SetActive(false);
        ChatToolBarLayOut();
    }

    public void changeToCampWar()
    {
        Show();
        transform.Find("chatGrid/voiceBtn_3").gameObject.SetActive(true);
        ChatToolBarLayOut();
    }

    public void ChatToolBarLayOut()
    {
        // While a function guide runs, the buttons are left where they are.
        if (!GuideManager.Instance.isFuncGuideRuning)
        {
            int num = 0;
            foreach (Transform btn in tfList)
            {
                if (btn.gameObject.activeSelf)
                {
                    // With voiceBtn_3 hidden and paopaoBtn active, voiceBtn_7 goes to x 0,
                    // voiceBtn_4 to 118 and paopaoBtn to 236.
                    btn.localPosition = new Vector3(num * gapX, 0);
                    num++;
                }
            }
        }
    }
    private void OnLiaotianClick(GameObject obj)
    {
        // In battle, arena, GVG, camp or faction battle the chat module opens with extra flags;
        // elsewhere it opens with defaults.
        if (SceneManager.Instance.SceneType == SceneEnum.BATTLE || SceneManager.Instance.ProcessType == SCENE_PLAY_TYPE.ARENA
		    || SceneManager.Instance.ProcessType == SCENE_PLAY_TYPE.GVG || CampTuiController.isCamp || FactionBattleManager.primary != null)
        {
            ModuleManager.Show(ModuleEnum.UI_CHAT, null, false, false, true); 
        }
        else
        {
            ModuleManager.Show(ModuleEnum.UI_CHAT); 
        }
        UpdateGuideInfo(obj);
    }

    private void OnChatSettingClick(GameObject obj)
    {
        GuideUtils.UpdateGuideInfo(obj);
        if (SceneManager.Instance.SceneType == SceneEnum.BATTLE || SceneManager.Instance.ProcessType == SCENE_PLAY_TYPE.ARENA
            || SceneManager.Instance.ProcessType == SCENE_PLAY_TYPE.GVG || CampTuiController.isCamp || FactionBattleManager.primary != null)
        {
            ModuleManager.Show(ModuleEnum.UI_CHAT_SETTING_PANEL, null, false, false, true);
        }
        else
        {
            ModuleManager.Show(ModuleEnum.UI_CHAT_SETTING_PANEL); 
        }
    }

    private void onPaopaoClick(GameObject obj)
    {
        if (SceneManager.Instance.SceneType == SceneEnum.BATTLE || SceneManager.Instance.ProcessType == SCENE_PLAY_TYPE.ARENA
            || SceneManager.Instance.ProcessType == SCENE_PLAY_TYPE.GVG || CampTuiController.isCamp || FactionBattleManager.primary != null)
        {
            ModuleManager.Show(ModuleEnum.UI_PAOPAO_BOX, null, false, false, true);
        }
        else {
            ModuleManager.Show(ModuleEnum.UI_PAOPAO_BOX); 
        }
        UpdateGuideInfo(obj);
    }

    private void UpdateGuideInfo(GameObject obj)
    {
        if (GuideManager.Instance.isFuncGuideRuning)
        {
            GuideInfo info = obj.GetComponent<GuideInfo>();
			if(info != null)
			{
            	info.isClick = true;
			}
        }
    }

    public void UpdateChat(ChatMessageInfo info)
    {
        ChatInToolbarLabel label;
        // Once more than ten rows exist the oldest is reused, so at most eleven are kept. A reused
        // row keeps its depth and parent.
        if (labelList.Count > 10)
        {
            label = labelList[0];
            labelList.RemoveAt(0);
        }
        else
        {
            DEPTH++;
            label = new ChatInToolbarLabel(liaotianLabel);
            label.Label.transform.parent = liaotianPanel.transform;
            UIWidget widget = label.Label.GetComponent<UIWidget>() as UIWidget;
            widget.depth = DEPTH;
        }

        labelList.Add(label);
        label.Info = info;
        // Rows stack downward from a top-left pivot. The first goes at y = -40 + its height, and
        // each later row at the previous row's y minus that row's height. A first row of height 40
        // sits at 0 and the next at -40. Recycled rows also go below lastLabel, and Clear resets
        // lastLabel so stacking starts over.
        if (lastLabel == null)
        {
            label.Label.transform.localPosition = new Vector3(0, -40 + label.Height, 0);
        }
        else
        {
            label.Label.transform.localPosition = new Vector3(0, lastLabel.Label.transform.localPosition.y - lastLabel.Height, 0);
        }
        lastLabel = label;
        if (gameObject.activeSelf)
        {
            liaotianPanel.ResetPosition();
        }
    }

    private void OnVoiceHandler(SingleVoiceModel voice, GameObject obj)
    {
        // The channel is the second part of the button name split on Split.SPLIT_UNDERLINE, parsed
        // by Convert.ToInt32, which throws if that part is not numeric.
        int channel = Convert.ToInt32(obj.name.Split(Split.SPLIT_UNDERLINE)[1]);
        // CLIENT_GUILD is sent as FACTION. CLIENT_PARTY is refused with a prompt while the GANG
        // feature is not open.
        if (channel == (int)CHANNEL.CLIENT_GUILD)
        {
            channel = (int)CHANNEL.FACTION;
        }
        else if (channel == (int)CHANNEL.CLIENT_PARTY && !AppOpenManager.Contains((int)AppType.GANG))
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("门派功能未开启！"), 1.5f);
            return;
        }

        ByteArray ba = new ByteArray();
        // The payload is VOICE_TAG, the clip id, "||" and the time. ChatInToolbarLabel.SetText
        // splits this on '|' into the id, an empty part and the time.
        ba.WriteUTFBytes(VoiceManager.VOICE_TAG + voice.id + "||" + voice.time, ENCODE.UTF8);
        SocketManager.Send(PROTOCOL.CS_CHAT, channel, ba);
    }

    void ShowQuickMic(BaseEvent e)
    {
        QuickChatBtn.gameObject.SetActive(true);
        PaopaoQuickTalk.Instance.ShowList(PaopaoChatCountManager.Instance.List, QuickChatBtn.gameObject);
    }

    void HideQuickMic(BaseEvent e)
    {
        QuickChatBtn.gameObject.SetActive(false);
        PaopaoQuickTalk.Instance.ClearList();
    }
}
