/*
 * Turns one quick-help entry into a clickable tip and removes it again. GetHelpGrid loads the
 * prefab and hands over its HelpItem, adding the component when the prefab lacks it. The caller
 * then sets CloseFun and Data. Data writes to the label and icon that Awake looks up, so it works
 * only after Awake has run. Every way out (the click, the close button or a matching clear event)
 * goes through OnClose, which reports the type before the object is destroyed.
 */
using System;
using UnityEngine;

/// <summary>
/// A quick-help tip by the toolbar (FastHelpManager): it shows its help type's name and icon
/// (HelpTipsXml, keyed by FastHelpManager.ShortcutType); a click opens the screen the tip is about,
/// and the click, the close button or a "clearShortCut" event of its type (the screens dispatch it
/// once the thing is done) removes the item and tells the manager through CloseFun. Loaded
/// asynchronously from the prefab HelpItem.
/// </summary>
public class HelpItem : MonoBehaviour
{
    private FastHelpData data;
    private Action<int> closeFun;
    private UILabel nameLabel;
    private UITexture icon;

    public static void GetHelpGrid(Action<HelpItem> onComplete)
    {
        Main.Instance.StartLoad("HelpItem", (GameObject go, string name) =>
        {
            // When the prefab fails to load, onComplete is never called, so a caller waiting for
            // the item gets nothing back.
            if (go == null)
            {
                return;
            }
            go.transform.localScale = Vector3.one;
            HelpItem item = go.GetComponent<HelpItem>();
            if (item == null)
            {
                item = go.AddComponent<HelpItem>();
            }
            if (onComplete != null)
            {
                onComplete(item);
            }
        });
    }

    private void Awake()
    {
        nameLabel = transform.Find("nameLabel").GetComponent<UILabel>();
        icon = transform.Find("icon").GetComponent<UITexture>();
        UIEventListener.Get(transform.Find("bg").gameObject).onClick = OnClick;
        UIEventListener.Get(transform.Find("closeBtn").gameObject).onClick = OnClose;
        // Listening starts here and stops in OnDestroy, so every live item hears each
        // CLEAR_SHORT_CUT event and OnClear keeps only those of its own type.
        FastHelpManager.AddEventListener(FastHelpEvent.CLEAR_SHORT_CUT, OnClear);
    }

    private void OnDestroy()
    {
        FastHelpManager.RemoveEventListener(FastHelpEvent.CLEAR_SHORT_CUT, OnClear);
    }

    public Action<int> CloseFun
    {
        set { closeFun = value; }
    }

    public FastHelpData Data
    {
        set
        {
            data = value;
            // data.type must be a key of HelpTipsXml.helpTipsIConDict; the dictionary indexer
            // throws for a missing one.
            helpTipsConf conf = HelpTipsXml.helpTipsIConDict[data.type];
            nameLabel.text = conf.name;
            TextureLoader.Load(AssetUtil.GetItemIconUrl(conf.iconID), (texture) =>
            {
                // The texture arrives later; this check skips it when the item has been destroyed
                // in the meantime.
                if (icon != null)
                {
                    icon.mainTexture = texture;
                }
            });
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void OnClick(GameObject go)
    {
        // Hero cases open the hero panel on data.heroID at the tab for that action; any type not
        // listed falls to the default.
        switch ((FastHelpManager.ShortcutType)data.type)
        {
            case FastHelpManager.ShortcutType.FREE_GET_HERO:
            case FastHelpManager.ShortcutType.RECRUIT_HERO:
                SceneManager.Instance.Load((int)SceneIDEnum.ID40000, SceneEnum.RECRUIT);
                break;
            case FastHelpManager.ShortcutType.STRENGTHEN:
                ModuleManager.Show(ModuleEnum.UI_NEW_EQUIP, new EquipPanelData(0, EquipNewPanel.EquipPanelFlag.QIANG_HUA));
                break;
            case FastHelpManager.ShortcutType.ADVANCE:
                ModuleManager.Show(ModuleEnum.UI_NEW_EQUIP, new EquipPanelData(0, EquipNewPanel.EquipPanelFlag.SHENG_JIE));
                break;
            case FastHelpManager.ShortcutType.HERO_ADVANCE:
                ModuleManager.Show(ModuleEnum.UI_HERO, new HeroPanelData(data.heroID, HeroPanelTag.SHENG_JIE));
                break;
            case FastHelpManager.ShortcutType.HERO_PRACTICE:
                ModuleManager.Show(ModuleEnum.UI_HERO, new HeroPanelData(data.heroID, HeroPanelTag.XIU_LIAN));
                break;
            case FastHelpManager.ShortcutType.HERO_UP_STAR:
                ModuleManager.Show(ModuleEnum.UI_HERO, new HeroPanelData(data.heroID, HeroPanelTag.SHENG_XING));
                break;
            case FastHelpManager.ShortcutType.HERO_UP_LV:
            case FastHelpManager.ShortcutType.HEOR_FRAG:
                ModuleManager.Show(ModuleEnum.UI_HERO, new HeroPanelData(data.heroID, HeroPanelTag.SHENG_JI));
                break;
            case FastHelpManager.ShortcutType.CHAPTER_AWARD:
            case FastHelpManager.ShortcutType.JING_YING_BOX:
                ModuleManager.Show(ModuleEnum.UI_FUBEN);
                break;
            case FastHelpManager.ShortcutType.JEWEL_INSET:
                ModuleManager.Show(ModuleEnum.UI_BaoShi);
                break;
            case FastHelpManager.ShortcutType.GENIUS_STUDY:
                ModuleManager.Show(ModuleEnum.UI_SecretBook);
                break;
            case FastHelpManager.ShortcutType.HELPER_ACTIVITY_FETCHPOWER:
                ModuleManager.Show(ModuleEnum.UI_GET_POWER_PANEL, 111u);
                break;
            case FastHelpManager.ShortcutType.RESOURCE_BACK:
                ModuleManager.Show(ModuleEnum.UI_WELFARE);
                break;
            default:
                // The timed activities (escort, camp war, money tree, world boss...) are joined from the calendar.
                ModuleManager.Show(ModuleEnum.UI_ACTIVE);
                break;
        }
        // Whatever screen opened, the tip is spent and removes itself.
        OnClose(go);
    }

    private void OnClear(BaseEvent e)
    {
        // The event's data is cast to ShortcutType and then to int to match data.type; an item
        // whose Data was never set ignores the event.
        if (data != null && (int)(FastHelpManager.ShortcutType)((FastHelpEvent)e).data == data.type)
        {
            OnClose(null);
        }
    }

    private void OnClose(GameObject go)
    {
        // closeFun gets the type before Destroy so the manager can drop its entry; without
        // CloseFun or Data the object is still destroyed.
        if (closeFun != null && data != null)
        {
            closeFun(data.type);
        }
        Destroy(gameObject);
    }
}
