/*
 * Cultivation page for a hero's five attributes. It asks the server for cultivation data on show,
 * upgrades one level or to full on button clicks, and redraws levels, costs and greyed buttons.
 * The server reply state is held in a static field, which is shared with the static checks and
 * with NeedRedPoint, which can be called without an open page. Socket replies update that state
 * and defer Refresh to the next frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HeroXiulianPage : BaseHeroPage
{
	/// <summary>
	/// Null until the first 5026 reply; until then, checks report max level or not enough.
	/// </summary>
	private static Cmd_5026 xiulianInfo;
	private Dictionary<GameObject, int> gameObjectMap = new Dictionary<GameObject, int> ();
	private GuideInfo guideInfo;
	private Transform propTipTf;
	private UILabel propTxt;

	public override void OnAwake ()
	{
		propTipTf = transform.Find ("propTip");
		propTxt = propTipTf.Find ("propTxt").gameObject.GetComponent<UILabel> ();
		propTipTf.gameObject.SetActive (false);
		// Rows attribute_1 to attribute_5 each get add and full buttons, a cost label and a press
		// area for the description tip.
		for (int i = 1; i <= 5; i++) {
			UIEventListener.Get (transform.Find ("attributeGrid/attribute_" + i + "/addButton").gameObject).onClick = OnXiulianClick;
			UIEventListener.Get (transform.Find ("attributeGrid/attribute_" + i + "/fullButton").gameObject).onClick = OnXiulianFullClick;
			// Only the first row's add button gets the guide marker, and only once.
			if(i==1 && guideInfo == null)
			{
				guideInfo = transform.Find ("attributeGrid/attribute_" + i + "/addButton").gameObject.AddComponent<GuideInfo> ();;
				guideInfo.id = 50052;
				guideInfo.transform = transform.Find ("attributeGrid/attribute_" + i + "/addButton").gameObject.transform;
			}
            // Maps each add button to its row number; OnXiulianClick looks types up here.
            gameObjectMap.Add(transform.Find("attributeGrid/attribute_" + i + "/addButton").gameObject, i);
            transform.Find("attributeGrid/attribute_" + i + "/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("消耗：");
			GameObject go = transform.Find ("attributeGrid/attribute_" + i).gameObject;
			// The collider lets the row take presses over its icon area, 120 units square centred
			// at (-520, 12).
			BoxCollider bc = go.AddComponent<BoxCollider> ();
			bc.center = new Vector3 (-520, 12);
			bc.size = new Vector3 (120, 120);
			UIEventListener.Get (go).onPress = ShowPropDes;
		}
		transform.Find ("Label").GetComponent<UILabel> ().text = LanguageXml.GetLanguage ("拥有修炼点：");
	}
    public override void SetInfo(HeroInfo info)
    {
        base.SetInfo(info);
        Refresh();
    }
	public override void OnShow ()
	{
		base.OnShow ();
		SocketManager.AddCmdListener (5010, OnCmd_5010);
		SocketManager.AddCmdListener (5026, OnCmd_5026);
		SocketManager.AddCmdListener (5027, OnCmd_5027);
		// Listeners are registered before sending 5025, so the 5026 reply is not lost.
		SocketManager.Send (5025);
	}

	public override void OnHide ()
	{
		base.OnHide ();
		SocketManager.RemoveCmdListener (5010, OnCmd_5010);
		SocketManager.RemoveCmdListener (5026, OnCmd_5026);
		SocketManager.RemoveCmdListener (5027, OnCmd_5027);
	}

	private void ShowPropDes (GameObject go, bool isPress)
	{
		if (isPress) {
			// Skips the ten characters of "attribute_", so "attribute_3" yields 3.
			int attributeId = int.Parse(go.name.Substring(10));
			propTxt.text =   HeroAttribute.GetXiulianPropDes(attributeId);
			propTipTf.localPosition = go.transform.localPosition + new Vector3 (-20, 370);
			propTipTf.gameObject.SetActive (true);
		} else {
			propTipTf.gameObject.SetActive (false);
		}
	}

	private void OnXiulianClick (GameObject attribute)
	{
		if (currentInfo == null) {
			return;
		}
		int type = gameObjectMap [attribute];
		// The checks run in this order and only the first failure is shown; 5027 goes out only
		// when all pass.
		if (IsMaxLevel (currentInfo, type)) {
			PopGetItem.ShowSimplePop (LanguageXml.GetLanguage ("修炼等级已达到最高！"), 1.5f);
		} else if (!IsXiulianLevelEnough (currentInfo, type)) {
			PopGetItem.ShowSimplePop (LanguageXml.GetLanguage ("侠客等级不足！"), 1.5f);
		} else if (!IsXiulianPointEnough (currentInfo, type)) {
			PopGetItem.ShowSimplePop (LanguageXml.GetLanguage ("修炼点不足！"), 1.5f);
		} else {
			SocketManager.Send (5027, currentInfo.ID, (ushort)type, (byte)0, 0, 0ul, (ushort)0);
		}
		// Marks the guide step clicked whatever the outcome.
		UpdateGuideInfo (attribute);
	}
	void UpdateGuideInfo(GameObject obj)
	{
		if(GuideManager.Instance.isFuncGuideRuning)
		{
			GuideInfo guideInfo = obj.GetComponent<GuideInfo> ();
			if (guideInfo != null) {
			    guideInfo.isClick = true;
			}
		}
	}
	private void OnXiulianFullClick (GameObject attribute)
	{
		// Takes the row number after the Split.SPLIT_UNDERLINE separator in the parent's name,
		// e.g. "attribute_4" gives 4.
		int type = Convert.ToInt32 (attribute.transform.parent.gameObject.name.Split (Split.SPLIT_UNDERLINE) [1]);
		if (IsMaxLevel (currentInfo, type)) {
			PopGetItem.ShowSimplePop (LanguageXml.GetLanguage ("修炼等级已达到最高！"), 1.5f);
		} else if (!IsXiulianLevelEnough (currentInfo, type)) {
			PopGetItem.ShowSimplePop (LanguageXml.GetLanguage ("侠客等级不足！"), 1.5f);
		} else if (!IsXiulianPointEnough (currentInfo, type)) {
			PopGetItem.ShowSimplePop (LanguageXml.GetLanguage ("修炼点不足！"), 1.5f);
		} else {
			// Same request as a single upgrade but with flag 1 in place of 0.
			SocketManager.Send (5027, currentInfo.ID, (ushort)type, (byte)1, 0, 0ul, (ushort)0);
		}
	}

	private void OnCmd_5010 (BaseEvent e)
	{
		Main.RunInNextFrame(()=>{
			Refresh ();
		});
	}

	private void OnCmd_5026 (BaseEvent e)
	{
		// Removes its own listener, so only the first 5026 reply after each show is applied.
		SocketManager.RemoveCmdListener (5026, OnCmd_5026);
		SocketEvent ev = (SocketEvent)e;
		xiulianInfo = new Cmd_5026 (ev.Data);

		Main.RunInNextFrame(()=>{
			Refresh ();
		});
	}

	private void OnCmd_5027 (BaseEvent e)
	{
		SocketEvent evt = (SocketEvent)e;
		Cmd_5027 cmd = new Cmd_5027 (evt.Data);
		xiulianInfo.Point = cmd.Point;
		if (xiulianInfo.HeroDict.ContainsKey (cmd.ID)) {
			// AttributeType is 1-based, so level slot 0 holds attribute 1.
			xiulianInfo.HeroDict [cmd.ID] [cmd.AttributeType - 1] = cmd.AttributeLevel;
		}
		Main.RunInNextFrame(()=>{
			// On success the refresh runs as the particle's callback; on failure the error is
			// shown without a refresh. The sound plays either way.
			if (cmd.Result == 0) {
				NguiParticle particle = NguiParticle.GetParticle ("10001104", () => {
					Refresh ();
				});
				particle.transform.parent = transform.Find ("attributeGrid/attribute_" + cmd.AttributeType + "/iconSprite");
				particle.transform.localPosition = Vector3.zero;
			} else {
				Alarm.Show (cmd.GetError ());
			}
			SingletonInstance<SoundManager>.Instance.Play(203004);
		});
	}

	private void Refresh ()
	{
		// All three guards are needed because replies can arrive before the hero or data is set.
		if (transform == null)
		{
			return;
		}
		if (currentInfo == null)
		{
			return;
		}
		if(xiulianInfo == null)
		{
			return;
		}
		CommonUtil.GetComponent<UILabel> (transform, "pointLabel").text = xiulianInfo.Point.ToString();
		for (int i = 1; i <= 5; i++) {
			UILabel levelLabel = CommonUtil.GetComponent<UILabel> (transform, "attributeGrid/attribute_" + i + "/levelLabel");
			UILabel needLabel = CommonUtil.GetComponent<UILabel> (transform, "attributeGrid/attribute_" + i + "/needLabel");
			UISprite addBtn = CommonUtil.GetComponent<UISprite> (transform, "attributeGrid/attribute_" + i + "/addButton");
			UISprite fullBtn = CommonUtil.GetComponent<UISprite> (transform, "attributeGrid/attribute_" + i + "/fullButton");
            if (xiulianInfo.HeroDict.ContainsKey(currentInfo.ID))
            {
                // The config entry keyed by the current level supplies the cost to advance; "--"
                // marks a level with no next entry.
                HeroXiulianConf conf = HeroXiulianXML.GetXiulianConf(xiulianInfo.HeroDict[currentInfo.ID][i - 1]);
                levelLabel.text = HeroAttribute.GetDes(i) + LanguageXml.GetLanguage("增益") + xiulianInfo.HeroDict[currentInfo.ID][i - 1] + LanguageXml.GetLanguage("级");
                if (!HeroXiulianXML.Contains(xiulianInfo.HeroDict[currentInfo.ID][i - 1] + 1))
                {
                    needLabel.text = "--";
                }
                else
                {
                    needLabel.text = conf.needPoint.ToString();
                }
            }
            else
            {
                // A hero with no record shows level 0 and the cost from config entry 1.
                levelLabel.text = HeroAttribute.GetDes(i) + LanguageXml.GetLanguage("增益0级");
                needLabel.text = HeroXiulianXML.GetXiulianConf(1).needPoint.ToString();
            }
            

			// Both buttons grey out when any check fails.
			if (IsMaxLevel (currentInfo, i) ||
				!IsXiulianLevelEnough (currentInfo, i) ||
				!IsXiulianPointEnough (currentInfo, i)
			) {
				NguiUtil.SetGrey (addBtn.gameObject);
				NguiUtil.SetGrey (fullBtn.gameObject);
			} else {
				NguiUtil.SetGrey (addBtn.gameObject, false);
				NguiUtil.SetGrey (fullBtn.gameObject, false);
			}
		}
	}

	private static bool IsMaxLevel (HeroInfo info, int type)
	{
		if (xiulianInfo == null) {
			return true;
		}
		// A hero with no record is never at max level.
		return xiulianInfo.HeroDict.ContainsKey (info.ID) && 
			!HeroXiulianXML.Contains(xiulianInfo.HeroDict [info.ID] [type - 1] + 1);
	}

	private static bool IsXiulianLevelEnough (HeroInfo info, int type)
	{
		if (xiulianInfo == null) {
			return false;
		}
        HeroXiulianConf nextConf;
        if (xiulianInfo.HeroDict.ContainsKey(info.ID))
        {
            nextConf = HeroXiulianXML.GetXiulianConf(xiulianInfo.HeroDict[info.ID][type - 1]);
        }
        else
        {
            nextConf = HeroXiulianXML.GetXiulianConf(1);
        }
        // Passes when the hero's level reaches the entry's level limit; entry 1 is used for a hero
        // with no record.
        return  info.Level>=nextConf.levelLimit;
	}

	private static bool IsXiulianPointEnough (HeroInfo info, int type)
	{
		if (xiulianInfo == null) {
			return false;
		}
        HeroXiulianConf nextConf;
        if (xiulianInfo.HeroDict.ContainsKey(info.ID))
        {
            nextConf = HeroXiulianXML.GetXiulianConf(xiulianInfo.HeroDict[info.ID][type - 1]);
        }
        else
        {
            nextConf = HeroXiulianXML.GetXiulianConf(1);
        }
        // needPoint is cast to ulong to compare with the point total.
        return xiulianInfo.Point >= (ulong)nextConf.needPoint;
	}

    public static bool NeedRedPoint(HeroInfo info, int type)
    {
        bool pointenough = true;
        if (!AppOpenManager.Contains((int)AppType.HERO_XIU_LIAN))
        {
            return false;
        }
        // Returns false while the cultivation feature is not open; otherwise true only when the
        // attribute is below max and both the level and the point checks pass.
        return !IsMaxLevel(info, type) && IsXiulianLevelEnough(info, type) && IsXiulianPointEnough(info, type)==pointenough;
    }
}
