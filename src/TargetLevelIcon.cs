/*
 * Drives the level-goal icon in the HUD: it registers itself as the controller's static icon,
 * opens the goal view on click, and listens for the server's current-goal message. Each message
 * stores the goal ID on TargetLevelController and calls FrushTargetTask, which looks up the goal
 * config and loads a hero or item icon along with its level label.
 */
using ProtoMsg;
using UnityEngine;

public class TargetLevelIcon : MonoBehaviour {
    private UILabel label_Level;
    private Transform targetLevel;

    private UITexture iconTexture;


    private Transform effect;


	// Use this for initialization
	void Awake () {
        TargetLevelController.targetLevelIcon = this;

	    targetLevel = transform.Find("Sprite_Task");
        label_Level = CommonUtil.GetComponent<UILabel>(transform, "Sprite/Label");
        iconTexture = CommonUtil.GetComponent<UITexture>(transform, "Texture");

        UIEventListener.Get(targetLevel.gameObject).onClick = TargetLevelController.Instance.OpenTargetLevel;

        GuideUtils.AddGuideInfo(gameObject, 97);
        ProtoManager.AddMsgListener<stRefreshCurGogal_SC>(stRefreshCurGogal_SC);
	}

    void stRefreshCurGogal_SC(BaseEvent e)
    {
        ProtoEvent proto = e as ProtoEvent;

        stRefreshCurGogal_SC msg = proto.GetData<stRefreshCurGogal_SC>();

        TargetLevelController.iconId = (int)msg.id;

        FrushTargetTask();
    }

    private void onAddHeroComplete(BaseEvent obj)
    {
        FrushTargetTask();

        // Unsubscribes itself after the first addHero event, so it refreshes only once per
        // registration.
        PlayerManager.Instance.RemoveEventListener("addHero", onAddHeroComplete);
    }

    //红点
    public bool IsRedPoint()
    {
        // Checks for a RedPoint on this object or its children.
        RedPoint redPoint = gameObject.GetComponentInChildren<RedPoint>();
        if (redPoint == null)
        {
            return false;
        }
        return true;
    }

    public void FrushTargetTask()
    {
        int id = TargetLevelController.iconId;
        TargetLevelConf conf = ConfigManager.Instance.TargetLevelConfDictionary[id];
        if (conf == null)
        {
            return;
        }

        // OpenType 1 and 3 load a hero fight icon and 2 loads an item icon; other types keep the
        // old texture but still update the label.
        if (conf.OpenType == 1 || conf.OpenType == 3)
        {
            TextureLoader.Load(AssetUtil.GetHeroFightIconUrl(conf.levelIcon), (texture) =>
            {
                iconTexture.mainTexture = texture;
                iconTexture.MakePixelPerfect();
            });
        }
        else if (conf.OpenType == 2)
        {
            TextureLoader.Load(AssetUtil.GetItemIconUrl(conf.levelIcon), (texture) =>
            {
                iconTexture.mainTexture = texture;
                iconTexture.MakePixelPerfect();
            });
        }

        label_Level.text = conf.OpenLevel.ToString() + LanguageXml.GetLanguage("级领取");
    }

}
