/*
 * Static helpers that float item gain rows up the UI layer. ShowPopItem parses a slash-separated
 * list of "id:count" entries, loads one row per entry and reveals them 0.5 seconds apart, clearing
 * PopManager.Instance.IsPoping when the last is handled. ShowMutiItemsPop queues whole item lists
 * and plays one list at a time, starting the next from a timer. ShowSimplePop shows one message
 * and replaces the previous one. initItems sets a row's text, activates it, tweens it upward and
 * destroys it after 1.5 seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopGetItem
{
	public PopGetItem()
	{
	}

	/// <summary>
	/// Queue of item lists; the head is the list being shown and is removed when it finishes.
	/// </summary>
	static private List<List<ItemInfo>> mutiPopList;
	/// <summary>
	/// True while a list plays; calls during that time only enqueue.
	/// </summary>
	static private bool isShowMutiPop = false;

	public static void ShowPopItem(string des)
	{
		if(Global.IsDebug) Debug.Log("ShowPopItem " + des);
		// Empty or null input, or no scene, shows nothing but still clears IsPoping.
		if(des == string.Empty || des == null)
		{
			PopManager.Instance.IsPoping = false;
			return;
		}
		if(SceneManager.Instance.Scene == null)
		{
			PopManager.Instance.IsPoping = false;
			return;
		}
		// Example input: "100003:50/100000:20/2001:1" gives three "id:count" entries.
		string[] detail = des.Split('/');

		// When the first two entries carry ids 100003 and 100000 in that order, they are merged
		// into one row, and the remaining entries follow as separate rows.
		if(detail.Length >= 2 && detail[0].Split(':')[0] == "100003" && detail[1].Split(':')[0] == "100000")
		{
			string yuan = QualityColor.GetColorText(ItemManager.GetItemConf(100003).Name, ItemManager.GetItemConf(100003).Quality) + "X" + detail[0].Split(':')[1];
			string jin = QualityColor.GetColorText(ItemManager.GetItemConf(100000).Name, ItemManager.GetItemConf(100000).Quality) + "X" + detail[1].Split(':')[1];
			string totSring = yuan +" "+ jin;

			List<string> newDetil= new List<string>();
			for(int i = 2; i < detail.Length; i++)
			{
				newDetil.Add(detail[i]);
			}
			
			if(SceneManager.Instance.Scene != null)
			{
				GameObject Item = Main.Instance.StartLoadGrid("PopGetItems");
				GameObject.DontDestroyOnLoad(Item);
				
				Item.GetComponent<UIPanel>().depth = ModuleManager.AlertDepth;
				Item.transform.parent = SceneManager.Instance.Scene.UILayer.transform;
				Item.transform.localPosition = Vector3.zero;
				NguiUtil.BringToTop(SceneManager.Instance.Scene.UILayer, Item);
				Item.SetActive(false);
				SetTimeout.Start(()=>{ 
					// Example with four entries: the merged row uses k = 0 and tot = 3 and rises
					// 252 over 1.5 seconds. The other two use tot = 3 with k = 1 and 2, rise 168
					// and 84, and appear at 0.5 and 1.0 seconds.
					initItems( Item, null, 0, 0, detail.Length-1, totSring);
					if(newDetil.Count == 0)
					{
						PopManager.Instance.IsPoping = false;
					}	
				}, 0.0f); 

				for(int j = 0; j < newDetil.Count; j++)
				{
					string[] iteminfoM = newDetil[j].Split(':');
					if(SceneManager.Instance.Scene != null)
					{
						GameObject ItemM = Main.Instance.StartLoadGrid("PopGetItems");
						GameObject.DontDestroyOnLoad(ItemM);
						
						ItemM.GetComponent<UIPanel>().depth = ModuleManager.AlertDepth;
						ItemM.transform.parent = SceneManager.Instance.Scene.UILayer.transform;
						ItemM.transform.localPosition = Vector3.zero;
						NguiUtil.BringToTop(SceneManager.Instance.Scene.UILayer, ItemM);
						ItemM.SetActive(false);
						// Copying the loop variable gives each timer closure its own index; the
						// shared j would hold the final count by the time the timers fire.
						int newm = j;
						SetTimeout.Start(()=>{ 
							// An entry without a ':' shows nothing but still reaches the IsPoping
							// check when it is last.
							if(iteminfoM.Length >= 2) initItems( ItemM, iteminfoM[1], int.Parse(iteminfoM[0]), newm+1, newDetil.Count+1, null);
							if(newm == newDetil.Count-1)
							{
								PopManager.Instance.IsPoping = false;
							}	
						}, (newm+1) * 0.5f); 
					}
				}
			}
		}
		else
		{

			// Entry i appears at i*0.5 seconds and rises 84*(n-i) over 0.5*(n-i) seconds. With
			// three entries the rows rise 252, 168 and 84, and all stop at 1.5 seconds, stacked.
			for(int i = 0; i < detail.Length; i++)
			{
				string[] iteminfo = detail[i].Split(':');
				if(iteminfo.Length<2)
				{
					// Entries without a ':' are skipped; a skipped last entry still clears IsPoping
					// at its turn.
					if(i == detail.Length-1)
					{
						SetTimeout.Start(()=>{ PopManager.Instance.IsPoping = false; }, i * 0.5f);
					}
					continue;
				}
				if(SceneManager.Instance.Scene != null)
				{
					GameObject Items = Main.Instance.StartLoadGrid("PopGetItems");
					GameObject.DontDestroyOnLoad(Items);

					if(SceneManager.Instance.Scene != null)
					{
						Items.GetComponent<UIPanel>().depth = ModuleManager.AlertDepth;
						Items.transform.parent = SceneManager.Instance.Scene.UILayer.transform;
						Items.transform.localPosition = Vector3.zero;
						NguiUtil.BringToTop(SceneManager.Instance.Scene.UILayer, Items);
						Items.SetActive(false);
						int newK = i;
						SetTimeout.Start(()=>{ 
							initItems( Items, iteminfo[1], int.Parse(iteminfo[0]), newK, detail.Length, null);
							if(newK == detail.Length-1)
							{
								PopManager.Instance.IsPoping = false;
							}	
						}, newK * 0.5f); 
					}
				}
			}
		}
	}
	
	/// <summary>
	/// isAdd is false when the queue re-invokes this for its head, which is already stored. Rows
	/// whose item has no config, or that find no scene, are skipped.
	/// </summary>
	public static void ShowMutiItemsPop(List<ItemInfo> itemList , bool isAdd = true)
	{
		if(mutiPopList == null)
		{
			mutiPopList = new List<List<ItemInfo>>();
		}
		if(isAdd == true)
		{
			mutiPopList.Add(itemList);
		}

		if(isShowMutiPop == false)
		{
			isShowMutiPop = true;
			// All timers are scheduled before any fires, so by callback time lastShown holds the
			// index of the final scheduled row, and only that row advances the queue.
			int lastShown = -1;
			for(int i=0; i<itemList.Count; i++)
			{

				if(ItemManager.GetItemConf(itemList[i].ID) != null)
                {
					string  txt;
					if(SceneManager.Instance.Scene != null)
					{
						txt = QualityColor.GetColorText(ItemManager.GetItemConf(itemList[i].ID).Name, ItemManager.GetItemConf(itemList[i].ID).Quality) + "X " + itemList[i].Count;
						GameObject item = Main.Instance.StartLoadGrid("PopGetItems");
						GameObject.DontDestroyOnLoad(item);
						item.GetComponent<UIPanel>().depth = ModuleManager.AlertDepth;
						if(SceneManager.Instance.Scene != null)
						{
							item.transform.parent = SceneManager.Instance.Scene.UILayer.transform;
							item.transform.localPosition = Vector3.zero;
							item.transform.Find("txt").GetComponent<UILabel>().text = txt;
							NguiUtil.BringToTop(SceneManager.Instance.Scene.UILayer, item);
							int newI = i;
							lastShown = i;
							SetTimeout.Start(()=>{
								// The row may already be destroyed, for example on a scene change,
								// so it is checked before tweening.
								if(item!=null && item.gameObject!=null && item.transform!=null)
								{
									TweenPosition.Begin(item, 0.5f*(itemList.Count-newI), new Vector3(0, item.transform.localPosition.y + 84*(itemList.Count-newI), 0));
									GameObject.Destroy(item, 1.5f);
								}
								// The queue advances once the last shown item is reached.
								if(newI == lastShown)
								{

									// Half a second after the last row starts, the head is dropped
									// and the next queued list plays.
									SetTimeout.Start(()=>{
										mutiPopList.RemoveAt(0);
										isShowMutiPop = false; 

										if(mutiPopList.Count > 0)
										{ 
											ShowMutiItemsPop(mutiPopList[0], false);
										}
									}, 0.5f); 
								}	
							}, (float)(0.5f * newI)); 
						}
					}
				}
			}
			// If no row could be shown, the queue advances at once, recursing through lists that
			// show nothing.
			if(lastShown == -1)
			{
				mutiPopList.RemoveAt(0);
				isShowMutiPop = false;
				if(mutiPopList.Count > 0)
				{
					ShowMutiItemsPop(mutiPopList[0], false);
				}
			}
		}
			
	}

	/// <summary>
	/// Only one simple message exists at a time; a new call destroys the old one immediately.
	/// </summary>
	static GameObject simpopItem;
	public static void ShowSimplePop(string des, float delayTime=1.5f)
	{
		if(Global.IsDebug) Debug.Log("ShowSimplePop " + des);
		if(des == string.Empty)
		{
			return;
		}
		if(simpopItem != null)
		{
			GameObject.Destroy(simpopItem);
		}

		if(SceneManager.Instance.Scene != null)
		{
			simpopItem = Main.Instance.StartLoadGrid("PopGetItems");
			GameObject.DontDestroyOnLoad(simpopItem);
			
			simpopItem.GetComponent<UIPanel>().depth = ModuleManager.AlertDepth;
			simpopItem.GetComponent<UIPanel>().sortingOrder = 10;
			simpopItem.transform.parent = SceneManager.Instance.Scene.UILayer.transform;
			simpopItem.transform.localPosition = Vector3.zero;
			NguiUtil.BringToTop(SceneManager.Instance.Scene.UILayer, simpopItem);
			simpopItem.SetActive(false);
			simpopItem.transform.Find("txt").GetComponent<UILabel>().text = des;
			simpopItem.SetActive(true);
			// The message rises 84 over 0.3 seconds and is destroyed after delayTime.
			TweenPosition.Begin(simpopItem, 0.3f, new Vector3(0, simpopItem.transform.localPosition.y + 84, 0));
			GameObject.Destroy(simpopItem, delayTime);
		}
	}

	/// <summary>
	/// totString, when given, replaces the text. Otherwise the text is the quality-coloured name
	/// plus "X " and num, with an empty name for ids without config. The rise lasts 0.5*(tot-k)
	/// seconds and covers 84*(tot-k).
	/// </summary>
	private static void initItems(GameObject Items, string num, int id, int k , int tot, string totString = null)
    {
		if(totString != null)
		{
			Items.transform.Find("txt").GetComponent<UILabel>().text = totString;
		}
		else
		{
			string txt;
			if(ItemManager.GetItemConf(id) != null)
			{
				txt = QualityColor.GetColorText(ItemManager.GetItemConf(id).Name, ItemManager.GetItemConf(id).Quality);
			}
			else
			{
				txt = string.Empty;
			}
			
			if(Items!= null)
			{
				Items.transform.Find("txt").GetComponent<UILabel>().text = txt + "X " + num;
			}
		}
		if(Items!= null)
		{
			Items.SetActive(true);
			TweenPosition.Begin(Items, 0.5f*(tot-k), new Vector3(0, Items.transform.localPosition.y + 84*(tot-k), 0));
			GameObject.Destroy(Items, 1.5f);
		}
	}
}
