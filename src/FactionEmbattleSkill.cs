/*
 * Shows the skill icon for one reinforcement slot. Insert follows the reinforcement id to a skill
 * id, then to an icon id, and loads the texture asynchronously; Open toggles the frame's click
 * collider, and clicking the frame opens the reinforcement module.
 */
using UnityEngine;

public class FactionEmbattleSkill : MonoBehaviour {

	private UILabel SkillName;
	private UITexture SkillIcon;

	private UIButton BtnChnageSkill;

	private BoxCollider Box;

	private void Awake()
	{
		BtnChnageSkill = transform.Find("IconFrame").gameObject.GetComponent<UIButton>();
		if(BtnChnageSkill != null)
		{
			EventDelegate.Add(BtnChnageSkill.onClick, ChangeSkillClick);
		}
		Box = transform.Find("IconFrame").gameObject.GetComponent<BoxCollider>();
		SkillName = transform.Find("Title/SkillName").gameObject.GetComponent<UILabel>();
		SkillIcon = transform.Find("IconFrame/SkillIcon").gameObject.GetComponent<UITexture>();
	}

	public void Insert(int SkillID)
	{
		// Id 0 means an empty slot: the texture is cleared, but the icon object's active state is
		// left unchanged.
		if(SkillID == 0)
		{
			SkillIcon.mainTexture = null;
			return;
		}
		SkillIcon.gameObject.SetActive(true);
		ReinforcementConf _config = SingletonInstance<ConfigManager>.Instance.reinforcementConfMap[SkillID];
		int skill = _config.GetSkillID(1);
		int t_iconID = SingletonInstance<ConfigManager>.Instance.skillMap[skill].IconId;
		TextureLoader.Load(AssetUtil.GetSkillIconUrl(t_iconID), delegate(Texture2D texture) {
			SkillIcon.mainTexture = texture;
		});
	}

	public void Open(bool result)
	{
		// Skips the toggle when IconFrame has no BoxCollider.
		if(Box != null)
		{
			Box.enabled = result;
		}
	}

	public void Lock(bool result)
	{
	}

	public void ChangeSkillClick()
	{
		ModuleManager.Show(ModuleEnum.UI_REINFORCEMENT,FormationType.MENG_PAI);
	}
}
