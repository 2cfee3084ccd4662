/*
 * Runs a points shop panel: it asks the server for the shop state, lays the stock out in pages of
 * six on a sideways-scrolling view, and handles buying, paid refreshes and page turns. Each server
 * reply comes through a socket listener that removes itself after one message. The reply stores
 * the balance, the refresh cost, the refresh hour and a parsed C_6240 slot list, then calls flush
 * to rebuild the grid. pageIndex and pageTotal drive both the scroll bar animation in Update and
 * the page dots and arrows in setProgress. A coroutine checks once a second and asks for the stock
 * again once the local clock reaches the refresh hour.
 */
using UnityEngine;
using ProtoBuf;
using System.Collections;
using System.Collections.Generic;
using ProtoMsg;

/// <summary>
/// 大内宝库（以积分换物品）
/// </summary>
public class Qualifying_shopPanel : AppModule {
	
	UILabel time;
	GameObject btn;
	UILabel haveUnion;
	
	int haveUnions;
	int needUnions;
	C_6240 pageInfo;
	
	/// <summary>
	/// Values 0–23 mean a refresh later today at that hour; values above 24 mean tomorrow at
	/// updateHour-24, which flush shows and flushPoint ignores.
	/// </summary>
	int updateHour;//自动刷新时间：0~23时/24+（0~23）
	/*
	 * 天梯主页面的开放时间为10:00~23:00。
	 * 每天10:00点后刷新，隔天10：00之前商品不刷新，使用紫禁币刷新则立刻生效，大于23则次日刷新
	 */
	
	GameObject showPanel;
	
		
	UIScrollView view;//滑动条
	UIScrollBar bar;//最下面的方向键
	
	int pageTotal;//页数
	int pageIndex;//当前页数
	
	/// <summary>
	/// Local positions of the six slots on one page, three per row in two rows; NewVector3 shifts
	/// them right by jianJu for each later page.
	/// </summary>
	Vector3[] itempos = {
		new Vector3(-380f,233f,0f),
		new Vector3(-10f,233f,0f),
		new Vector3(360f,233f,0f),
		new Vector3(-380f,-120f,0f),
		new Vector3(-10f,-120f,0f),
		new Vector3(360f,-120f,0f)
	};
	
	/// <summary>
	/// Also sets the background width in flush, so the scroll content is exactly pageTotal pages
	/// wide.
	/// </summary>
	int jianJu = 1300;//每页之间的间隔
	
	int currentPos;
	string errInfo;//错误提醒
	
	int iconID;
	
