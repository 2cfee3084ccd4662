/*
 * Gang war map that feeds scene player events into the GangWars panel, which may not exist yet
 * when the events arrive. Until the panel shows, add, remove and state events are queued in three
 * lists, and the latest full list is kept in allUserInfo. onAddHeroComplete opens the panel and
 * waits for its "show" event, then replays the full list and the queues once and clears them.
 * After that, events go straight to the panel, and score notices are forwarded only while it
 * exists.
 */
using UnityEngine;
using ProtoMsg;
using System.Collections.Generic;

public class MapProcess_7 : BaseMapProcess
{
    private Hero hero;
    private GangWarsPanel gangWarsPanel;
    /// <summary>
    /// Holds the last full player list; it stays null until the "addPlayerALL" event arrives.
    /// </summary>
    private stRetSceneUserInfo_SC allUserInfo;

    private List<stSceneUserInfo> removePlayerList;
    private List<stSceneUserInfo> addPlayerList;
    private List<stSceneUserInfo> updatePlayerList;

    public MapProcess_7()
        : base()
    {
    }

    public override void Start()
    {
        base.Start();

        hero = PlayerManager.Instance.HeroPlayer;
        hero.IsNeedSyncMove = true;

        Toolbar.Instance.onlyShowChatInToolBar();

        PlayerManager.Instance.AddEventListener("addPlayerALL", onAddPlayerAll);
        PlayerManager.Instance.AddEventListener("removePlayer", onRemovePlayer);
        PlayerManager.Instance.AddEventListener("addPlayer", onAddPlayer);
        PlayerManager.Instance.AddEventListener("updateState", onUpdateState);
        ProtoManager.AddMsgListener<stNtyGBGuildInfo_SC>(onGetRefreshScore);

        removePlayerList = new List<stSceneUserInfo>();
        addPlayerList = new List<stSceneUserInfo>();
        updatePlayerList = new List<stSceneUserInfo>();
    }

    private void onAddPlayerAll(BaseEvent e)
    {
        SceneEvent evt = e as SceneEvent;
        // Kept even when the panel already exists, so the panel gets the same data whenever it is
        // shown.
        allUserInfo = evt.data as stRetSceneUserInfo_SC;
        if (Global.IsDebug)
            Debug.Log(LanguageXml.GetLanguage("打开界面"));
        if (gangWarsPanel != null)
        {
            gangWarsPanel.addPlayerAll(allUserInfo);
        }
    }

    private void onRemovePlayer(BaseEvent e)
    {
        SceneEvent evt = e as SceneEvent;
        stSceneUserInfo info = evt.data as stSceneUserInfo;
        if (gangWarsPanel != null)
        {
            gangWarsPanel.removePlayer(info);
        }
        else
        {
            // Queued until the panel exists; onGetGangWarsPanel replays the queue and then clears
            // it.
            removePlayerList.Add(info);
        }
    }

    private void onAddPlayer(BaseEvent e)
    {
        SceneEvent evt = e as SceneEvent;
        stSceneUserInfo info = evt.data as stSceneUserInfo;
        if (gangWarsPanel != null)
        {
            gangWarsPanel.addPlayer(info);
        }
        else
        {
            addPlayerList.Add(info);
        }
    }

    private void onUpdateState(BaseEvent e)
    {
        SceneEvent evt = e as SceneEvent;
        stSceneUserInfo info = evt.data as stSceneUserInfo;
        if (gangWarsPanel != null)
        {
            gangWarsPanel.onUpdateState(info);
        }
        else
        {
            updatePlayerList.Add(info);
        }
    }

    public override void onAddHeroComplete()
    {
        ModuleManager.AddEventListener("show", onGetGangWarsPanel);
        ModuleManager.Show(ModuleEnum.UI_GangWars);
    }

    void onGetGangWarsPanel(BaseEvent obj)
    {
        ModuleEvent eve = obj as ModuleEvent;
        // "show" fires for every module, so only the GangWars panel is handled, and the listener
        // is removed so the replay happens once.
        if (eve.moduleType == ModuleEnum.UI_GangWars)
        {
            ModuleManager.RemoveEventListener("show", onGetGangWarsPanel);
            gangWarsPanel = ModuleManager.GetModuleByType(ModuleEnum.UI_GangWars) as GangWarsPanel;
            // Passes whatever allUserInfo holds at this moment, which is null if no full list has
            // arrived yet.
            gangWarsPanel.addPlayerAll(allUserInfo);

            // Queued events are replayed by kind, not in arrival order: all adds, then all
            // removes, then all state updates.
            foreach (stSceneUserInfo info in addPlayerList)
            {
                gangWarsPanel.addPlayer(info);
            }

            foreach (stSceneUserInfo info in removePlayerList)
            {
                gangWarsPanel.removePlayer(info);
            }

            foreach (stSceneUserInfo info in updatePlayerList)
            {
                gangWarsPanel.onUpdateState(info);
            }

            // The queues are emptied after the replay, and later events go to the panel directly.
            addPlayerList.Clear();
            removePlayerList.Clear();
            updatePlayerList.Clear();
        }
    }

    private void onGetRefreshScore(BaseEvent e)
    {
        stNtyGBGuildInfo_SC mark = (e as ProtoEvent).GetData<stNtyGBGuildInfo_SC>();
        if (gangWarsPanel != null)
        {
            // Score updates that arrive before the panel exists are dropped, not queued.
            gangWarsPanel.updateScore(mark);
        }
    }

    public override void OnDisable()
    {
        base.OnDisable();

        if (gangWarsPanel != null)
        {
            gangWarsPanel.Hide();
        }
        // Removed here as well, for the case where the map closes before the panel's "show" event
        // arrives.
        ModuleManager.RemoveEventListener("show", onGetGangWarsPanel);
        PlayerManager.Instance.RemoveEventListener("addPlayerALL", onAddPlayerAll);
        PlayerManager.Instance.RemoveEventListener("removePlayer", onRemovePlayer);
        PlayerManager.Instance.RemoveEventListener("addPlayer", onAddPlayer);
        PlayerManager.Instance.RemoveEventListener("updateState", onUpdateState);
        ProtoManager.RemoveMsgListener<stNtyGBGuildInfo_SC>(onGetRefreshScore);
    }
}
