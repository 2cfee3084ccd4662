using System;
using System.Collections.Generic;

/// <summary>
/// The hero handbook (图鉴) and the disguise (易容) of the player as a handbook hero. The page of
/// heroes the handbook screen shows is CurPageInfoList (UPDATE_CUR_INFO_LIST when it changes).
/// The disguise state is the actor's (HeroChangeFaceId, ChangeFaceCd, IsShowFace), which the
/// server sends with the actor's attributes; each update of those, and each answer to a
/// ReqChangeHeroFace, dispatches UPDATE_CHANGE_FACE. The disguise time counts down here.
/// </summary>
public class HeroHandbookManager
{
    public const string UPDATE_CHANGE_FACE = "UPDATE_CHANGE_FACE";

    public const string UPDATE_CUR_INFO_LIST = "UPDATE_CUR_INFO_LIST";

    /// <summary>
    /// Request to disguise as a hero (heroId, type: 1 use a card, 2 hide, 3 show; 0, 0 asks for
    /// the state); the new actor attributes answer it. The id is not in the client's command
    /// tables and must match the server.
    /// </summary>
    public const uint CHANGE_FACE_CMD = 6286u;

    private EventDispatcher _eventDispatcher = new EventDispatcher();

    private List<HeroHandbookInfo> curPageInfoList = new List<HeroHandbookInfo>();

    private bool isSetup = false;

    public static HeroHandbookManager Instance
    {
        get { return SingletonInstance<HeroHandbookManager>.Instance; }
    }

    public List<HeroHandbookInfo> CurPageInfoList
    {
        get { return curPageInfoList; }
    }

    public void AddEventListener(string type, Action<BaseEvent> listener)
    {
        _eventDispatcher.AddEventListener(type, listener);
    }

    public void RemoveEventListener(string type, Action<BaseEvent> listener)
    {
        _eventDispatcher.RemoveEventListener(type, listener);
    }

    public void DispatchEvent(BaseEvent evt)
    {
        _eventDispatcher.DispatchEvent(evt);
    }

    public void Setup()
    {
        if (!isSetup)
        {
            isSetup = true;
            HeroManager.AddEventListener(HeroEvent.UPDATE, OnActorUpdate);
        }
    }

    private void OnActorUpdate(BaseEvent e)
    {
        UpdateCdTime();
        DispatchEvent(new BaseEvent(UPDATE_CHANGE_FACE));
    }

    public void ReqChangeHeroFace(int heroId, uint type)
    {
        if (heroId == 0 && type == 0)
        {
            DispatchEvent(new BaseEvent(UPDATE_CHANGE_FACE));
            return;
        }
        SocketManager.Send(CHANGE_FACE_CMD, heroId, (int)type);
    }

    /// <summary>
    /// Starts the count-down of the disguise time (one second a tick) while there is one.
    /// </summary>
    public void UpdateCdTime()
    {
        SetInterval.Clear(OnCdTick);
        if (Global.ActorInfo != null && Global.ActorInfo.ChangeFaceCd > 0)
        {
            SetInterval.Start(OnCdTick, 1.0f, true);
        }
    }

    private void OnCdTick()
    {
        if (Global.ActorInfo == null || Global.ActorInfo.ChangeFaceCd == 0)
        {
            SetInterval.Clear(OnCdTick);
            return;
        }
        Global.ActorInfo.ChangeFaceCd--;
        if (Global.ActorInfo.ChangeFaceCd == 0)
        {
            SetInterval.Clear(OnCdTick);
            DispatchEvent(new BaseEvent(UPDATE_CHANGE_FACE));
        }
    }

    public void Clear()
    {
        SetInterval.Clear(OnCdTick);
        curPageInfoList.Clear();
    }
}
