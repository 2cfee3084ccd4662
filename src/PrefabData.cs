/*
 * Plain component exposing two public integers, index and id, on its GameObject.
 */
using UnityEngine;

public class PrefabData : MonoBehaviour{

	public int index;			//index
    public int id;              //配置数据
}
