/*
 * Shows one navigation entry as two alternative children, normal and select, each with a sprite
 * and a label. Awake caches those parts, and every property setter calls Refresh, which activates
 * the child matching the select flag, copies the label into both children and sets their draw
 * depths.
 */
using UnityEngine;


[ExecuteInEditMode]
public class NavigateItem : MonoBehaviour
{
    private GameObject normalItem;
    private GameObject selectItem;

    private UISprite normalSprite;
    private UISprite selectSprite;
    private UILabel normalLabel;
    private UILabel selectLabel;

    [SerializeField]
    [HideInInspector]
    private bool select = false;

    [HideInInspector]
    [SerializeField] private string label;

    [HideInInspector]
    [SerializeField] private int normalDepth;

    [SerializeField]
    [HideInInspector]
    private int selectDepth;

    public void Awake()
    {
        // These lookups must succeed before any setter runs, since Refresh uses all six
        // references.
        normalItem = transform.Find("normal").gameObject;
        selectItem = transform.Find("select").gameObject;
        normalSprite = CommonUtil.GetComponent<UISprite>(transform, "normal/Sprite");
        selectSprite = CommonUtil.GetComponent<UISprite>(transform, "select/Sprite");
        normalLabel = CommonUtil.GetComponent<UILabel>(transform, "normal/Label");
        selectLabel = CommonUtil.GetComponent<UILabel>(transform, "select/Label");

        TextureLoader.SetUISpriteAndLabel(transform, "NavigateItem");
    }

    public bool Select
    {
        get { return select; }
        set
        {
            select = value;
            Refresh();
        }
    }

    public string Label
    {
        get { return label; }
        set
        {
            label = value;
            Refresh();
        }
    }

    public int NormalDepth
    {
        get { return normalDepth; }
        set
        {
            normalDepth = value;
            Refresh();
        }
    }

    public int SelectDepth
    {
        get { return selectDepth; }
        set
        {
            selectDepth = value;
            Refresh();
        }
    }

    public void Refresh()
    {
        bool showSelectItem = true;

        // With showSelectItem fixed at true, select true shows the select child and false shows
        // the normal one.
        normalItem.SetActive(select != showSelectItem);
        selectItem.SetActive(select == showSelectItem);

        // Text is written only on change, so repeated Refresh calls leave unchanged labels alone.
        if (normalLabel.text != label)
        {
            normalLabel.text = label;
        }
        if (selectLabel.text != label)
        {
            selectLabel.text = label;
        }

        normalSprite.depth = normalDepth;
        // Each label draws one depth above its sprite: normalDepth 5 gives sprite 5 and label 6.
        normalLabel.depth = normalDepth + 1;
        selectSprite.depth = selectDepth;
        selectLabel.depth = selectDepth + 1;
    }
}
