/*
 * One cell of a gang flag painting grid. Clicking or dragging over the cell erases it when erase
 * mode is set, and otherwise paints it with the current brush colour. A brush index of 0 does
 * nothing. Colour indexes are one-based into GangLogo.colorList, and 0 means empty, which shows
 * the background block instead of the coloured one.
 */
using UnityEngine;

public class GangFlagGrid : MonoBehaviour
{
    UISprite block;
    GameObject bgGo;

    bool isFlush;   // 是否擦除
    int drawColorIndex; // 当前点击更换颜色
    int colorIndex; // 当前颜色

    void Awake()
    {
        isFlush = false;
        drawColorIndex = 0;
        block = transform.Find("whiteBlock").gameObject.GetComponent<UISprite>();
        bgGo = transform.Find("bgBlock").gameObject;
        SetBackBgActive(true);
        UIEventListener.Get(gameObject).onClick = OnBlockClick;
        // Drag-over uses the click handler, so sweeping across cells paints or erases each one.
        UIEventListener.Get(gameObject).onDragOver = OnBlockHover;
    }

    void OnBlockClick(GameObject go)
    {
        if(isFlush)
        {
           Clear();
        }
        else
        {
            if(drawColorIndex == 0)
                return;
            int temp = drawColorIndex;
            SetColor(temp);
        }
    }

    void OnBlockHover(GameObject go)
    {
        OnBlockClick(go);
    }

    void SetBackBgActive(bool isShow)
    {
        bgGo.SetActive(isShow);
        block.gameObject.SetActive(!isShow);
    }

    public int SetDrawColorIndex
    {
        set{ drawColorIndex = value;}
    }

    public int CurColorIndex
    {
        get{ return colorIndex; }
    }

    public void SetColor(int index)
    {
        colorIndex = index;
        if(index == 0)
        {
            Clear();
        }
        else
        {
            // The stored index is one-based, so index 3 reads colorList[2].
            index--;

            block.color = GangLogo.colorList[index];
            SetBackBgActive(false);
        }
    }

    public bool SetIsClear{
        set {
            isFlush = value;
        }
    }

    public void Clear()
    {
        // Resets the cell to white, shows the background and marks it empty, so CurColorIndex then
        // reads 0.
        block.color = new Color(1, 1, 1);
        SetBackBgActive(true);
        colorIndex = 0;
    }

    public static GangFlagGrid GetGangFlagGrid()
	{
		GameObject go = Main.Instance.StartLoadGrid("GANG_FLAG_GRID");
		go.AddComponent<GangFlagGrid>();
        GangFlagGrid gfg = go.GetComponent<GangFlagGrid>();
        return gfg;
	}
}
