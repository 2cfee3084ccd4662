/*
 * A list item for one stage's treasure. The conf setter writes the stage title, the currentLevel
 * setter picks the chest sprite, and a click opens the treasure panel with that conf. conf must be
 * set before currentLevel, which reads _conf.id.
 */
using UnityEngine;

public class HeroFubenLevelRewardItem : MonoBehaviour
{
    private UILabel _titleTxt;
    private UISprite _bgSprite;
    private HeroFubenConf _conf;
    private int _currentLevel;

    public HeroFubenLevelRewardItem()
    {
    }

    public static HeroFubenLevelRewardItem GetHeroFubenLevelRewardItem()
    {
        GameObject go = Main.Instance.StartLoadGrid("HeroFubenLevelRewardItem");
        go.AddComponent<HeroFubenLevelRewardItem>();
        return go.GetComponent<HeroFubenLevelRewardItem>();
    }

    public void Awake()
    {
        _titleTxt = CommonUtil.GetComponent<UILabel>(transform, "titleTxt");
        _bgSprite = CommonUtil.GetComponent<UISprite>(transform, "bgSprite");
        UIEventListener.Get(gameObject).onClick = OnClickItem;
    }

    private void OnClickItem(GameObject obj)
    {
        ModuleManager.Show(ModuleEnum.UI_HERO_FUBEN_TREASURE_PANEL, _conf);
    }

    public HeroFubenConf conf
    {
        set
        {
            _conf = value;
            UpdateView();
        }
    }

    private void UpdateView()
    {
        _titleTxt.text = LanguageXml.GetLanguage("第")+_conf.id + LanguageXml.GetLanguage("关");
    }

    public int currentLevel
    {
        set
        {
            _currentLevel = value;
            // With _conf.id 10, currentLevel 11 shows baoxiang_q centred, while 10 or less shows
            // bx01 moved 8 units left.
            if (_currentLevel > _conf.id)
            {
                _bgSprite.spriteName = "baoxiang_q";
                _bgSprite.transform.localPosition =Vector3.zero;
            }
            else
            {
                _bgSprite.spriteName = "bx01";
                _bgSprite.transform.localPosition = new Vector3(-8,0);
            }
        }
    }
}
