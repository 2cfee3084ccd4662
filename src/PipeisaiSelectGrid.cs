/*
 * Wraps a loaded selection-cell prefab around a scaled hero icon and three overlay sprites plus a
 * name label. All three overlays start hidden. The component does not change its own state after
 * Awake; callers reach the parts through read-only properties and toggle or fill them.
 */
using UnityEngine;
using ProtoBuf;

public class PipeisaiSelectGrid : MonoBehaviour
{
    private HeroGrid grid;
    private UILabel nameLabel;
    private UISprite freeSprite;
    private UISprite clickSprite;
    private UISprite selectSprite;
    /// <summary>
    /// AddComponent runs Awake right away on an active loaded object, so the returned cell already
    /// has its parts looked up.
    /// </summary>
    public static PipeisaiSelectGrid GetGrid()
    {
        GameObject go = Main.Instance.StartLoadGrid("PipeiSelectGrid");
        return go.AddComponent<PipeisaiSelectGrid>();
    }
    public void Awake()
    {
        // The hero icon is made a child of the cell at the cell's origin, scaled to three
        // quarters.
        grid = HeroGrid.GetHeroGrid();
        grid.transform.parent = transform;
        grid.transform.localPosition = Vector3.zero;
        grid.transform.localScale = Vector3.one * 0.75f;
        grid.IsShowSSR = false;
        nameLabel = CommonUtil.GetComponent<UILabel>(transform, "nameLabel");
        freeSprite = CommonUtil.GetComponent<UISprite>(transform, "freeSprite");
        clickSprite = CommonUtil.GetComponent<UISprite>(transform, "clickSprite");
        selectSprite = CommonUtil.GetComponent<UISprite>(transform, "selectSprite");
        // The label and overlays are raised above the hero icon that was just added, so they draw
        // over it.
        NguiUtil.BringToTop(gameObject, nameLabel.gameObject);
        NguiUtil.BringToTop(gameObject, freeSprite.gameObject);
        NguiUtil.BringToTop(gameObject, clickSprite.gameObject);
        NguiUtil.BringToTop(gameObject, selectSprite.gameObject);
        freeSprite.gameObject.SetActive(false);
        clickSprite.gameObject.SetActive(false);
        selectSprite.gameObject.SetActive(false);
    }
    /// <summary>
    /// These return the component references themselves, so callers change the cell's look
    /// directly.
    /// </summary>
    public HeroGrid Grid { get { return grid; } }
    public UILabel NameLabel { get { return nameLabel; } }
    public UISprite FreeSprite { get { return freeSprite; } }
    public UISprite ClickSprite { get { return clickSprite; } }
    public UISprite SelectSprite { get { return selectSprite; } }
}
