/*
 * Shows a skill icon with a selection background, an optional name and at most one of three
 * output-type markers. Setting SkillID looks the skill up in the skill config and shows the marker
 * that matches OutputPursueType. It swaps the icon texture only when the icon id changes,
 * cancelling this grid's request for the old icon first. IsShowName is read only inside the
 * SkillID setter, so it must be set before SkillID to take effect.
 */
using UnityEngine;
using ProtoMsg;

public class SkillGrid : MonoBehaviour {
	private Transform bgSelect;
	private UITexture icon;
    // 放大镜标识，1：攻，2：防，3：辅
    private UISprite pursueIcon_1;
    private UISprite pursueIcon_2;
    private UISprite pursueIcon_3;
	private int id;
	private int iconID;
	public static SkillGrid GetSkillGrid(){
		GameObject go = Main.Instance.StartLoadGrid("SkillGrid");
		go.AddComponent<SkillGrid>();
		return go.GetComponent<SkillGrid>();
	}
	
	public void Awake(){

		bgSelect = transform.Find("bgSelect");
		icon = CommonUtil.GetComponent<UITexture>(transform, "icon");
		pursueIcon_1 = CommonUtil.GetComponent<UISprite>(transform, "pursueIcon_1");
        pursueIcon_2 = CommonUtil.GetComponent<UISprite>(transform, "pursueIcon_2");
        pursueIcon_3 = CommonUtil.GetComponent<UISprite>(transform, "pursueIcon_3");
        pursueIcon_1.gameObject.SetActive(false);
        pursueIcon_2.gameObject.SetActive(false);
        pursueIcon_3.gameObject.SetActive(false);
        nameLabel = CommonUtil.GetComponent<UILabel>(transform, "nameLabel");
		Select = false;
		
	}

    public int SkillID
    {
        get { return id; }
        set
        {
            id = value;
            // Throws if the id is not in skillMap.
            SkillConf conf = SingletonInstance<ConfigManager>.Instance.skillMap[id];
            // All three markers are hidden first, so a type other than 1, 2 or 3 leaves none
            // shown.
            pursueIcon_1.gameObject.SetActive(false);
            pursueIcon_2.gameObject.SetActive(false);
            pursueIcon_3.gameObject.SetActive(false);
            if (conf.OutputPursueType == 1)
            {
                pursueIcon_1.gameObject.SetActive(true);
            }
            else if (conf.OutputPursueType == 2)
            {
                pursueIcon_2.gameObject.SetActive(true);
            }
            else if (conf.OutputPursueType == 3)
            {
                pursueIcon_3.gameObject.SetActive(true);
            }
            if (iconID != conf.IconId)
            {
                // The OnLoad callback for the previous icon URL is withdrawn before the new one is
                // requested. On the first set iconID is still 0, so the cancel targets the URL
                // built from id 0.
                TextureLoader.CancelLoad(AssetUtil.GetSkillIconUrl(iconID), OnLoad);
                iconID = conf.IconId;
                TextureLoader.Load(AssetUtil.GetSkillIconUrl(iconID), OnLoad);
            }
            if (_IsShowName)
            {
                nameLabel.text = conf.Name;
            }
            else
            {
                nameLabel.text = string.Empty;
            }
        }
    }
	
	public bool Select{
		set{
			bgSelect.gameObject.SetActive( value );
		}
	}
	private bool _IsShowName = false;
    public bool IsShowName {
        set {
            _IsShowName = value;
        }
    }

    UILabel nameLabel;

	
	
	/// <summary>
	/// The texture arrives asynchronously, so the assignment is skipped if the icon component is
	/// gone by then.
	/// </summary>
	private void OnLoad(Texture2D texture){
		if(icon!=null){
			icon.mainTexture = texture;
		}
	}
}
