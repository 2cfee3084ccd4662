/*
 * Shows one reinforcement skill icon with a quality frame, a selection background and an
 * in-formation marker, instantiated from a prefab under Resources. Setting Info resolves the skill
 * through the reinforcement config and then the skill config, switches the quality frame, and
 * starts an asynchronous texture load only when the icon id changes. A null Info, or a call to
 * Clear, resets the cell. iconID is kept between sets, so assigning the same skill again skips
 * reloading.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoMsg;

public class ReinforcementGrid : MonoBehaviour {
	private stCompSkillMsg info;
	private int iconID;
	private UISprite bg;
	private UISprite bgSelect;
	private UITexture iconTexture;
	private List<UISprite> qualitySprite;
	private UISprite fightSprite;
	private string skillName;

	public static ReinforcementGrid GetReinforcementGrid(){
		GameObject go = (GameObject)GameObject.Instantiate(Resources.Load("FixedModule/Prefabs/ReinforcementGrid"));
		go.AddComponent<ReinforcementGrid>();
		return go.GetComponent<ReinforcementGrid>();
	}

	public void Awake(){
		bg = CommonUtil.GetComponent<UISprite>(transform, "bg");
		bgSelect = CommonUtil.GetComponent<UISprite>(transform, "bgSelect");
		iconTexture = CommonUtil.GetComponent<UITexture>(transform, "icon");
		qualitySprite = new List<UISprite>();
		// Seven quality frames are fetched by child path, quality_0 to quality_6. Index 0 is the
		// frame shown when nothing is set.
		for(int i = 0 ; i < 7 ; i ++){
			UISprite inj = CommonUtil.GetComponent<UISprite>(transform, "quality/quality_" + i);
			qualitySprite.Add(inj);
		}
		fightSprite = CommonUtil.GetComponent<UISprite>(transform, "fight");
		Clear();
	}

	/// <summary>
	/// 选择
	/// </summary>
	/// <value><c>true</c> if select; otherwise, <c>false</c>.</value>
	public bool Select{
		set{
			bgSelect.gameObject.SetActive( value );
		}
	}

	/// <summary>
	/// 属性
	/// </summary>
	/// <value>The info.</value>
	public stCompSkillMsg Info{
		get{
			return info;
		}
		set{
			if(value == null){
				Clear();
			}else{
				// Clear(false) resets frames and markers but keeps iconID and the current texture.
				// This lets the comparison below skip a reload when the new skill uses the same
				// icon.
				Clear(false);
				info = value;
				// The reinforcement entry is looked up by skillid, then qualv picks which skill id
				// of that entry to use. Both dictionary lookups throw if the key is missing.
				int skillID = SingletonInstance<ConfigManager>.Instance.reinforcementConfMap[(int)info.skillid].GetSkillID((int)info.qualv);
				SkillConf conf = SingletonInstance<ConfigManager>.Instance.skillMap[skillID];
				skillName = conf.Name;
				qualitySprite[0].gameObject.SetActive( false );
				// Frame 0 is hidden and the frame for the quality type is shown. If the type is 0,
				// frame 0 is switched back on.
				qualitySprite[ ReinforcementQuality.GetQualityType((int)info.qualv) ].gameObject.SetActive( true );
				fightSprite.gameObject.SetActive(info.onfmt);
				if(conf.IconId != iconID){
					iconID = conf.IconId;
					TextureLoader.Load(AssetUtil.GetSkillIconUrl(iconID),OnLoad);
				}
			}
		}
	}

	/// <summary>
	/// 技能名
	/// </summary>
	/// <value>The name of the skill.</value>
	public string SkillName{
		get{
			return skillName;
		}
	}

	/// <summary>
	/// 清空
	/// </summary>
	public void Clear(bool resetIcon = true){
		info = null;
		Select = false;
		foreach (UISprite item in qualitySprite) {
			item.gameObject.SetActive(false);
		}
		qualitySprite[0].gameObject.SetActive(true);
		fightSprite.gameObject.SetActive(false);
		if(resetIcon){
			// Resetting iconID to 0 forces the next Info set to load its icon, even if it matches
			// the previous one.
			iconID = 0;
			iconTexture.mainTexture = null;
		}
	}

	private void OnLoad(Texture2D texture){
		// The load completes asynchronously, so the assignment is skipped if the texture component
		// is gone by then.
		if(iconTexture!=null){
			iconTexture.mainTexture = texture;
		}
	}
}
