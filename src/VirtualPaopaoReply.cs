/*
 * Schedules an automatic reply Paopao for one configured voice entry. The constructor looks up
 * PaopaoVoiceConf for id and calls Start. Start does nothing when replyID is 0; otherwise it waits
 * a random delay, after which Next builds a reply PaopaoModel and passes it to PaopaoManager.Show.
 */
using System;
using UnityEngine;

public class VirtualPaopaoReply
{
	private int _ID;
	private int replyID;
	private int index;
	private PaopaoVoiceConf conf;

	public VirtualPaopaoReply(int id)
	{
		_ID = id;
		index = 0;
		conf = SingletonInstance<ConfigManager>.Instance.PaopaoVoiceConfDict[Convert.ToInt32(id)];
		replyID = conf.replyID;
		Start();
	}

	public void Start()
	{
		if (replyID == 0)
		{
			return;
		}
		// The integer Range excludes its upper bound, so the delay is 15 to 29 in SetTimeout's
		// units.
		int delay = UnityEngine.Random.Range(15, 30);
		SetTimeout.Start(delegate
		{
			Next();
		}, delay);
	}

	private void Next()
	{
		PaopaoModel paopaoModel = new PaopaoModel(null);
		paopaoModel.ID = 0u;
		// The avatar depends on conf.type, and Data becomes "[SYS]" followed by replyID.
		if (conf.type == 1)
		{
			paopaoModel.AvatarID = 2000u;
		}
		else
		{
			paopaoModel.AvatarID = 2001u;
		}
		paopaoModel.Type = 2u;
		paopaoModel.IsReply = true;
		paopaoModel.Data = "[SYS]" + replyID;
		paopaoModel.ActiveType = (uint)conf.type;
		paopaoModel.SenderName = conf.name;
		PaopaoManager.Instance.Show(paopaoModel);
		index++;
	}
}
