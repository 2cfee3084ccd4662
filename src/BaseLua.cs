/*
 * Links a UI module to a Lua script whose table is named after the GameObject with "(Clone)"
 * removed. Start publishes the object's transform and gameObject into Lua and then calls the
 * script's Start. OnShow calls the script's Show with the module data, and OnDestroy calls the
 * script's OnDestroy before disposing the Lua callbacks. In between, the public methods are
 * helpers the script calls to bind clicks, build item, equipment, jewel, skill, hero and NPC
 * grids, and load textures, particles and avatars. They also give it layout and time utilities.
 * Each LuaFunction the script passes in is recorded in luaFunctionList when invoked, so
 * ClearLuaFunction can dispose it.
 */
using UnityEngine;
using LuaInterface;
using System;
using System.Collections.Generic;

public class BaseLua : AppModule {
	[HideInInspector]
	Transform trans;
	LuaScriptMgr umgr;

	List<LuaFunction> luaFunctionList;

	/// <summary>
	/// Fetched from ioo.gameManager on first use and cached until OnDestroy clears it.
	/// </summary>
	protected LuaScriptMgr uluaMgr {
		get {
			if (umgr == null) { umgr = ioo.gameManager.uluaMgr; }
			return umgr;
		}
	}

	protected void Start() {
		trans = transform;
		// The list is created here, so helpers that record callbacks rely on Start having run
		// first.
		luaFunctionList = new List<LuaFunction>();

		LuaState lua = uluaMgr.lua;

		// For an object named "ShopPanel(Clone)", this sets the Lua globals ShopPanel.transform
		// and ShopPanel.gameObject. They are set before Start is called so the script's Start can
		// use them.
		string luaName = trans.name.Replace("(Clone)", string.Empty);
		lua[luaName + ".transform"] = transform;
		lua[luaName + ".gameObject"] = gameObject;

		CallMethod("Start");
	}

	protected override void OnShow() {
		base.OnShow();
		// Passes the module's data as the only argument to the script's Show.
		CallMethod("Show", data);
	}

	public GameObject GetGameObject(string name) {
		// Unlike AddClick with a path, there is no null check here, so a missing child throws
		// instead of being skipped.
		return trans.Find(name).gameObject;
	}

	public void AddClick(string button, LuaFunction luafunc) {
		// A path with no matching child is skipped without error.
		Transform tran = trans.Find(button);
		if (tran != null) {
			GameObject go = tran.gameObject;
			AddClick(go, luafunc);
		}
	}

	public void AddItemTips(UnityEngine.GameObject button, int itemId) {
        // Assigning onClick replaces any handler already on the button, here and in AddSkillTips
        // and AddClick, so only the last one bound stays active.
        UIEventListener.Get(button).onClick = delegate(GameObject o) {
            ItemTips.Show(itemId);
        };
	}

    public void AddSkillTips(GameObject button) {
        UIEventListener.Get(button).onClick = delegate(GameObject o) {
            // The skill info panel is aligned to the center of the clicked object.
            ModuleManager.Show(ModuleEnum.UI_SKILL_INFO_PANEL, new AlignData(o, AlignTypeEnum.ALIGN_TO_CENTER, null), false, false, true);
        };
    }

    public void ShowSimplePop(string des, float delayTime = 1.5f, bool isAdd = true) {
        PopGetItem.ShowSimplePop(des, delayTime);
    }

    public void ShowPopItem(string des) {
        PopGetItem.ShowPopItem(des);
    }

    public void ShowMutiItemsPop(object[] itemList) {
        // Lua passes a plain object array; each element is cast to ItemInfo, so any other element
        // type throws.
        Debug.Log("ShowMutiItemsPop " + itemList.Length);
        List<ItemInfo> items = new List<ItemInfo>();
        for (int i = 0; i < itemList.Length; i++) {
            items.Add((ItemInfo)itemList[i]);
        }
        PopGetItem.ShowMutiItemsPop(items, true);
    }

