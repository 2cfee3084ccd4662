/*
 * One card in the lottery reveal, whose face shows either an item or a hero. The static factory
 * instantiates the prefab and adds this component. Its Awake builds an ItemGrid and a HeroGrid
 * under the icon node, both hidden, and binds the flip effect between the card front and back.
 * Setting Info then makes exactly one grid visible, and the play methods drive the flip while
 * recording its direction.
 */
using UnityEngine;

//Class: a lottery grid
public class LotteryCardItemGrid : MonoBehaviour
{
    private UILabel _itemNameTxt;
    private ItemSimpleInfo info;
    private LotteryEffectUtil _effect;
    private Transform _icon;
    private int _iconID;
	private ItemGrid _itemGrid;
	private HeroGrid _heroGrid;
    public GameObject front;
    public GameObject cardbg;
    private bool isReverse;

    public static LotteryCardItemGrid GetLotteryCardItemGrid()
    {
        // Adding the component to an active instance runs Awake, so the returned card already has
        // its grids built.
        GameObject go = Instantiate(Resources.Load("FixedModule/Prefabs/LotteryCardGrid")) as GameObject;
        go.AddComponent<LotteryCardItemGrid>();
        return go.GetComponent<LotteryCardItemGrid>();
    }
    public void Awake()
    {
        _itemNameTxt = transform.Find("cardFront/itemNameTxt").gameObject.GetComponent<UILabel>();
        _icon = transform.Find("cardFront/iconCont/icon");

        // Both grids get the same parent, position and scale, so whichever one is shown sits in
        // the same spot.
        _itemGrid = ItemGrid.GetItemGrid();
	    _itemGrid.Select = false;
		_itemGrid.Label = string.Empty;
		_itemGrid.gameObject.transform.parent = _icon;
        _itemGrid.transform.localPosition = new Vector3(-70, 60);
        _itemGrid.transform.localScale *= 0.9f;
        NguiUtil.BringToTop(this.gameObject, _itemGrid.gameObject);
		_itemGrid.gameObject.SetActive(false);

	    _heroGrid = HeroGrid.GetHeroGrid();
	    _heroGrid.transform.parent = _icon;
	    _heroGrid.transform.localScale *= 0.9f;
        _heroGrid.transform.localPosition = new Vector3(-70, 60);
        NguiUtil.BringToTop(this.gameObject, _heroGrid.gameObject);
	    _heroGrid.gameObject.SetActive(false);


        front = transform.Find("cardFront").gameObject;
        cardbg = transform.Find("cardbg").gameObject;
        _effect = new LotteryEffectUtil();
        // The effect is bound here, before any play, start-type or click call, since all of those
        // go through _effect.
        _effect.TweenFlipCardEffect(front, cardbg);
    }
    
    public void PlayCardEffect()
    {
        isReverse = false;
        _effect.PlayCardEffect();
    }

    public void PlayReverseEffect()
    {
        // isReverse only records which effect was started last, for the IsReverse getter.
        isReverse = true;
        _effect.PlayReverseEffect();
    }

    public bool IsReverse
    {
        get { return isReverse; }
    }

    public void SetCardStartType(bool isBack = true)
    {
        _effect.CardStartType(isBack);
    }

    public void OnClickCard(GameObject go)
    {
        _effect.OnClickCard(go);
    }

    public ItemSimpleInfo Info
    {
        set
        {
            info = value;
            // The item grid is cleared first so a reused card does not keep the previous item.
            _itemGrid.Clear();
            // Any ID not in itemConfMap is treated as a hero ID and looked up in heroConfMap.
            if (SingletonInstance<ConfigManager>.Instance.itemConfMap.ContainsKey(info.ID))
            {
                _itemGrid.Info = info.Info;
                _itemGrid.gameObject.SetActive(true);
                _heroGrid.gameObject.SetActive(false);
            }
            else
            {
				_heroGrid.Conf = SingletonInstance<ConfigManager>.Instance.heroConfMap[info.ID];
				_heroGrid.gameObject.SetActive(true);
                _itemGrid.gameObject.SetActive(false);
            }
        }
        get { return info; }
    }
}