	bool isScroll;
	float startT;
	float endT;
	float timeT;
	float haveTime;
	
	
	protected override void OnAwake() {
		CloseButton.AddCloseButton(this.transform, Hide);

		haveUnion = this.transform.Find("Node/top/cost/UILabel_65").gameObject.GetComponent<UILabel>();
		showPanel = this.transform.Find("Node/Panel").gameObject;

		time = this.transform.Find("Node/time").gameObject.GetComponent<UILabel>();

		btn = this.transform.Find("Node/Button").gameObject;
		view = this.transform.Find("Node/bg/scroll").gameObject.GetComponent<UIScrollView>();
		bar = this.transform.Find("Node/bg/directorBts/Scroll Bar").gameObject.GetComponent<UIScrollBar>();
		pageIndex = 0;

		UIEventListener.Get(btn).onClick = ClickFlush;

		Transform left = this.transform.Find("Node/bg/directorBts/left");
		// Both arrows start hidden at zero scale; setProgress shows them once there is more than
		// one page.
		left.localScale = Vector3.zero;
		UIEventListener.Get(left.gameObject).onClick = ClickLeft;


		Transform right = this.transform.Find("Node/bg/directorBts/right");
		right.localScale = Vector3.zero;
		UIEventListener.Get(right.gameObject).onClick = ClickRight;

		//Languange
		this.transform.Find("Node/title").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("大内宝库");
		this.transform.Find("Node/fsa").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("下次自动刷新时间:");
		this.transform.Find("Node/Button/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("立即刷新");
	}
	
	// Use this for initialization
	void Start () {
		//Post 客户端请求服务器信息
		applyInfos();
		showPanel.SetActive(false);
	}

	#region 申请获取商品信息
	public void applyInfos(){
		// The listener is added before sending, so the reply cannot arrive unheard; OnCmd_6240
		// removes it again after one reply.
		SocketManager.AddCmdListener(6240,OnCmd_6240);
		SocketManager.Send(6239);
	}
	//Post 服务器下发数据
	/*
	 * 剩余紫禁币：4位
	 * 需要紫禁币：4位
	 * 剩余小时数：4位
	 * 字节：50位
	 * 物品列表:2位[16*16]
	*/
	void OnCmd_6240(BaseEvent e)
	{
		SocketEvent socketEvent = (SocketEvent)e;
		ByteArray lBA = new ByteArray();
		// Field order must match the server layout: three unsigned ints, then the slot list read
		// by C_6240 from the same buffer.
		lBA.WriteBytes(socketEvent.Data, 0);

		haveUnions = (int)lBA.ReadUnsignedInt ();//拥有的紫禁币
		needUnions = (int)lBA.ReadUnsignedInt ();//需要的紫禁币
		updateHour = (int)lBA.ReadUnsignedInt ();//倒计时时间
		pageInfo = new C_6240(lBA);
		
		if(pageInfo != null){
			flush();
			// Stops the previous countdown first, so repeated replies never leave two countdown
			// coroutines running.
			StopAllCoroutines();
			StartCoroutine(flushPoint());
		}
		
		SocketManager.RemoveCmdListener(6240,OnCmd_6240);
	}
	/// <summary>
	/// Checks once a second and only when updateHour is 0–23. Once the clock hour reaches it, the
	/// coroutine requests the stock again and stops itself; the next 6240 reply starts a fresh one.
	/// </summary>
	IEnumerator flushPoint(){

		while(true){
			yield return new WaitForSeconds(1);
			if(updateHour<24&&updateHour>=0){
				if(TimeManager.Date.Hour>=updateHour){
					applyInfos();
					StopAllCoroutines();
				}
			}
		}
	}
	#endregion
	
	#region 请求购买商品
	public void buyInfos(int pos){
		SocketManager.AddCmdListener(6244,OnCmd_6244);
		SocketManager.Send(6243,pos);
		// Remembered so OnCmd_6244 can look up which item to show in the reward popup.
		currentPos = pos;
	}
	
	//Post 服务器返回信息
	/*
	 * 状态码:1位
	 * 剩余紫禁币:4位
	 * 字节：20位
	 * 物品：2位[16*5]
	*/
	void OnCmd_6244(BaseEvent e)
	{
		SocketEvent socketEvent = (SocketEvent)e;
		ByteArray lBA = new ByteArray();
		lBA.WriteBytes(socketEvent.Data, 0);
		// The status byte comes first, then the new balance; the slot list follows only for code
		// 0.
		int code = (int)lBA.ReadUnsignedByte ();//状态码
		haveUnions = (int)lBA.ReadUnsignedInt ();//剩余的积分

		
		switch(code){
		case 0:
			pageInfo = new C_6240(lBA);
			if(pageInfo != null){
				// Slot positions double as keys into ScoreStoreDic, so currentPos finds the bought
				// item's reward string.
				PopGetItem.ShowPopItem(SingletonInstance<PaiweiScoreXml>.Instance.ScoreStoreDic[currentPos].item);
				flush();
			}
			break;
		case 1:
			errInfo = LanguageXml.GetLanguage("购买参数错误！！！");
			showErr ();
			break;
		case 2:
			errInfo = LanguageXml.GetLanguage("该位置需要刷新！！！");
			showErr ();

			break;
		case 3:
			errInfo = LanguageXml.GetLanguage("积分不够！！！");
			showErr ();

			break;
		}
		

		SocketManager.RemoveCmdListener(6244,OnCmd_6244);
	}
	#endregion
	
	#region 请求刷新
	public void flushInfos(){
		
		
		SocketManager.AddCmdListener(6242,OnCmd_6242);
		SocketManager.Send(6241);		
	}
	
	//Post 服务器返回信息
	/*
	 状态码：1位
	 剩余紫禁币：4位
	 需要紫禁币：4位
	 更新字段剩余小时数：4位
	 字节：50位
	 物品列表:2位[16*16]
	 */
	void OnCmd_6242(BaseEvent e)
	{
		SocketEvent socketEvent = (SocketEvent)e;
		ByteArray lBA = new ByteArray();
		lBA.WriteBytes(socketEvent.Data, 0);
		int code = (int)lBA.ReadUnsignedByte ();//状态码
		haveUnions = (int)lBA.ReadUnsignedInt ();//拥有的紫禁币
		needUnions = (int)lBA.ReadUnsignedInt ();//需要的紫禁币
		updateHour = (int)lBA.ReadUnsignedInt ();//倒计时时间
		// All fields are stored even when code is non-zero, but the grid is rebuilt only on
		// success.
		pageInfo = new C_6240(lBA);
		
		if(code == 0){
			flush();
		}else{
			errInfo = LanguageXml.GetLanguage("紫禁币不足（每晚9点可在邮箱领取当日紫禁币奖励）");
			showErr ();
		}
		
		SocketManager.RemoveCmdListener(6242,OnCmd_6242);
	}	
	#endregion
	void showErr(){
		PopGetItem.ShowSimplePop(errInfo);
	}
	
	#region//获取商品
	void ClickFlush(GameObject obj)
	{
		// Checks the refresh cost locally before asking for confirmation; the server still answers
		// with its own status code.
		if(haveUnions >= needUnions){
			Alert.Show(LanguageXml.GetLanguage("是否花费") + needUnions + LanguageXml.GetLanguage("紫禁币刷新商品？") ,
			           ()=>{flushInfos();}); 
		}else{
			PopGetItem.ShowSimplePop (
				LanguageXml.GetLanguage("紫禁币不足（每晚9点可在邮箱领取当日紫禁币奖励）")
			);
		}
	}
	#endregion
	void ClickBuy(GameObject obj){
		int pos = obj.GetComponent<PrefabData>().index;
		// A slot value of 0 means the item is still for sale, and any other value means it is sold
		// out; flush uses the same rule for isGot.
		if(pageInfo.list[pos] == 0){
			if(SingletonInstance<PaiweiScoreXml>.Instance.ScoreStoreDic[pos].price > haveUnions){
				PopGetItem.ShowSimplePop (
					LanguageXml.GetLanguage("紫禁币不足（每晚9点可在邮箱领取当日紫禁币奖励）")
				);
			}else{
				showPanelFun(pos);
			}
		}else{
			PopGetItem.ShowSimplePop (
				LanguageXml.GetLanguage("这个物品已经卖光了")
			);
		}
	}
	
	#region 点击
	private void showPanelFun(int i){
		showPanel.SetActive(true);//显示交换界面
		ScoreStoreXml info = SingletonInstance<PaiweiScoreXml>.Instance.ScoreStoreDic [i];
		int id = info.id;//店铺ID
		int price = info.price;//价格
		// The store item string has the form "itemId:count". For example, "1001:5" gives item 1001
		// and a count of 5.
		int itemID = int.Parse (info.item.Split (':')[0]);//对应物品列表的ID
		ItemConf itemConf = SingletonInstance<ConfigManager>.Instance.getItemByID (itemID);//得到物品列表中的数据
		int itemCnt = int.Parse (info.item.Split (':')[1]);//道具数量
		

		
		showPanel.transform.Find("bg/name").gameObject.GetComponent<UILabel>().text = itemConf.Name;

		showPanel.transform.Find("bg/des/Label").gameObject.GetComponent<UILabel>().text = itemConf.Desc;
		
		showPanel.transform.Find("bg/buy/Sprite/Label").gameObject.GetComponent<UILabel>().text = price.ToString();
		
		showPanel.transform.Find("bg/buy/Label").gameObject.GetComponent<UILabel>().text = itemCnt.ToString();
		
		showPanel.transform.Find("bg/have").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("拥有") + ItemManager.GetItemCnt(itemID) + LanguageXml.GetLanguage("件");		

		showPanel.transform.Find("bg/icon").gameObject.GetComponent<UISprite>().spriteName = QualifyingShopGridPanel.bgColor(itemConf.Quality);

		iconID = itemConf.HeroId;
		string url = "";
		// Hero items show the hero's portrait, and every other item shows its own item icon.
		if(iconID != 0){
			url = AssetUtil.GetHeroNormalIconUrl (SingletonInstance<ConfigManager>.Instance.heroConfMap[iconID].actionResId);
		}else{
			url = AssetUtil.GetItemIconUrl (ItemManager.GetItemConf(itemID).Icon);
		}
		
		TextureLoader.Load(url,OnLoad);
		
		UIEventListener.Get(showPanel.transform.Find("bg").gameObject).onClick = closeItem;
		UIEventListener.Get (showPanel.transform.Find ("bg/Button").gameObject).onClick = buyItem;
		GameObject btn = showPanel.transform.Find("bg/Button").gameObject;
		// The slot index is stored on the buy button so buyItem can send it without keeping any
		// other state.
		if (btn.GetComponent<PrefabData> () == null)
		{
			btn.AddComponent<PrefabData> ();
		}
		btn.GetComponent<PrefabData> ().index = i;
	}
	
	void buyItem(GameObject obj){
		PrefabData index = obj.GetComponent<PrefabData> ();
		buyInfos(index.index);
	}
	
	void closeItem(GameObject obj){
		showPanel.SetActive(false);//关闭交换界面
	}
	
	void OnLoad(Texture2D texture){
		UITexture _texture = showPanel.transform.Find("bg/icon/icon").gameObject.GetComponent<UITexture>();
		if(_texture != null)
		{
			_texture.mainTexture = texture;
		}
	}
	#endregion
	
	#region 创建对象
	void flush(){
		showPanel.SetActive(false);
		// Children are destroyed from last to first so removing them does not shift the indices
		// still to be visited. The "bg" sprite is kept because it sizes the scroll area.
		for (int i = view.transform.childCount - 1; i >= 0; i--) {
			GameObject obj = view.transform.GetChild(i).gameObject;
			if (obj.name != "bg") {
				Object.DestroyImmediate(obj);
			}
		}
		
		//就是：显示商品详情的向导页码数量
		pageTotal=(pageInfo.list.Count-1)/6+1;//6个物品一页
		view.transform.Find("bg").gameObject.GetComponent<UISprite>().width = jianJu*pageTotal;
		for(int i=0;i<pageInfo.list.Count;++i)
		{

			ScoreStoreXml _info=SingletonInstance<PaiweiScoreXml>.Instance.ScoreStoreDic[i];
			int _id= _info.id;//商品所在商店的ID
			int _price= _info.price;//购买此商品的价格
			int _itemID= int.Parse(_info.item.Split(':')[0]);//对应物品列表的Id
			ItemConf _itemConf= SingletonInstance<ConfigManager>.Instance.getItemByID(_itemID);
			int _itemCnt= int.Parse(_info.item.Split(':')[1]);	//道具数量
			bool isGot= (pageInfo.list[i]==0)?true:false;//此位置是否仍可购买
			GameObject obj = QualifyingShopGridPanel.show(TotalStoreXML.STORE_TYPE.ziJin,_itemConf,_itemConf.Name, _itemCnt,_price,isGot, haveUnions, _itemID);
			obj.transform.parent = view.transform;
			obj.transform.localPosition = NewVector3(i);
			obj.transform.localScale = Vector3.one;
			UIEventListener.Get(obj).onClick = ClickBuy;
			UIEventListener.Get (obj).onPress = drawShop;
			PrefabData index = obj.AddComponent<PrefabData>();
			index.index = i;
			
		}
		
		// Fills the last page with nearly transparent placeholders so a swipe on empty space still
		// turns pages. For example, 13 slots give 5 fillers, and 12 slots give 0.
		int nums = 6 - pageInfo.list.Count % 6;
		
		if(nums == 6){
			nums = 0;
		}

		for(int i=0; i<nums; ++i){

			GameObject _obj = QualifyingShopGridPanel.show(TotalStoreXML.STORE_TYPE.ziJin, new ItemConf(), "", 0, 0, false, haveUnions, 0);
			_obj.transform.parent = view.transform;
			_obj.transform.localPosition = NewVector3(pageInfo.list.Count + i);
			_obj.transform.localScale = Vector3.one;
			_obj.GetComponent<UISprite> ().color = new Color (1, 1, 1, 0.01f);
			UIEventListener.Get(_obj).onPress = drawShop;
		}

		// For example, an updateHour of 34 is shown as the tomorrow label plus 10:00, and 15 as
		// the today label plus 15:00.
		int _showTime = (updateHour<=24)?(updateHour):(updateHour-24);
		string _showStr=((updateHour<=24)?LanguageXml.GetLanguage("今日"):LanguageXml.GetLanguage("明日"));

		time.text = _showStr + _showTime.ToString() + ":00";
		haveUnion.text = haveUnions.ToString ();

		// 钻石、紫禁币
		this.transform.Find("Node/top/jinbi/UILabel_65").gameObject.GetComponent<UILabel>().text = Global.ActorInfo.Gold.ToString();
		this.transform.Find("Node/top/yuanbao/UILabel_66").gameObject.GetComponent<UILabel>().text = Global.ActorInfo.Diamand.ToString();

		// Tints the refresh button to show whether the balance covers the refresh cost.
		if(haveUnions>=needUnions){
			this.transform.Find("Node/Button").gameObject.GetComponent<UISprite>().color = new Color (1, 1, 1, 1);
			
		}else{
			this.transform.Find("Node/Button").gameObject.GetComponent<UISprite>().color = new Color (0, 1, 1, 1);
			
		}
		
		setProgress(pageTotal,pageIndex);
		
	}
	
	#endregion
	private void ClickLeft(GameObject obj)
	{
		turnPage(-1);
	}
	private void ClickRight(GameObject obj)
	{
		
		turnPage(1);
	}

	#region 动画效果
	void Update(){
		if (Input.GetKeyDown (KeyCode.A)) {
			updateHour = 20;
		}else if (Input.GetKeyDown (KeyCode.B)){
			updateHour = 21;
		}
		// Moves the bar linearly, adding (endT-startT)/timeT per second. For example, going from 0
		// to 0.5 over 0.4 s with 0.02 s frames adds 0.025 per frame. When time runs out, the bar
		// snaps exactly to endT and the dots are updated.
		if(isScroll){
			
			float turnT = Time.deltaTime;//每次调用的时间
			
			float disT = (endT - startT);//到了的剩余距离
			
			float speedT = turnT*disT/timeT;//每次移动的小段距离
			
			bar.value += speedT;//将每次移动的小段距离加上原本的滚动距离
			haveTime+=turnT;
			if(haveTime >= timeT){

				isScroll = false;
				bar.value = endT;
				setProgress(pageTotal,pageIndex);

			}
		}
	}
	#endregion
	/// <summary>
	/// 让物品间隔一段距离
	/// </summary>
	/// <returns>The vector3.</returns>
	/// <param name="i">I.</param>
	private Vector3 NewVector3(int i){
		// For example, i = 7 lands on page 1, slot 1, so x = -10 + 1300 = 1290 and y = 233.
		int _page=i/6;
		int _nums=i%6;
		return new Vector3(itempos[_nums].x + _page*jianJu, itempos[_nums].y, itempos[_nums].z);
	}
	float barRate(int allPage,int index){
		// Maps a page to a scroll bar value from 0 to 1. For example, page 1 of 3 gives 0.5.
		// Callers only reach this with allPage above 1, so the divisor is never zero.
		return index/(allPage-1f);
	}
	/// <summary>
	/// 翻页
	/// </summary>
	/// <param name="dir">Dir.</param>
	void turnPage(int dir){//-----1向左边翻页  1向右翻页
		
		if(pageTotal<=1){
			
			return;
		}
		if(dir == 1 && pageIndex == pageTotal-1){
			return;
		}
		if(dir == -1 && pageIndex == 0){
			return;
		}
		// dir 0 keeps the current page and animates back to its bar value; drawShop uses this
		// after a short drag.
		if(dir == 0){
			isScroll = true;
			startT = bar.value;
			endT = barRate(pageTotal,pageIndex);
			timeT = 0.4f;
			haveTime = 0;
		}else{
			isScroll = true;
			startT = bar.value;
			pageIndex+=dir;
			endT = barRate(pageTotal,pageIndex);
			timeT = 0.4f;
			haveTime = 0;
		}
		
	}
	
	/// <summary>
	/// Sets the progress.------根据物品个数建立key的个数 
	/// </summary>
	/// <param name="total">Total.</param>
	/// <param name="current">Current.</param>
	void setProgress(int total,int current){

		Transform tf = this.transform.Find("Node/bg/directorBts/node");


		// The dot node must hold one dot per page; only the dot for the current page shows its
		// sprite.
		if(tf.childCount == total){//如果子物体和物品的个数相等
			for(int i=0; i<tf.childCount; ++i){
				tf.GetChild(i).gameObject.GetComponent<UISprite>().enabled = (current == i)?true:false;
			}
			
			if(pageTotal <= 1){
				this.transform.Find("Node/bg/directorBts").localScale = Vector3.zero;
			}else if(pageTotal > 1){
				
				// The left arrow uses a mirrored copy of the right arrow's sprite, flipped by a
				// negative x scale.
				this.transform.Find("Node/bg/directorBts/left").localScale = new Vector3(-1,1,1);
				this.transform.Find("Node/bg/directorBts/right").localScale = Vector3.one;
				
				if(pageIndex == 0){
					this.transform.Find("Node/bg/directorBts/left").localScale = Vector3.zero;
				}else if(pageIndex == pageTotal-1){
					this.transform.Find("Node/bg/directorBts/right").localScale = Vector3.zero;
				}
				
			}
		}else{
			
			// Clones the first dot total-1 times, so this branch only reaches a match when the
			// node starts with a single template dot. The recursive call then takes the matching
			// branch.
			for(int i=0; i<total-1; ++i){
				GameObject _obj=(GameObject)Object.Instantiate(tf.GetChild(0).gameObject);
				_obj.transform.parent = tf;
				_obj.transform.localScale = Vector3.one;
				_obj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
				_obj.transform.localPosition = Vector3.zero;
			}
			tf.gameObject.GetComponent<UIGrid>().Reposition();
			
			setProgress(total,current);
			
		}
		
	}
	private Vector3 downPos;//当前触摸位置

		private void drawShop(GameObject obj,bool shop){
		
				if(pageTotal <= 1){
					return;
				}

				// NGUI press events give true on press and false on release; the position at press
				// time is kept for the comparison on release.
				if(shop){//true代表按下
					downPos = Input.mousePosition;
				}else{//false代表抬起
					Vector3 pressPos = Input.mousePosition;

					// A drag must cover a quarter of the screen width to turn a page. For example,
					// on a 1280-wide screen that is 320 pixels. A drag to the right goes back a
					// page, and a drag to the left goes forward.
					float y = Screen.width/4f;
					if(pressPos.x-downPos.x >= y){
						turnPage(-1);
					}else if(pressPos.x-downPos.x <= -y){
						turnPage(1);
					}else{
						turnPage(0);
					}
				}
		
		
	}
}
