/*
 * A clickable cell for one hero-dungeon stage that shows its stage number, its pass state and a
 * model of the stage's first target NPC. GetHeroFubenItemGrid loads the prefab and adds this
 * component. The level setter must run before curLevel, because curLevel compares against _level
 * and UpdateAvatar then reads the fubenConf that level looked up. The model loads asynchronously
 * and arrives through GetNewAvatar. A click looks up the config for _level again and passes it to
 * the stage info module.
 */
using UnityEngine;

public class HeroFubenItemGrid : MonoBehaviour
{

    /// <summary>
    /// Static, so it holds only the object from the latest GetHeroFubenItemGrid call. Awake takes
    /// btn from it, which matches this cell only while Awake runs inside AddComponent right after
    /// go is set.
    /// </summary>
    private static GameObject go;
    private int iconID;

    /// <summary>
    /// 图片
    /// </summary>
    private UISprite passSp;

    private UILabel itemLabel;
    private UILabel itemLabel1;
    private UISprite txtBgSp;
    private UILabel enoughLabel;
    private UIButton btn;
    private GameObject leftObj;
    private GameObject rightObj;
    private Avatar _avatar;

    private FubenConf fubenConf;
    private HeroFubenConf heroFubenConf;

    private int _level;
    private uint _curLevel;

    public HeroFubenItemGrid()
    {
    }

    public static HeroFubenItemGrid GetHeroFubenItemGrid()
    {
        go = Main.Instance.StartLoadGrid("HeroFubenItemGrid");
        go.AddComponent<HeroFubenItemGrid>();
        return go.GetComponent<HeroFubenItemGrid>();
    }

    public void Awake()
    {
        passSp = CommonUtil.GetComponent<UISprite>(transform, "passSp");
        passSp.gameObject.SetActive(false);
        itemLabel = CommonUtil.GetComponent<UILabel>(transform, "itemSlider/itemLabel");
        itemLabel1 = CommonUtil.GetComponent<UILabel>(transform, "itemSlider/itemLabel1");
        txtBgSp = CommonUtil.GetComponent<UISprite>(transform, "itemSlider/bg");
        enoughLabel = CommonUtil.GetComponent<UILabel>(transform, "enoughLabel");
        btn = go.GetComponent<UIButton>();
        // Assigning onClick replaces any earlier handler on this object rather than adding one.
        UIEventListener.Get(gameObject).onClick = OnItemClick;
        leftObj = transform.Find("avatarCont/topLeft").gameObject;
        rightObj = transform.Find("avatarCont/bottomRight").gameObject;
    }

    private void OnItemClick(GameObject obj)
    {
        heroFubenConf = SingletonInstance<ConfigManager>.Instance.heroFubenConfMap[_level];
        ModuleManager.Show(ModuleEnum.UI_HERO_FUBEN_LEVEL_INFO, heroFubenConf);
    }

    /// <summary>
    /// 设置关卡
    /// </summary>
    public int level
    {
        set
        {
            _level = value;
            // Both labels get the same text; curLevel decides which one is visible.
            itemLabel.text = LanguageXml.GetLanguage("第") + _level.ToString() + LanguageXml.GetLanguage("关");
            itemLabel1.text = LanguageXml.GetLanguage("第") + _level.ToString() + LanguageXml.GetLanguage("关");          
            // level selects the stage config, and its fubenId selects the dungeon config that
            // UpdateAvatar reads later.
            heroFubenConf = SingletonInstance<ConfigManager>.Instance.heroFubenConfMap[_level];
            fubenConf = SingletonInstance<ConfigManager>.Instance.fubenMap[heroFubenConf.fubenId];

        }
        get { return _level; }
    }

    /// <summary>
    /// 设置目前关卡
    /// </summary>
    public uint curLevel
    {
        set
        {
            _curLevel = value;
            // Everything is hidden first so each branch below only turns on what it needs.
            txtBgSp.gameObject.SetActive(false);
            itemLabel.gameObject.SetActive(false);
            itemLabel1.gameObject.SetActive(false);
            passSp.gameObject.SetActive(false);
            //未通关
            if (_curLevel < _level + 1)
            {
                enoughLabel.text = LanguageXml.GetLanguage("未通关");
                //是当前关卡
                if (_curLevel == _level)
                {
                    txtBgSp.gameObject.SetActive(true);
                    itemLabel.gameObject.SetActive(true);

                }
                else
                {
                    txtBgSp.gameObject.SetActive(false);
                    itemLabel1.gameObject.SetActive(true);
                }
            }
            //已通关
            else
            {
                enoughLabel.text = LanguageXml.GetLanguage("已通关");
                txtBgSp.gameObject.SetActive(false);
                itemLabel1.gameObject.SetActive(true);
                passSp.gameObject.SetActive(true);
            }
            enoughLabel.text = string.Empty;

            UpdateAvatar(); 
        }
        get { return _curLevel; }
    }

    /// <summary>
    /// 加载头像模型
    /// </summary>
    public void UpdateAvatar()
    {
        if (_avatar != null)
        {
            GameObject.DestroyImmediate(_avatar);
        }
        // Only the first entry of TargetNpcList picks the model; its NPC config supplies the
        // actionId.
        int npcId = fubenConf.TargetNpcList[0];
        NpcConf npcConf = SingletonInstance<ConfigManager>.Instance.npcMap[npcId];
       
        Avatar.GetAvatar(npcConf.actionId, leftObj.transform, rightObj.transform, GetNewAvatar, transform, 180, true, true,
            0, 0, true);
    }

    /// <summary>
    /// 接收新加载的角色
    /// </summary>
    /// <param name="instance"></param>
    private void GetNewAvatar(Avatar instance)
    {
        // A null result is ignored and any earlier _avatar reference is kept.
        if (instance != null)
        {
            _avatar = instance;
            GameObject model = _avatar.Model;
            model.transform.localPosition = new Vector3(0, -2, 5.5f);
            if (_avatar.GetComponent<BoxCollider>() != null)
            {
                _avatar.GetComponent<BoxCollider>().enabled = false;
            }
                

            _avatar.Depth = 0;
            _avatar.transform.localScale = _avatar.transform.localScale * 1;
        }
    }
}
