/*
 * Formation screen. On show it displays a loading alarm and sends command 5016 with the formation
 * type from the caller's FormationPanelData, or a default one. The 5017 reply is parsed into Info,
 * the alarm is hidden and the xiake page is shown. On hide the page closes, hero data is cleared,
 * and the caller's stored callback runs.
 */
using UnityEngine;

using System.Collections.Generic;

/// <summary>
/// 阵容界面
/// </summary>
public class FormationPanel : AppModule {
	private Transform xiake;
	private Transform heti;
	private Transform chongwu;

	private FormationXiakePage xiakePage;

	private FormationPanelData openData;
	public FormationPanelData OpenData {
		get {
			return openData;
		}
	}

	private Cmd_5017 info;
	public Cmd_5017 Info {
		get {
			return info;
		}
	}

	protected override void OnAwake()
	{
		isTryGC = true;
        isShowOpenEffect = true;
        isStopTracking = isHidePlayerWhenShow = true;

		CloseButton.AddCloseButton(transform, Hide);

		xiake = transform.Find("xiake");
		heti = transform.Find("heti");
		chongwu = transform.Find("chongwu");

		xiakePage = new FormationXiakePage (this);

		UIEventListener.Get(transform.Find("formationTutorialBtn").gameObject).onClick = ShowFormationTutorial;

		GuideUtils.AddGuideInfo(transform.Find("formationTutorialBtn").gameObject,51501);
	}

    protected override void OnShow ()
	{
		LoadingAlert.ShowAlarm(string.Empty,true);

        SocketManager.AddCmdListener(5017, OnCmd_5017);

        // Without caller data a default FormationPanelData is used, so openData is never null for
        // OnHide.
        if(data == null)
        {
            openData = new FormationPanelData();
            SocketManager.Send(5016,(ushort)openData.type);
        }
        else
        {
            openData = (FormationPanelData)data;
		    SocketManager.Send(5016,(ushort)openData.type);
        }
    }

	private void OnCmd_5017(BaseEvent e)
	{
		// Removed before handling, so only one reply per show is processed.
		SocketManager.RemoveCmdListener (5017, OnCmd_5017);
		// Clears the page before Info is replaced by the new reply.
		xiakePage.clear ();
        SocketEvent d = (SocketEvent)e;
        info =  new Cmd_5017 (d.Data);
		LoadingAlert.HideAlarm ();
		xiakePage.OnShow ();
	}

	private void ShowFormationTutorial(GameObject go)
	{
		GuideUtils.UpdateGuideInfo (go);

		ModuleManager.Show(ModuleEnum.UI_FORMATION_TUTORIAL_PANEL,null,true,false,true);
	}

    #region

    /// <summary>
    /// Moves all three tabs 10000 units off to the left and brings back only the chosen one; an
    /// index outside 0 to 2 leaves all hidden.
    /// </summary>
    private void SwitchTag(int index)
    {
        xiake.localPosition = new Vector3(-10000f, 0, 0);
        heti.localPosition = new Vector3(-10000f, 0, 0);
        chongwu.localPosition = new Vector3(-10000f, 0, 0);
        if (index == 0)
        {
            xiake.localPosition = new Vector3(90f, 0, 0);
        }
        else if (index == 1)
        {
            heti.localPosition = new Vector3(90f, 0, 0);
        }
        else if (index == 2)
        {
            chongwu.localPosition = new Vector3(90f, 0, 0);
        }
    }

    #endregion

	protected override void OnHide ()
	{
		xiakePage.OnHide ();
		HeroManager.Clear ();
        // Also removed here in case the reply never arrived before the panel closed.
        SocketManager.RemoveCmdListener(5017, OnCmd_5017);

        // Runs the callback the caller stored through CallOnHide, if any.
        openData.Call();
	}
}

public class FormationPanelData
{
    public delegate void CallBack();

    public CallBack Msg;

    public FormationType type = FormationType.FU_BEN;

    public bool showBlood = false;

    public List<HeroSignType> heroSignTypeList = new List<HeroSignType>();

    /// <summary>
    /// Keeps a single callback; a second call replaces the first.
    /// </summary>
    public void CallOnHide(CallBack _call)
    {
        Msg = _call;
    }

    public void Call()
    {
        if (Msg != null)
        {
            Msg();
        }
    }
}
