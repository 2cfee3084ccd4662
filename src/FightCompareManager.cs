/*
 * Runs the client side of a PinZhan exchange over ProtoManager messages. Setup registers three
 * message handlers the first time it is called, and every call then asks the server for the
 * current PinZhan info. When the server signals a pending match, a start request is sent back, but
 * only while the city scene is active and no module is open. The latest end and info messages are
 * cached in fields that StPinZhanEnd_SC and StPinZhanInfo_SC expose read-only. Panels are shown
 * only in the city scene under map process type MAP_PROCESS_0.
 */
using UnityEngine;

public class FightCompareManager : SingletonInstance<FightCompareManager>
{
	private string time;
	public string Time {
		get {
			return time;
		}
		set {
			time = value;
		}
	}
	
	private bool result;
	public bool Result
	{
		get
		{
			return result;
		}
		set
		{
			result = value;
		}
	}
	
	private ProtoMsg.stPinZhanInfo_SC stPinZhanInfo_SC;
	public ProtoMsg.stPinZhanInfo_SC StPinZhanInfo_SC
	{
		get
		{
			return stPinZhanInfo_SC;
		}
	}

    private ProtoMsg.stPinZhanEnd_SC stPinZhanEnd_SC;
    public ProtoMsg.stPinZhanEnd_SC StPinZhanEnd_SC
    {
        get
        {
            return stPinZhanEnd_SC;
        }
    }
	/// <summary>
	/// Set after the first registration so that repeated Setup calls never add the same handlers
	/// twice.
	/// </summary>
	private bool _isAddListener = false;
	
	public void Setup()
	{
		if(_isAddListener == false)
        {
            ProtoManager.AddMsgListener<ProtoMsg.stHasPinZhanMsg_SC>(OnPinZhanMsg);

            ProtoManager.AddMsgListener<ProtoMsg.stPinZhanEnd_SC>(OnPinZhanEnd);
			ProtoManager.AddMsgListener<ProtoMsg.stPinZhanInfo_SC>(OnPinZhanInfo);

			_isAddListener = true;
		}
		// Sent on every Setup, after the handlers exist, so that the stPinZhanInfo_SC reply
		// reaches OnPinZhanInfo.
		ProtoMsg.stReqPinZhanInfo_CS req = new ProtoMsg.stReqPinZhanInfo_CS();
		ProtoManager.Send<ProtoMsg.stReqPinZhanInfo_CS>(req);
	}

    private void OnPinZhanEnd(BaseEvent obj)
    {
        ProtoEvent e = (ProtoEvent)obj;
        // Cached before the scene checks, so the end data is kept even when no result module is
        // shown.
        stPinZhanEnd_SC = e.GetData<ProtoMsg.stPinZhanEnd_SC>();
        // The result module opens only in a loaded city scene whose map config has processType
        // MAP_PROCESS_0.
        if (SceneManager.Instance.SceneType == SceneEnum.CITY&&SceneManager.Instance.Scene!=null && SceneManager.Instance.MapConf != null&& SceneManager.Instance.MapConf.processType==MapProcessType.MAP_PROCESS_0)
        {
            ModuleManager.Show(ModuleEnum.UI_FIGHT_RESLUT, null, true, false,true);

        }
    }
    private void OnPinZhanMsg(BaseEvent obj)
    {
		// If a module is open or the scene is not the city, the notification is dropped and
		// nothing here retries it.
		if(ModuleManager.AnyModuleOpen == false && SceneManager.Instance.SceneType == SceneEnum.CITY)
		{
			ProtoMsg.stPinZhanStart_CS req = new ProtoMsg.stPinZhanStart_CS();
			ProtoManager.Send<ProtoMsg.stPinZhanStart_CS>(req);
		}
	}

	private void OnPinZhanInfo(BaseEvent obj)
	{
		ProtoEvent e = (ProtoEvent)obj;
		stPinZhanInfo_SC = e.GetData<ProtoMsg.stPinZhanInfo_SC>();

		// A type of 1 asks for the fight panel. It opens at the toolbar's pop position, and only
		// if that object exists.
		if(StPinZhanInfo_SC.type == 1)
		{
            if (SceneManager.Instance.SceneType == SceneEnum.CITY && SceneManager.Instance.MapConf.processType == MapProcessType.MAP_PROCESS_0 && SceneManager.Instance.Scene.UILayer != null)
            {
                GameObject pop = Toolbar.Instance.getPopPos();
                if (pop != null)
                {
                    // This callback runs after the panel loads. It parents the panel under the
                    // scene's UILayer, moves it to the pop object's world position and sets depth
                    // 100 so it draws above lower panels.
                    Main.Instance.StartLoad("UI_FIGHT_PANEL", delegate(GameObject panel, string name)
                    {
                        panel.transform.parent = SceneManager.Instance.Scene.UILayer.transform;
                        panel.transform.position = pop.transform.position;
                        panel.transform.localScale = Vector3.one;
                        UIPanel up = panel.GetComponent<UIPanel>();
                        up.depth = 100;
                    });
                }
            }
			
		}
		// This check is separate from the type check, so one message can load both the fight panel
		// and the minimized panel.
		if(StPinZhanInfo_SC.lefttime > 0 && SceneManager.Instance.SceneType == SceneEnum.CITY && SceneManager.Instance.MapConf.processType == MapProcessType.MAP_PROCESS_0)
		{

            Main.Instance.StartLoad("UI_COMPARE_MINIMIZE", delegate(GameObject panel, string name)
            {
                panel.transform.parent = SceneManager.Instance.Scene.UILayer.transform;
                panel.transform.localScale = Vector3.one;
                // The minimized panel sits at a fixed local offset of (460, 350) inside UILayer.
                panel.transform.localPosition = new Vector3(460, 350);
                UIPanel up = panel.GetComponent<UIPanel>();
                up.depth = 100;
            });
		}
	}

}