    public void AddCloseButton(LuaFunction luafunc) {
        // On close, the Lua callback runs first, is then recorded for disposal, and then the
        // module hides.
        CloseButton.AddCloseButton(trans, delegate () {
            luafunc.Call();
            luaFunctionList.Add(luafunc);

            Hide();
        });
    }

    public void AddCloseButton() {
        CloseButton.AddCloseButton(trans, delegate () {
            Hide();
        });
    }

    public void AddItemList(ItemInfo[] itemInfoList, Transform parent, Vector3 localScale, Vector3 localPosition) {
        for (int i = 0; i < itemInfoList.Length; i++) {
            ItemInfo itemInfo = itemInfoList[i];
            AddItem(itemInfo, parent, localScale, localPosition);
        }
    }

   public void AddSkillList(int heroId, int star, Transform parent, Vector3 localScale, Vector3 localPosition) {
       // The hero must exist in heroConfMap and parent must carry a UIGrid. Each skill grid is
       // named by its skill id and gets a tips click, and the grid is laid out after all children
       // are added.
       HeroConf heroConf = ConfigManager.Instance.heroConfMap[heroId];

       List<int> skillList = heroConf.GetSkillList(heroId, star);

       for (int i = 0; i < skillList.Count; i++) {
           int skillId = skillList[i];
           SkillGrid skillGrid = AddSkillGrid(skillId, parent, localScale, localPosition);
           skillGrid.name = skillId.ToString();
           AddSkillTips(skillGrid.gameObject);
       }

       UIGrid grid = parent.GetComponent<UIGrid>();
       grid.Reposition();
       grid.repositionNow = true;
   }

    public ItemGrid AddItem(ItemInfo itemInfo, Transform parent, Vector3 localScale, Vector3 localPosition) {
        // Each Add* helper takes a grid from its type's factory, sets its data, and parents it
        // through InitGrid.
        ItemGrid itemGrid = ItemGrid.GetItemGrid();
        itemGrid.Info = itemInfo;
        InitGrid(parent, localScale, localPosition, itemGrid.transform);
        return itemGrid;
    }

    public EquipGrid AddEquip(EquipItemInfo itemInfo, Transform parent, Vector3 localScale, Vector3 localPosition) {
        EquipGrid itemGrid = EquipGrid.GetEquipGrid();
        itemGrid.Info = itemInfo;
        InitGrid(parent, localScale, localPosition, itemGrid.transform);
        return itemGrid;
    }

    public JewelGrid AddJewel(JewelItemInfo itemInfo, Transform parent, Vector3 localScale, Vector3 localPosition) {
        JewelGrid itemGrid = JewelGrid.GetJewelGrid();
        itemGrid.Info = itemInfo;
        InitGrid(parent, localScale, localPosition, itemGrid.transform);
        return itemGrid;
    }

    public SkillGrid AddSkillGrid(int skillID, Transform parent, Vector3 localScale, Vector3 localPosition) {
        SkillGrid skillGrid = SkillGrid.GetSkillGrid();
        skillGrid.SkillID = skillID;
        InitGrid(parent, localScale, localPosition, skillGrid.transform);
        return skillGrid;
    }

    public HeroGrid AddHeroGrid(HeroInfo heroInfo, Transform parent, Vector3 localScale, Vector3 localPosition) {
        HeroGrid heroGrid = HeroGrid.GetHeroGrid();
        heroGrid.Info = heroInfo;
        InitGrid(parent, localScale, localPosition, heroGrid.transform);
        return heroGrid;
    }

    public NPCGrid AddNpcGrid(HeroInfo heroInfo, Transform parent, Vector3 localScale, Vector3 localPosition) {
        NPCGrid heroGrid = NPCGrid.GetHeroGrid();
        heroGrid.Info = heroInfo;
        InitGrid(parent, localScale, localPosition, heroGrid.transform);
        return heroGrid;
    }

