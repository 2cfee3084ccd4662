/*
 * Wraps an existing star-level cell object (not a MonoBehaviour). It drives the cell's level text,
 * grey state and clickable highlight from two values: the level this cell stands for and the
 * player's current level. Only the cell one above the current level reacts to clicks. A click
 * checks hasStar against that level's star requirement and either shows an alert or sends the
 * upgrade request. starLevel must be set before curStarLevel, because the curStarLevel setter
 * reads it.
 */
using UnityEngine;

/*
 * 通用 星级物品格子
 */ 
public class StarItemGrid
{
	private GameObject _res;
	private UILabel _levelTxt;
	
	
	private uint _starLevel; // 星星需要的等级
	
	private uint _curStarLevel;
	
	public uint hasStar;
	
	private GameObject _starCanClickObj;

	public StarItemGrid(GameObject res){
		_res = res;
		
		_levelTxt = _res.gameObject.transform.Find("levelTxt").gameObject.GetComponent<UILabel>();
		_starCanClickObj = _res.gameObject.transform.Find("starIconSelect").gameObject;
		
		_starCanClickObj.SetActive(false);
		UIEventListener.Get(_res.gameObject).onClick = OnStarClick;
	}
	
	private void OnStarClick(GameObject obj){
		// Only the very next level (current + 1) can be clicked; the star requirement is read from
		// that level's config.
		if(starLevel == curStarLevel+1){
			// 点击升星
			Debug.Log("Click");
			XingNengConf currentConf = SingletonInstance<ConfigManager>.Instance.xingNengConfMap[(int)starLevel];
			// Throws if starLevel has no entry in xingNengConfMap.
			if(hasStar < currentConf.needStar){
				Alert.Show(LanguageXml.GetLanguage("副本星星不够"));
			}else{
				SocketManager.Instance.Send(6372);
			}
		}
	}
	
	public uint starLevel{
		get{
			return _starLevel;
		}
		set{
			_starLevel = value;
			
			_levelTxt.text = "Lv." + _starLevel;
		}
	}
	
	public uint curStarLevel{
		get{
			return _curStarLevel;
		}
		set{
			_curStarLevel = value;
			
			// With current level 3, a cell for level 5 or higher is greyed out. Level 4 is not
			// grey and is highlighted as clickable, and level 3 or lower is neither.
			if(_starLevel > _curStarLevel+1){
				NguiUtil.SetGrey(_res,true);
			}else{
				NguiUtil.SetGrey(_res,false);
			}
			
			if(starLevel == curStarLevel+1){
				_starCanClickObj.SetActive(true);
			}else{
				_starCanClickObj.SetActive(false);
			}

		}
	}
	
	public GameObject res{
		get{
			return _res;
		}
	}
}
