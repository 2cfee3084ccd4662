/*
 * Builds a row of quick-talk items beside this object, one prefab load at a time. Each load
 * callback places its item and then starts the next load, so the items appear in list order.
 * ClearItems raises loadVersion. A callback whose captured version no longer matches destroys its
 * object and ends the chain, so calling ShowItems or Hide during loading leaves no leftover items.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
/************************
 * 快聊泡泡内面板组件
 * 包括快聊列表展示
 * ***********************/

class QuickTalkComponent: MonoBehaviour
{
    List<GameObject> itemList;
    /// <summary>
    /// Raised by ClearItems; each load captures it to spot that it has gone stale.
    /// </summary>
    int loadVersion;

	void Awake () {
	}

	void Start () {
	}

	public void Update ()
    {
	}

    /// <summary>
    /// 展示快聊列表
    /// </summary>
    /// <param name="list"></param>
    public void ShowItems(List<PaopaoChatCountInfo> list)
    {
        ClearItems();
        // A fresh list, because ClearItems has just emptied and left behind the old one.
        itemList = new List<GameObject>();
        int i = 0;
        LoadItem(i,list);
    }
    private void LoadItem(int i, List<PaopaoChatCountInfo> list)
    {
        if (i<list.Count){
            int version = loadVersion;
            Main.Instance.StartLoad("UI_PAOPAO_QUICK_TALK_ITEM", (GameObject go, string name) =>
                {
                    if (version != loadVersion)
                    {
                        UnityEngine.Object.Destroy(go);
                        return;
                    }
                    var temp = go.AddComponent<QuickTalkItem>();
                    temp.Info = list[i];
                    var p = this.transform.localPosition;
                    // Items become siblings of this object, not its children.
                    go.transform.parent = this.transform.parent;
                    // Item i sits at p.x + 110*i + 55; for example, i = 2 gives p.x + 275.
                    go.transform.localPosition = new Vector3(p.x + 110 * i + 55f, p.y, p.z);
                    go.transform.localScale = Vector3.one;
                    itemList.Add(go);
                    // i is the captured parameter: it is raised here and passed on to load the
                    // next entry.
                    i++;
                    LoadItem(i, list);
                });
        }
    }
    public void ClearItems()
    {
        loadVersion++;
        if (itemList != null)
        {
            foreach (GameObject go in itemList)
            {
                var comp = go.GetComponent<QuickTalkItem>();
                // Each item is disposed before its object is destroyed at once.
                comp.Dispose();
                UnityEngine.Object.DestroyImmediate(go);
            }
            itemList.Clear();
        }
    }

    void Hide()
    {
        ClearItems();
        this.gameObject.SetActive(false);
    }
}