    private void InitGrid(Transform parent, Vector3 localScale, Vector3 localPosition, Transform grid) {
        // The parent is set first because assigning Transform.parent keeps the world position and
        // alters the local values. The scale and position written afterwards are then exact
        // relative to the new parent.
        grid.parent = parent;
        grid.localScale = localScale;
        grid.localPosition = localPosition;
    }

    public void ShowModule(string name, object data = null, bool hideOther = true) {
        // name must match a ModuleEnum member exactly, or Enum.Parse throws ArgumentException.
        ModuleEnum moduleEnum = (ModuleEnum)Enum.Parse(typeof(ModuleEnum), name);
        ModuleManager.Show(moduleEnum, data, hideOther, false, true);
    }

    public void ShowLuaModule(string name, object data = null, bool hideOther = true) {
        // Lua modules are shown by their string name, with no conversion to ModuleEnum.
        ModuleManager.Show(name, data, hideOther, true);
    }

    public void AddClick(GameObject button, LuaFunction luafunc) {
        UIEventListener.Get(button).onClick = delegate(GameObject o) {
            // The Lua handler receives the bound button and is recorded again on every click.
            luafunc.Call(button);
            luaFunctionList.Add(luafunc);
        };
    }

    public void AddParticle(int id, LuaFunction getParticle = null, LuaFunction onFinish = null, LuaFunction onLoadComplete = null) {
        // onFinish and onLoadComplete run later from the particle's own callbacks, each only if
        // supplied.
        NguiParticle particle = NguiParticle.GetParticle(id.ToString(), delegate () {
            if (onFinish != null) {
                onFinish.Call();
                luaFunctionList.Add(onFinish);
            }
        }, delegate (GameObject go) {
            if (onLoadComplete != null) {
                onLoadComplete.Call(go);
                luaFunctionList.Add(onLoadComplete);
            }
        });

        // getParticle runs immediately with the new particle's GameObject.
        if (getParticle != null) {
            getParticle.Call(particle.gameObject);
            luaFunctionList.Add(getParticle);
        }
    }

    public void ClearLuaFunction() {
        // Each entry is disposed and its slot set to null, so a second call skips it; the list
        // keeps its length.
        for (int i = 0; i < luaFunctionList.Count; i++) {
            if (luaFunctionList[i] != null) {
                luaFunctionList[i].Dispose();
                luaFunctionList[i] = null;
            }
        }
    }

	/// <summary>
	/// Builds the Lua function name as "&lt;object name&gt;.&lt;func&gt;" with "(Clone)" removed.
	/// For example, "ShopPanel(Clone)" and "Show" become "ShopPanel.Show". Returns null when no Lua
	/// manager is available.
	/// </summary>
	protected object[] CallMethod(string func) {
		if (uluaMgr != null) {
			string modelFunc = name + "." + func;
			modelFunc = modelFunc.Replace("(Clone)", string.Empty);
			return uluaMgr.CallLuaFunction(modelFunc);
		}
		return null;
	}

	/// <summary>
	/// Same lookup as above, forwarding args; when only a name is passed, the overload without args
	/// is chosen.
	/// </summary>
	protected object[] CallMethod(string func, params object[] args) {
		if (uluaMgr != null) {
			string modelFunc = name + "." + func;
			modelFunc = modelFunc.Replace("(Clone)", string.Empty);
			return uluaMgr.CallLuaFunction(modelFunc, args);
		}
		return null;
	}

	protected object[] CallMethod(string func, GameObject go) {
		if (uluaMgr != null) {
			string modelFunc = name + "." + func;
			modelFunc = modelFunc.Replace("(Clone)", string.Empty);
			return uluaMgr.CallLuaFunction(modelFunc, go);
		}
		return null;
	}

