/*
 * Shows one camp reward row. A grid prefab is loaded and given this component, and Awake caches
 * the name label and four reward slots. Assigning Conf then fills them from the battlefield
 * config. Each reward entry gets its item name coloured by quality and a new item icon grid placed
 * under that slot's icon node, and unused slots are hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class CampRewadItem : MonoBehaviour
{
		private UILabel battleFieldName;
		private BattleFieldConf conf;
		private List<Transform> rewardTranList = new List<Transform> ();
	
		public static CampRewadItem GetGrid ()
		{
				GameObject grid = Main.Instance.StartLoadGrid ("CampRewadItem");
				grid.AddComponent<CampRewadItem> ();
				return grid.GetComponent<CampRewadItem> ();
		}
	
		public void Awake ()
		{
				battleFieldName = transform.Find ("battleFieldName").GetComponent<UILabel> ();
		
				// Exactly four slots, reward0 to reward3, are cached, and the Conf setter indexes
				// them by the entry's position in the reward text.
				for (int i=0; i<4; i++) {
						rewardTranList.Add (transform.Find ("reward" + i));
				}
		}

		public BattleFieldConf Conf {
				get {
						return conf;
				}
				set {
						conf=value;
			
						battleFieldName.text = conf.name;
			
						string rewardStr = conf.reward;
			
						string[] split1 = rewardStr.Split ('/');
			
			
			
						for (int i=0; i<split1.Length; i++) {
								// For a reward of "101:2/205:1", the entries give item ids 101 and
								// 205; only the part before each colon is read here.
								string[] split2 = split1[i].Split (':');
				
				
								ItemConf item = ItemManager.GetItemConf (int.Parse (split2 [0]));
				
								rewardTranList [i].Find ("name").GetComponent<UILabel> ().text = QualityColor.GetColorText (item.Name, item.Quality);
				
								ItemGrid grid = ItemGrid.GetItemGrid ();
								grid.ItemID = item.Icon;
								grid.transform.parent=rewardTranList[i].Find("icon");
								grid.transform.localPosition=Vector3.zero;
								grid.transform.localScale*=0.9f;
								
								NguiUtil.BringToTop(grid.gameObject,rewardTranList[i].gameObject);
				
						}
			
						if (split1.Length<rewardTranList.Count) {
								for (int i=split1.Length; i<rewardTranList.Count; i++) {
										rewardTranList [i].gameObject.SetActive (false);
								}
						}
			
			
				}
		}
	
		public void clear ()
		{
				conf = null;
				battleFieldName.text = string.Empty;
		}
	
	
}
