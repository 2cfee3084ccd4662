/*
 * World map panel with seven map buttons, a return-to-capital button and an opening wipe. Each
 * button's object is renamed to its map ID, which the click handler reads back to choose the map.
 * On show, the panel's clip width and two background halves grow on a fast interval until the
 * width reaches 1650, and the current map's button gets the hero's head icon. A click is refused
 * during scenes of process type 8 or on the not-open ID. Otherwise the panel hides and the player
 * travels by waypoints or, at VIP 6 or above, loads the map at once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using ProtoMsg;

/// <summary>
/// 世界地图
/// </summary>
public class WorldMapPanel : AppModule
{
    // vip等级可直接传送
    private const int VIP_LEVEL = 6;
    // 列表里面不开放的ID
    private const int NO_OPEN_MAP_ID = 120;
    // 初始化地图列表
    private List<int> mapIdList = new List<int>()
    {   138, 136, 137, 100, 133, 130, NO_OPEN_MAP_ID}; 
    // 物品图片列表
    private List<GameObject> mapGoList;

    // 返回主城按钮
    private GameObject backCityBtn;

    private UIPanel panel;

    private UITexture cellBg1;
    private UITexture cellBg2;

    private int size;
    private float posx;

    protected override void OnAwake()
    {
        isTryGC = false;
        CloseButton.AddCloseButton(transform, base.Hide);

        // panel
        panel = transform.Find("Panel").gameObject.GetComponent<UIPanel>();
        
        // 背景
        cellBg1 = transform.Find("Panel/cellBg1").gameObject.GetComponent<UITexture>();
        cellBg2 = transform.Find("Panel/cellBg2").gameObject.GetComponent<UITexture>();
        // Start of the wipe: the clip is 220 wide and the background halves sit 37 left and right
        // of center.
        size = 220;
        posx = 37;
        panel.baseClipRegion = new Vector4(0, 0, size, 1080);
        cellBg1.transform.localPosition = new Vector3(-posx, 0, 0);
        cellBg2.transform.localPosition = new Vector3(posx, 0, 0);

        // 地图列表
        mapGoList = new List<GameObject>();

        int count = mapIdList.Count;
        for (int i = 0; i < count; i++)
        {
            int mapID = mapIdList[i];
            // Buttons are matched by position: the i-th ID goes to child mapBtn i.
            GameObject mapGo = transform.Find("Panel/mapBtn" + i).gameObject;
            mapGo.transform.Find("headBg").gameObject.SetActive(false);
            // The click handler parses this name back into the map ID.
            mapGo.name = mapID.ToString();

            mapGo.transform.Find("nameTxt").gameObject.GetComponent<UILabel>().text =
                ConfigManager.Instance.mapConfMap.ContainsKey(mapID) ?
                        ConfigManager.Instance.mapConfMap[mapIdList[i]].mapName : LanguageXml.GetLanguage("未开放");
                
            mapGoList.Add(mapGo);

            UIEventListener.Get(mapGo).onClick = OnClickMap;
        }

        // 按键
        backCityBtn = transform.Find("Panel/backCityBtn").gameObject;

        UIEventListener.Get(backCityBtn).onClick = OnBackCity;

        // vip提示文字
        GameObject spriteGo = transform.Find("Panel/Sprite").gameObject;
        if (Global.isOpenVip)
        {
            spriteGo.SetActive(true);
            UILabel label = transform.Find("Panel/Sprite/Label").gameObject.GetComponent<UILabel>();
            label.text = LanguageXml.GetLanguage("V6等级后可直接传送");
            label.gameObject.SetActive(Global.isOpenVip);
        }
        else
        {
            spriteGo.SetActive(false);
        }


        transform.Find("Panel/backCityBtn/UILabel_6").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("返回京城");

        base.OnAwake();
    }

    protected override void OnShow()
    {
        SetInterval.Start(UpdateRegion, 0.001f);

        // 当前地图
        foreach (GameObject go in mapGoList)
        {
            if (SceneManager.Instance.MapID == Convert.ToInt32(go.name))
            {
                TextureLoader.Load(AssetUtil.GetHeroFightIconUrl((int)Global.ActorInfo.icon), (texture) => 
                {
                    // The icon loads asynchronously, so it is applied only if the panel is still
                    // shown.
                    if (!IsHide)
                    {
                        go.transform.Find("headIcon").GetComponent<UITexture>().mainTexture = texture;
                        go.transform.Find("headBg").gameObject.SetActive(true);
                    }
                });
                break;
            }
        }

		base.OnShow();
    }

    private void UpdateRegion()
    {
        if (IsHide)
            return;

        // Each tick widens the clip and spreads the halves by GetXvalue amounts. The halves stop
        // at 720, and at a width of 1650 or more OnHide clears this interval.
        size += LocalmeishuData.GetXvalue(25);
        posx +=  LocalmeishuData.GetXvalue(13);
        if (posx >= 720)
            posx = 720;

        panel.baseClipRegion = new Vector4(0, 0, size, 1080);
        cellBg1.transform.localPosition = new Vector3(-posx, 0, 0);
        cellBg2.transform.localPosition = new Vector3(posx, 0, 0);

        if (size >= 1650)
            OnHide();
    }

    protected override void OnHide()
    {
        SetInterval.Clear(UpdateRegion);
    }

    // 点击地图
    private void OnClickMap(GameObject go)
    {
        int mapID = Convert.ToInt32(go.name);

        // Process type 8 blocks every teleport from the current scene.
        if (SceneManager.Instance.MapConf.processType == 8 )
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("活动进行中，无法传送！"));
            return;
        }
        

        // 判断是因为NO open
        if (mapID == NO_OPEN_MAP_ID)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("暂未开放，敬请期待！"));
            return;
        }

        Hide();

        // Below VIP 6 the player travels there through WaypointManager. At 6 or above the scene
        // loads directly as a city.
        if (Global.ActorInfo.VipLevel < 6)
        {
            WaypointManager.Instance.SeekMap(mapID);
            return;
        }

        SceneManager.Instance.Load(mapID, SceneEnum.CITY);
    }

    // 回城点击
    private void OnBackCity(GameObject go)
    {
        SceneManager.Instance.Load(Global.mainCity, SceneEnum.CITY);
    }
}
