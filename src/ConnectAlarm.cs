/*
 * Keeps at most one connection alarm alive through a static instance. ShowAlarm loads and shows
 * the alarm only when none exists. HideAlarm hides it and clears the instance, so the next
 * ShowAlarm loads a fresh one. The panel gets the top module depth and a fixed starting render
 * queue. A particle effect is created on show and destroyed on hide, and a repeating timer
 * animates dots after the text.
 */
using UnityEngine;

public class ConnectAlarm : AppModule {

	//加载和显示(显示.....)
	private static ConnectAlarm alarm;
	
	private int dotCnt;
	
	private UILabel label;
	
	private UILabel dotLabel;

	private UISprite bgSprite;

	private UISprite bgOpenMask;

	private NguiParticle connectParticle;
	
	public static void ShowAlarm(string label="",bool isShow=true){
		if(alarm == null){
			GameObject go = Main.Instance.StartLoadGrid("UI_CONNECT_ALARM");
			
			alarm = go.GetComponent<AppModule>() as ConnectAlarm;
			// SetBgEnabled runs before Show, and turning the background off creates a mask object
			// only once.
			alarm.SetBgEnabled(isShow);
			
			alarm.Show();
			alarm.Label = label;
			UIPanel panel = go.GetComponent<UIPanel>();
			panel.depth = ModuleManager.SuperDepth;
			panel.renderQueue = UIPanel.RenderQueue.StartAt;
			panel.startingRenderQueue = 5900;
		}
	}
	
	public static void HideAlarm(){
		if(alarm != null){
			alarm.Hide();
			alarm = null;
		}
	}
	
	private string Label {
		set {
			label.text = value;
			// The dots sit 3 units past half the text width, so they follow the end of the text as
			// its length changes.
			dotLabel.transform.localPosition  = new Vector3(label.width/2f+3,-100);
		}
	}

	private void SetBgEnabled (bool isShow){
		bgSprite.enabled = isShow;
		if (!isShow && bgOpenMask == null) {
			bgOpenMask = NguiUtil.CreatUIBgMask (gameObject, true);
		}
	}
	
	public void Awake ()
	{
		isStopTracking = false;
		dotCnt = 0;
		bgSprite = transform.Find ("Sprite").GetComponent<UISprite> ();
		label = CommonUtil.GetComponent<UILabel> (this.transform, "Label");
		dotLabel = CommonUtil.GetComponent<UILabel> (this.transform, "dotLabel");
		
		
		base.InvokeRepeating ("DotChange", 0, 1f / 3f);
	}
	protected override void OnShow ()
	{
		connectParticle = NguiParticle.GetParticle (10001220);
		connectParticle.RenderQueue = 6000;
		connectParticle.transform.parent = transform;
		connectParticle.transform.localPosition = Vector3.zero;
		NguiUtil.BringToTop (this.gameObject, connectParticle.gameObject);
		
		base.OnShow ();
	}
	
	protected override void OnHide ()
	{
		if(connectParticle!=null)
			Destroy(connectParticle.gameObject);
		base.OnHide ();
	}
	
	private void DotChange ()
	{
		if (label.text != string.Empty) {
			string str = string.Empty;
			// dotCnt runs 0, 1, 2, 3 and then wraps, so three times a second the label shows zero
			// to three dots; nothing changes while the text is empty.
			for (int i = 0; i < dotCnt; i++) {
				str += '.';
			}
			dotCnt++;
			dotLabel.text = str;
			if (dotCnt > 3) {
				dotCnt = 0;	
			}
		}
	}
}
