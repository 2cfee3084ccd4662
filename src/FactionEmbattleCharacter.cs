/*
 * Shows one hero slot in a defence formation. CheckData with null shows the Num placeholder on a
 * grey background; otherwise it fills the HP bar, name, quality background and name colour, role
 * sprite and head icon. The icon loads asynchronously and is only requested again when the hero
 * base id changes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class FactionEmbattleCharacter : MonoBehaviour {

	/// <summary>
	/// Member names double as background sprite names, and their order must match the index
	/// HeroQuality.GetQualityType returns, starting at 0.
	/// </summary>
	private enum QUALITY
	{
		iconhui_bg = 0,
		iconlv_bg,
		iconlan_bg,
		iconzi_bg,
		iconhuang_bg,
		iconchen_bg,
		iconhong_bg
	}

	private int m_Number;
	public int NUMBER { get { return m_Number; } set { m_Number = value; }}

	private Transform Icon;
	private Transform Num;

	private UITexture HeadIcon;
	private UISlider HP;
	private UILabel HeroName;
	private UISprite QualityBG;
	private UISprite HeroType;

	/// <summary>
	/// COLOR[i] is the name colour for quality index i+1; SPNAME[t-1] is the role sprite for hero
	/// type t.
	/// </summary>
	private List<Color> COLOR = new List<Color>();
	private List<string> SPNAME = new List<string>();

	private int CurrentBaseId = -1;

	private void Awake()
	{
		Icon = transform.Find("Icon");
		Num = transform.Find("Num");

		HeadIcon = Icon.gameObject.GetComponent<UITexture>();
		HeadIcon.mainTexture = null;
		HP = transform.Find("Icon/BarBg").gameObject.GetComponent<UISlider>();
		HeroType = transform.Find("Icon/Type").gameObject.GetComponent<UISprite>();
		HeroName = transform.Find("Icon/NameBg/CharacterName").gameObject.GetComponent<UILabel>();
		QualityBG = transform.Find("BG").gameObject.GetComponent<UISprite>();

		// Channels are given as 0 to 255 and scaled down; the scale also shrinks alpha from 1 to
		// about 0.004, which RefreshQuality sets back to 1.
		COLOR.Add(new Color(80,239,47) * (1/255f));
		COLOR.Add(new Color(29,167,246) * (1/255f));
		COLOR.Add(new Color(219,0,218) * (1/255f));
		COLOR.Add (new Color(255,248,70) * (1/255f));
		COLOR.Add(new Color(248,111,0) * (1/255f));
		COLOR.Add(new Color(255,25,0) * (1/255f));

		SPNAME.Add("attack");
		SPNAME.Add("defense");
		SPNAME.Add("assist");
	}

	private void Start ()
	{

	}

	public void CheckData(ProtoMsg.stHeroInfo _data)
	{
		if(_data == null)
		{
			CheckEmpty(true);
			QualityBG.spriteName = "iconhui_bg";
		}
		else
		{
			CheckEmpty(false);
			RefreshHP(_data.attr.hp,_data.attr.max_hp);
			RefreshHeroName(_data.name);
			RefreshQuality(_data.attr.qua);
			RefreshType((int)_data.baseid);
			RefreshIcon((int)_data.baseid);
		}
	}

	private void RefreshHP(float _CurrentHp, float _MaxHp)
	{
		// Fills the bar by ratio, for example 300 of 1200 HP gives 0.25.
		HP.value = _CurrentHp / _MaxHp;
	}

	private void RefreshHeroName(string heroName)
	{
		HeroName.text = heroName;
	}
	
	private void RefreshQuality(uint quality)
	{
		int index = HeroQuality.GetQualityType((int)quality);
		QUALITY type = (QUALITY)index;
		QualityBG.spriteName = type.ToString();
		// An index of 0 (grey) has no entry in COLOR, so it falls back to white.
		Color target = index > 0 ? COLOR[index-1] : Color.white;
		target.a = 1;
		HeroName.color = target;
	}

	private void RefreshType(int baseid)
	{
		// The hero type must be 1, 2 or 3; type 1 maps to "attack", and any other value indexes
		// out of range.
		HeroType.spriteName = SPNAME[SingletonInstance<ConfigManager>.Instance.heroConfMap[baseid].type - 1];
	}

	public void RefreshIcon(int baseid)
	{
		// CurrentBaseId starts at -1 so the first call always loads; a null hero in CheckData does
		// not reset it, so showing the same hero again keeps the old texture without a new
		// request.
		if(CurrentBaseId != baseid)
		{
			HeroConf config = SingletonInstance<ConfigManager>.Instance.heroConfMap[baseid];
			TextureLoader.Load(AssetUtil.GetHeroNormalIconUrl(config.actionResId), OnLoad); 
			CurrentBaseId = baseid;
		}
	}

	private void OnLoad (Texture2D texture)
	{
		HeadIcon.mainTexture = texture;
	}	

	public void CheckEmpty(bool result)
	{
		if(result == true)
		{
			Icon.gameObject.SetActive(false);
			Num.gameObject.SetActive(true);
		}
		else
		{
			Icon.gameObject.SetActive(true);
			Num.gameObject.SetActive(false);
		}
	}
}