	/// <summary>
	/// Unlike the other overloads, the target is always in the Network table rather than the
	/// object's own, and key and buffer are passed on.
	/// </summary>
	protected object[] CallMethod(string func, string key, LuaStringBuffer buffer) {
		if (uluaMgr != null) {
			string modelFunc = "Network." + func;
			modelFunc = modelFunc.Replace("(Clone)", string.Empty);
			return uluaMgr.CallLuaFunction(modelFunc, key, buffer);
		}
		return null;
	}

	protected void OnDestroy() {
		// The script's OnDestroy runs before the callbacks are disposed and the cached manager is
		// dropped, so it can still reach them.
		CallMethod("OnDestroy");
        ClearLuaFunction();
        this.umgr = null;
        Util.ClearMemory();
	}

	#region 扩展
	/// <summary>
	/// 显示UISprite的资源图片。
	/// </summary>
	public void SetUISpriteByCommonAtlas(GameObject UISpriteGo, string spriteName) {
		TextureLoader.SetUISpriteByCommonAtlas(UISpriteGo, spriteName);
	}

    /// <summary>
    /// 添加遮罩。
    /// </summary>
    public void AddMask() {
        // The mask is parented before its local position and scale are set, so both are relative
        // to this module's transform.
        GameObject mask = new GameObject();
        mask.name = "mask";
        UISprite sprite = mask.AddComponent<UISprite>();
        TextureLoader.SetUISpriteByCommonAtlas(sprite, "ybg");

        mask.transform.parent = transform;
        mask.transform.localPosition = Vector3.zero;
        mask.transform.localScale = Vector3.one;
        sprite.width = 2200;
        sprite.height = 1080;
    }


	public void Load(string url, LuaFunction luafunc) {
		TextureLoader.Load(url, delegate(Texture2D texture) {
			// luafunc is called with the loaded texture and then recorded for disposal.
			luafunc.Call(texture);
			luaFunctionList.Add(luafunc);
		});
	}

	public void AddAvatar(int resID, Transform topLeft, Transform bottomRight, LuaFunction luafunc = null, Transform parent = null, float rotation = 0, 
        bool canDrag = true, bool isShowShadow = false, float distance = 0, int heroId = 0, bool isSetShader = true) {

        Avatar.GetAvatar(resID, topLeft, bottomRight, delegate(Avatar avatar) {
			// HeroID is set before the Lua callback, so the script sees it on the avatar it
			// receives.
			avatar.HeroID = heroId;
			if (luafunc != null) {
				luafunc.Call(avatar);
				luaFunctionList.Add(luafunc);
			}
		}, parent, rotation, canDrag, isShowShadow, distance, heroId, isSetShader);
	}

	public void ResizeWidth(GameObject obj) {
		ResizeUtil.ResizeWidth(obj);
	}

	public void ResizeHeight(GameObject obj) {
		ResizeUtil.ResizeHeight(obj);
	}
	public void AlignToLeft(GameObject obj) {
		ResizeUtil.AlignToLeft(obj);
	}
	public void AlignToTop(GameObject obj) {
		ResizeUtil.AlignToTop(obj);
	}
	public void AlignToLeftByGap(GameObject obj, int gapx = 0, int gapy = 0) {
		ResizeUtil.AlignToLeftByGap(obj, gapx, gapy);
	}

	public void AlignToRight(GameObject obj) {
		ResizeUtil.AlignToRight(obj);
	}

	public void AlignToBottom(GameObject obj) {
		ResizeUtil.AlignToBottom(obj);
	}

	public void AlignToRightByGap(GameObject obj, int gapx = 0, int gapy = 0) {
		ResizeUtil.AlignToRightByGap(obj, gapx, gapy);
	}

	/// <summary>
	/// Static, unlike the other alignment wrappers.
	/// </summary>
	public static void AlignToCenter(GameObject obj) {
		ResizeUtil.AlignToCenter(obj);
	}

	public void AlignToCenterBotton(GameObject obj) {
		ResizeUtil.AlignToCenterBotton(obj);
	}

