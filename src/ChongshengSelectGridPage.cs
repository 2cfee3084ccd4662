/*
 * Shows the player's heroes that can be reborn as a paged grid, with left/right arrows and one
 * indicator dot per page. Show subscribes to the hero manager's "update" event and asks for a
 * refresh. OnUpdateHeroList then filters the heroes, resets to page 0 and calls showPage, which
 * fills the cells, sets the arrows and calls showPoint. Clicking a filled cell stores its hero in
 * LianhuaPanel and fires that panel's change event. Hide removes the subscription and the arrow
 * handlers.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChongshengSelectGridPage:MonoBehaviour{

    private UIGrid gridGroup;
    private Transform leftBtn,rightBtn;
    private UITexture icon;
    private int totalPage;
    private int currentPage;
    private List<HeroInfo> heroList;
    private List<HeroGrid> heroGridList;
    private List<GameObject> pointList;
    private readonly int maxGridCount = 6;
    void Awake(){
        heroGridList=new List<HeroGrid>();
        // Every BoxCollider under chongshengGrid becomes a cell, so the prefab sets the number of
        // cells, not maxGridCount; any cell past the page's range is hidden by showPage.
        BoxCollider[] arr=transform.Find ("chongshengGrid").GetComponentsInChildren<BoxCollider> ();
		for(int i=0;i<arr.Length;i++){
			BoxCollider b = arr[i];
			HeroGrid h=b.gameObject.AddComponent<HeroGrid>();
            heroGridList.Add(h);
            h.transform.Find("btnsele/text").GetComponent<UILabel>().text = LanguageXml.GetLanguage("选择");
			UIEventListener.Get(h.gameObject).onClick = onSelectItem;
        }
        gridGroup = transform.Find("chongshengGrid").GetComponent<UIGrid>();
        leftBtn = transform.Find("leftBtn");
        rightBtn = transform.Find("rightBtn");
        transform.Find("lianhuaTips").GetComponent<UILabel>().text = LanguageXml.GetLanguage("请选择需要重生的侠客");
    }

    public void Show(){
        UIEventListener.Get(leftBtn.gameObject).onClick = onClickLeft;
        UIEventListener.Get(rightBtn.gameObject).onClick = onClickRight;
        // The listener is registered before the refresh is requested, so the resulting update
        // event reaches OnUpdateHeroList.
        HeroManager.AddEventListener("update",OnUpdateHeroList);
        HeroManager.UpdateList ();
        gameObject.SetActive (true);
    }
    private void OnUpdateHeroList(BaseEvent ev){
        List<HeroInfo> data = HeroManager.GetList ();
        heroList = new List<HeroInfo> ();
        for (int i = 0; i < data.Count; i++) {
            HeroInfo h = data [i];
            HeroConf conf = SingletonInstance<ConfigManager>.Instance.heroConfMap [h.HeroID];
            // Heroes at level 1 or below that are also at or below their configured base star are
            // skipped, as are actor heroes.
            if(h.Level<=1&&h.Star<=conf.baseStar){
                continue;
            }
            if(HeroInfo.IsActor(h.HeroID)){
                continue;
            }
            heroList.Add(h);
        }
        // Rounded up: 8 heroes give ceil(8/6) = 2 pages, and an empty list gives 0 pages.
        totalPage = Mathf.CeilToInt ((float)heroList.Count / maxGridCount);
        currentPage = 0;
        showPage (currentPage);
    }
    public void Hide(){
        HeroManager.RemoveEventListener("update",OnUpdateHeroList);
        UIEventListener.Get(leftBtn.gameObject).onClick = null;
        UIEventListener.Get(rightBtn.gameObject).onClick = null;
        gameObject.SetActive (false);
    }

    void showPage(int currentPage){
        if (heroList != null) {
            // For page 1 with 8 heroes, index starts at 6 and maxIndex = min(11, 7) = 7. The first
            // two cells show heroes 6 and 7, and the rest are hidden with Info cleared.
            int index = 0 + currentPage * maxGridCount;
            int maxIndex = Mathf.Min (maxGridCount-1 + currentPage * maxGridCount, heroList.Count - 1);
            for (int i = 0; i < heroGridList.Count; i++) {
                HeroGrid grid = heroGridList [i];
                grid.IsShowName = true;
                if (index <= maxIndex) {
                    HeroInfo info = heroList [index];
                    grid.Info = info;
                    grid.gameObject.SetActive (true);
                    index++;
                } else {
                    grid.Info = null;
                    grid.gameObject.SetActive (false);
                }
            }
            // A single page disables both arrows. The first page allows only right, the last page
            // only left, and middle pages allow both.
            if(totalPage==1){
                NguiUtil.SetGrey(leftBtn.gameObject,true);
                leftBtn.GetComponent<BoxCollider>().enabled = false;
                NguiUtil.SetGrey(rightBtn.gameObject,true);
                rightBtn.GetComponent<BoxCollider>().enabled = false;
            }else if (currentPage == 0) {
                showRight ();
            } else if (currentPage == totalPage - 1) {
                showLeft ();
            } else {
                NguiUtil.SetGrey(leftBtn.gameObject,false);
                leftBtn.GetComponent<BoxCollider>().enabled = true;
                NguiUtil.SetGrey(rightBtn.gameObject,false);
                rightBtn.GetComponent<BoxCollider>().enabled = true;
            }
            showPoint();
        }
    }
	void onSelectItem(GameObject go){
		HeroGrid h=go.GetComponent<HeroGrid>();
		// Hidden cells have null Info, so clicks on them are ignored.
		if(h.Info!=null){
			LianhuaPanel.chongshengItem = h.Info;
			LianhuaPanel.FireLianhuaItemChange();
		}
	}
    /// <summary>
    /// Last page: left arrow active, right arrow greyed and unclickable.
    /// </summary>
    void showLeft(){
        NguiUtil.SetGrey(leftBtn.gameObject,false);
        leftBtn.GetComponent<BoxCollider>().enabled = true;
        NguiUtil.SetGrey(rightBtn.gameObject, true);
        rightBtn.GetComponent<BoxCollider>().enabled = false;
    }
    /// <summary>
    /// First page: right arrow active, left arrow greyed and unclickable.
    /// </summary>
    void showRight(){
        NguiUtil.SetGrey(leftBtn.gameObject, true);
        leftBtn.GetComponent<BoxCollider>().enabled = false;
        NguiUtil.SetGrey(rightBtn.gameObject,false);
        rightBtn.GetComponent<BoxCollider>().enabled = true;
    }
    void showPoint(){
        UIGrid pointGroup=transform.Find("Point").GetComponent<UIGrid>();
        GameObject p=null;
        // The existing child named "0" is taken once and used as the template for every other dot.
        if(pointList==null){
            pointList = new List<GameObject>();
            p=pointGroup.transform.Find("0").gameObject;
            pointList.Add(p);
        }
        p=pointList[0];
        GameObject o=null;
        // Dots are cloned and named by index until there is one per page. They are only added, so
        // dots left from a larger page count keep their sprites off, because their index never
        // matches currentPage.
        while (pointList.Count < totalPage) {
            o=(GameObject)Instantiate(p);
            pointGroup.AddChild(o.transform);
            o.transform.localScale = Vector3.one;
            pointList.Add(o);
            o.name=(pointList.Count-1).ToString();
        }
        pointGroup.Reposition();
        for(int i=0;i< pointList.Count;i++){
            if(currentPage!=i){
                pointList[i].GetComponent<UISprite>().enabled=false;
            }else{
                pointList[i].GetComponent<UISprite>().enabled = true;
            }
        }
    }
    void onClickLeft(GameObject obj){
        // The bounds checks keep currentPage within 0..totalPage-1, so clicking an arrow at the
        // edge does nothing.
        if (currentPage > 0) {
            currentPage--;
            showPage (currentPage);
        }
    }
    void onClickRight(GameObject obj){
        if (currentPage < totalPage - 1) {
            currentPage++;
            showPage (currentPage);
        }
    }
}
