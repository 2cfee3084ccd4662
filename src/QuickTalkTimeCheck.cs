/// <summary>
/// Holds one PaopaoChatCountInfo and a one-shot timeout of 60 * 3. When it fires,
/// PaopaoChatCountManager dispatches a TIME_OVER event carrying that info. Reset clears the pending
/// timeout before starting again.
/// </summary>
public class QuickTalkTimeCheck
{
	private uint TIME = 60 * 3;
	private PaopaoChatCountInfo _info;
	
	public QuickTalkTimeCheck (PaopaoChatCountInfo info)
	{
		_info = info;
	}
	
	public void Start(){
		SetTimeout.Start(Over, TIME, true);
	}
	
	public void Reset(){
		SetTimeout.Clear(Over);
		Start();
	}
	
	private void Over(){
		PaopaoChatCountManager.DispathcEvent(new QuickTalkTimeCheckEvent(QuickTalkTimeCheckEvent.TIME_OVER, _info));
	}
	
	public PaopaoChatCountInfo Info{
		get{return _info;}
	}
}

public class QuickTalkTimeCheckEvent : BaseEvent
{
	public static string TIME_OVER = "timeOver";
	public PaopaoChatCountInfo Info;
	public QuickTalkTimeCheckEvent(string type, PaopaoChatCountInfo _info):base(type){
		Info = _info;
	}
}
