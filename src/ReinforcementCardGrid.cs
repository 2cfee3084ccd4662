/*
 * Builds a card cell for a reinforcement skill: a name label, a selection background and an
 * embedded, scaled-down ReinforcementGrid icon. The card is fed either from a server message
 * through Info or from a config entry through Conf. Each setter clears the other's backing field,
 * so only one source is held at a time. In both cases the icon grid receives a stCompSkillMsg and
 * does its own config lookups and icon loading.
 */
using UnityEngine;
using ProtoMsg;
using System;

public class ReinforcementCardGrid : MonoBehaviour {
	private stCompSkillMsg info;
	private ReinforcementConf conf;
	private UISprite selectSprite;
	private UILabel nameLabel;
	private ReinforcementGrid iconGrid;

	public static ReinforcementCardGrid GetReinforcementGrid(){
		GameObject go = Main.Instance.StartLoadGrid("ReinforcementCardGrid");
		go.AddComponent<ReinforcementCardGrid>();
		return go.GetComponent<ReinforcementCardGrid>();
	}

	public void Awake(){
		selectSprite = CommonUtil.GetComponent<UISprite>(transform, "bgSelect");
		nameLabel = CommonUtil.GetComponent<UILabel>(transform, "nameLabel");
		// Each card creates and parents its own icon grid. Scale 0.8 and offset (25, -10) place it
		// inside the card, and BringToTop keeps it drawn above the card's own widgets.
		iconGrid = ReinforcementGrid.GetReinforcementGrid();
		iconGrid.transform.parent = transform;
		iconGrid.transform.localScale = Vector3.one *0.8f;
		iconGrid.transform.localPosition = new Vector3(25 , -10);
		NguiUtil.BringToTop(this.gameObject, iconGrid.gameObject);
		
		//删除图标格子的碰撞器
		GameObject.Destroy(iconGrid.GetComponent<BoxCollider>());
		// Cards start unselected: the select sprite stays hidden until IsSelect is set true.
		IsSelect = false;
	}

	/// <summary>
	/// 灰显
	/// </summary>
	/// <value><c>true</c> if is gray; otherwise, <c>false</c>.</value>
	public bool IsGray{
		set{
			// The icon texture is looked up by path on every set, so this greys whatever texture
			// the icon grid currently holds.
			CommonUtil.GetComponent<UITexture>(iconGrid.transform, "icon").Grey = value;
		}
	}

	/// <summary>
	/// 选择设置
	/// </summary>
	public bool IsSelect{
		set{
			selectSprite.gameObject.SetActive( value );
		}
	}

	/// <summary>
	/// 设置图标信息
	/// </summary>
	/// <value>The info.</value>
	public stCompSkillMsg Info{
		get{
			return info;
		}
		set{
			// Clearing conf marks the card as message-driven. The label then shows the quality
			// name, with an outline colour derived from the quality type of qualv.
			conf = null;
			info = value;
			nameLabel.text = ReinforcementQuality.GetQualityName(info);
			nameLabel.effectColor  = QualityColor.GetOutlineColor(ReinforcementQuality.GetQualityType((int)info.qualv));
			iconGrid.Info = info;
		}
	}

	/// <summary>
	/// 我的卡册用
	/// </summary>
	/// <value>The conf.</value>
	public ReinforcementConf Conf{
		get{
			return conf;
		}
		set{
			info = null;
			conf = value;
			// Counts how many heroes in conf.HeroList the player has. For a list of 3 with 2
			// owned, num is 2 and the label shows the skill name followed by 2/3 in the second
			// colour markup. The first branch is taken only when every listed hero is owned.
			int num = 0;
			foreach (int heroID in conf.HeroList ) {
				if(HeroManager.GetInfo(heroID) != null){
					num ++;
				}
			}
			if(num >= conf.HeroList.Count){
				nameLabel.text = SingletonInstance<ConfigManager>.Instance.skillMap[conf.GetSkillID(0)].Name + 
					LanguageXml.GetLanguage("\n（[00ff00]") + num + "[-]/" + conf.HeroList.Count + LanguageXml.GetLanguage("）");
			}else{
				nameLabel.text = SingletonInstance<ConfigManager>.Instance.skillMap[conf.GetSkillID(0)].Name + 
					LanguageXml.GetLanguage("\n（[ff0000]") + num + "[-]/" + conf.HeroList.Count + LanguageXml.GetLanguage("）");
			}
			nameLabel.effectColor = Color.black;
			// The icon receives a message that carries only the conf ID as skillid. qualv keeps
			// its default, so the icon grid resolves the skill for that default quality.
			stCompSkillMsg pInfo = new stCompSkillMsg();
			pInfo.skillid = (uint)conf.ID;
			iconGrid.Info = pInfo;
		}
	}
}