    /// <summary>
    /// 将屏幕坐标转换到localObj的父物体上。
    /// </summary>
    /// <param name="screenPos">屏幕坐标</param>
    /// <param name="localObj">localObj localobj.parent是要转换的父物体空间</param>
    public Vector3 ScreenToLocal(Vector3 screenPos, GameObject localObj) {
        return ResizeUtil.ScreenToLocal(screenPos, localObj);
    }

    /// <summary>
    /// 根据品质获得带颜色的文本
    /// </summary>
    public string GetColorText(string str, int quality) {
        return QualityColor.GetColorText(str, quality);
    }

    /// <summary>
    /// 根据颜色字符串构造带颜色的文本
    /// </summary>
    public string GetColorString(string str, string color) {
        return NguiUtil.GetColorString(str, color);
    }

    /// <summary>
    /// 获取obj在世界坐标系下的bounds
    /// </summary>
    public Vector3[] GetWorldBound(GameObject obj, bool onlyActiveInHierarchy = true) {
        return NguiUtil.GetWorldBound(obj, onlyActiveInHierarchy);
    }

    /// <summary>
    /// 设置透明度。
    /// </summary>
    public void SetAlpha(GameObject obj, float alpha) {
        NguiUtil.SetAlpha(obj, alpha);
    }

    /// <summary>
    /// 将item置顶为root的父物体的最后一个子物体。
    /// </summary>
    public void BringToTop(GameObject root, GameObject item) {
        NguiUtil.BringToTop(root, item);
    }

    public void BringToBottom(GameObject root, GameObject item) {
        NguiUtil.BringToBottom(root, item);
    }

    public void RemoveGridChild(UIGrid grid, Transform child) {
        NguiUtil.RemoveGridChild(grid, child);
    }

    /// <summary>
    /// 移除所有grid的子物体
    /// </summary>
    public void RemoveGridAllChildren(UIGrid grid) {
        NguiUtil.RemoveGridAllChildren(grid);
    }

    /// <summary>
    /// 把go转换为灰。
    /// </summary>
    public void SetGrey(GameObject go, bool isGrey) {
        NguiUtil.SetGrey(go, isGrey);
    }

    public void SetGreyAndBoxCollider(GameObject go, bool isGrey) {
        NguiUtil.SetGreyAndBoxCollider(go, isGrey);
    }

    /// <summary>
    /// 格式化按钮。
    /// </summary>
    public void FormatButton(GameObject go) {
        NguiUtil.FormatButton(go);
    }

    /// <summary>
    /// 让文字在最上层
    /// </summary>
    public void OptimizeLabelDepth(GameObject go) {
        NguiUtil.OptimizeLabelDepth(go);
    }

    /// <summary>
    /// 将世界坐标转换到UGUI画布坐标
    /// </summary>
    public Vector3 WorldToScreenPosition(Vector3 position, float offsetY = 0.0f, float offsetX = 0.0f) {
        return NguiUtil.WorldToScreenPosition(position, offsetY, offsetX);
    }

    /// <summary>
    /// 将屏幕坐标转换到UGUI画布坐标
    /// </summary>
    public Vector3 ScreenToWorldPosition(Vector3 position, float offsetY = 0.0f, float offsetX = 0.0f) {
        return NguiUtil.ScreenToWorldPosition(position, offsetY, offsetX);
    }

    public UILabel CreateNewLabel() {
        return NguiUtil.CreateNewLabel();
    }

    public void AddRedPoint(GameObject go, Vector3 localScale, Vector3 localPosition) {
        // Each call adds another RedPoint component to go.
        RedPoint redPoint = go.AddComponent<RedPoint>();
        redPoint.LocalScale = localScale;
        redPoint.LocalPosition = localPosition;
    }

    /// <summary>
    /// The time values are read from TimeManager on each access.
    /// </summary>
    public uint TimeZone {
        get { return TimeManager.TimeZone; }
    }

    public uint Time {
        get { return TimeManager.Time; }
    }

    public DateTime Date {
        get { return TimeManager.Date; }
    }

	#endregion
}
