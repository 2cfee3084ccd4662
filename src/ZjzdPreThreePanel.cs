/*
 * Fills a three-slot top-ranking display inside the given Transform. Show activates the object,
 * listens for 40505 and sends 40504. The reply becomes PreThreeRandModel entries, and AddAvatar
 * fills rankSprite0 to rankSprite2, starting each next slot only from the previous avatar's load
 * callback. A slot with no entry of matching rank keeps placeholder text, a greyed look button and
 * a greyed default avatar.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZjzdPreThreePanel {
	/// <summary>
	/// Avatar positions for slots 0, 1 and 2, read by the current index.
	/// </summary>
	List<Vector3> avatarPos = new  List<Vector3> () {new Vector3(30f, 110f), new Vector3(-462f, 10f), new Vector3(482f, -22f)};
	List<PreThreeRandModel> ptrmList;
	/// <summary>
	/// Maps a slot object name to the user id its look button opens; rebuilt on every reply.
	/// </summary>
	Dictionary<string, ulong> userIdMap;
	
	private Transform transform;
	/// <summary>
	/// Slot being filled; also read inside the avatar callback, so it must not change before that
	/// callback runs.
	/// </summary>
	private int index;
	private bool isShow = false;
	
	public ZjzdPreThreePanel(Transform transform)
	{
		this.transform = transform;
		Hide();
	}
	
	public void Show()
	{
		isShow = true;
		transform.gameObject.SetActive(isShow);
		SocketManager.AddCmdListener(40505u, OnRetPreThreeInfo);
		SocketManager.Send(40504u);
	}
	
	public void Hide()
	{
		isShow = false;
		SocketManager.RemoveCmdListener(40505u, OnRetPreThreeInfo);	
		if(transform != null && transform.gameObject != null)
		transform.gameObject.SetActive(isShow);
	}

	public bool IsShow
	{
		get{ return isShow; }	
	}

	private void OnRetPreThreeInfo(BaseEvent be)
	{
		ByteArray data = (be as SocketEvent).Data;
		// The entry count is a single unsigned byte, so at most 255 entries.
		uint entryCount = data.ReadUnsignedByte();
		index = 0;
		ptrmList = new List<PreThreeRandModel>();
		userIdMap = new Dictionary<string, ulong>();
		for(int i = 0; i < entryCount; i++)
		{
			ptrmList.Add(new PreThreeRandModel(data));
		}
		AddAvatar();
	}
	private void AddAvatar()
	{
		UILabel levelLabel = transform.Find("rankSprite" + index + "/levelTxt").gameObject.GetComponent<UILabel>();
		UILabel nameLabel = transform.Find("rankSprite" + index + "/nameTxt").gameObject.GetComponent<UILabel>();
		UILabel fightLabel = transform.Find("rankSprite" + index + "/fightingTxt").gameObject.GetComponent<UILabel>();
		GameObject noGO = transform.Find("rankSprite" + index + "/noSprite").gameObject;
		GameObject lookBtn = transform.Find("rankSprite" + index + "/lookOverBtn").gameObject;
		// 2001 is the default avatar; an entry with sex 2 switches it to 2002.
		int avatarId = 2001;
		
		levelLabel.text =  "Lv0";
		nameLabel.text = LanguageXml.GetLanguage("虚位以待");
		fightLabel.text = "0";
		NguiUtil.SetGreyAndBoxCollider(lookBtn, true);
        noGO.SetActive(true);
		PreThreeRandModel ptrmData = null;
		foreach(PreThreeRandModel ptrm in ptrmList)
		{
			// Ranks are 1-based and slots 0-based, so slot 0 shows rank 1; with duplicate ranks,
			// break keeps only the first match.
			if(ptrm.rank == index + 1)
			{
				ptrmData = ptrm;
				levelLabel.text =  "Lv" + ptrm.level;
				nameLabel.text = ptrm.name;
				fightLabel.text = ptrm.fighting.ToString();
				NguiUtil.SetGreyAndBoxCollider(lookBtn, false);
				noGO.SetActive(false);
				if(ptrm.sex == 2)
				{
					avatarId = 2002;	
				}
				userIdMap.Add(lookBtn.transform.parent.name, ptrm.userId);
				UIEventListener.Get(lookBtn).onClick = OnShowInfo;
				break;	
			}	
		}
		Avatar.GetAvatar(avatarId, transform.Find("rankSprite" + index + "/topLeft"), transform.Find("rankSprite" + index + "/bottomRight"), (avatar) =>
		{
			avatar.Depth = 100;
			avatar.transform.localPosition = avatarPos[index];
			// index advances inside the callback, so the next AddAvatar call reads the next slot,
			// and the chain stops after slot 2.
			index++;
			NguiUtil.SetGrey(avatar.gameObject, ptrmData == null);
			if(index < 3)
			{
				AddAvatar();	
			}
		}, transform);
	}
	
	private void OnShowInfo(GameObject go)
	{
		// The button's parent name is the key stored in userIdMap when the slot was filled.
		ModuleManager.Show(ModuleEnum.UI_PLAYER_INFO, new PlayerData(userIdMap[go.transform.parent.name]), false, false);
	}
}

class PreThreeRandModel
{
	public ulong userId;
	public uint rank;
	public uint sex;
	public uint fighting;
	public uint level;
	public string name;
	
	/// <summary>
	/// Fields are read in reply order: 64-bit id, one-byte rank, one-byte sex, a 33-byte name, then
	/// two 32-bit values. Null data leaves every field at its default.
	/// </summary>
	public PreThreeRandModel(ByteArray ba)
	{
		if(ba == null)
			return;
		userId = ba.ReadUnsignedLong();
		rank = ba.ReadUnsignedByte();
		sex = ba.ReadUnsignedByte();
		name = ba.ReadUTFBytes(33);
		fighting = ba.ReadUnsignedInt();
		level = ba.ReadUnsignedInt();
	}
		
}
