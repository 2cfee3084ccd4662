/*
 * Handles the target-level network exchange: Setup registers the three response handlers, and the
 * _CS methods build and send requests. The requests read TargetLevelController's shared state,
 * mainly chioseId and the formation and skill lists built from it, so the selection has to be set
 * before sending. Responses pass data to TargetLevelController.targetLevelSys, update the shared
 * entry list, or show a popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class TargetLevelManager : EventDispatcher,TargetLevelInterface {

    private static TargetLevelManager instance;

    public TargetLevelManager()
    { 
    
    }

    public static TargetLevelManager Instance 
    {
        get
        {
            if (instance == null)
            {
                instance = new TargetLevelManager();
            }

            return instance;
        }
    }

    public void Setup()
    {
        ProtoManager.AddMsgListener<ProtoMsg.stRetGogalGuidanceInfo_SC>(stRetGogalGuidanceInfo_SC);
        ProtoManager.AddMsgListener<ProtoMsg.stGetGogalGuidanceRwd_SC>(stGetGogalGuidanceRwd_SC);
        ProtoManager.AddMsgListener<ProtoMsg.stReplaceFmtHeros_SC>(stReplaceFmtHeros_SC);
    }

    public void Clear()
    {
        
    }

    public void stRetGogalGuidanceInfo_SC(BaseEvent e)
    {
        ProtoEvent proto = e as ProtoEvent;
        ProtoMsg.stRetGogalGuidanceInfo_SC data = proto.GetData<ProtoMsg.stRetGogalGuidanceInfo_SC>();

        // The whole info response is passed to the page's Init.
        TargetLevelController.targetLevelSys.Init(data);

        
    }

    /// <summary>
    /// 领取奖励返回
    /// </summary>
    /// <param name="e"></param>
    public void stGetGogalGuidanceRwd_SC(BaseEvent e)
    {
        ProtoEvent proto = e as ProtoEvent;
        ProtoMsg.stGetGogalGuidanceRwd_SC data = proto.GetData<ProtoMsg.stGetGogalGuidanceRwd_SC>();
        // When ret is 0, the selected entry's state is set to 2 in the shared list. The page is
        // refreshed only if targetLevelSys exists.
        if (data.ret == 0)
        {
            TargetLevelController.Instance.SetList(2);
            if (TargetLevelController.targetLevelSys != null)
            {
                TargetLevelController.targetLevelSys.UpdateButtonState();
                TargetLevelController.targetLevelSys.UpdateTaskSprite();
            }
        }
    }

    public void stReqGogalGuidanceInfo_CS(GameObject go)
    {
        ProtoMsg.stReqGogalGuidanceInfo_CS info = new global::ProtoMsg.stReqGogalGuidanceInfo_CS();
        // red_flag is 0 when the icon shows a red point and 1 when it does not.
        if (TargetLevelController.targetLevelIcon.IsRedPoint())
        {
            info.red_flag = 0;
        }
        else
        {
            info.red_flag = 1;
        }
 
        ProtoManager.Send(info);
    }

    public void stGetGogalGuidanceRwd_CS(GameObject go)
    {
        ProtoMsg.stGetGogalGuidanceRwd_CS info = new global::ProtoMsg.stGetGogalGuidanceRwd_CS();
        // Claims the reward for whichever entry chioseId holds at the moment of sending.
        info.id = (uint)TargetLevelController.chioseId;
        ProtoManager.Send(info);
    }


    public void stReplaceFmtHeros_SC(BaseEvent e)
    {
        ProtoEvent proto = e as ProtoEvent;
        ProtoMsg.stReplaceFmtHeros_SC data = proto.GetData<ProtoMsg.stReplaceFmtHeros_SC>();
        // A nonzero ret shows nothing.
        if (data.ret == 0)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("已装备成功"));
        }
    }

    public void stReplaceFmtHeros_CS(GameObject go)
    {
        ProtoMsg.stReplaceFmtHeros_CS fmtGo = new ProtoMsg.stReplaceFmtHeros_CS();
        // fmt is always 1 here. The heroes and the unlocked skills both come from the selected
        // entry's configuration through TargetLevelController.
        fmtGo.fmt = 1;

        List<ProtoMsg.stFmtHeros> fmtHeroList = TargetLevelController.Instance.GetListStFmtHeros();
        int i = 0;
        for (i = 0; i < fmtHeroList.Count;i++)
        {
            fmtGo.fhs.Add(fmtHeroList[i]);
        }

        List<ProtoMsg.stUserSkills> listSkill = TargetLevelController.Instance.GetListSkill();
        for (int j = 0; j < listSkill.Count; j++)
        {
            fmtGo.usk.Add(listSkill[j]);
        }
        ProtoManager.Send(fmtGo);
    }
}
