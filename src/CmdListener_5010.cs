/*
 * Applies a hero update from the server to client state. When the hero is the player's own, a
 * level rise opens the level-up panel with the old and new info. The panel is delayed in battle or
 * while the app-open UI shows. Then the stored actor hero, the actor's level and experience
 * fields, and the toolbar are refreshed. Afterwards, for any hero, Type 1 appends the info to
 * HeroManager's list and any other Type is passed to Clone with the matching entry.
 */
using System;

public class CmdListener_5010
{
    public CmdListener_5010()
    {
    }

    public static void  Setup()
    {
        SocketManager.AddCmdListener(SocketCmdEnum._5010, onData);
    }

    static void  onData(BaseEvent e)
    {
        if (Global.ActorInfo == null)
        {
            return;
        }
        SocketEvent data = (SocketEvent) e;
        Cmd_5010	cmd = new Cmd_5010(data.Data);

        if (HeroInfo.IsActor (cmd.Info.HeroID)) {
            //玩家升级一次性升了一级或多级
            if(Global.ActorHeroInfo !=null)
            {
                // Copy() snapshots the old values before they are updated below, so the panel gets
                // both before and after. No panel is shown while a function guide is running.
                if(cmd.Info.Level > Global.ActorHeroInfo.Level && !GuideManager.Instance.isFuncGuideRuning)
                {
                    if(SceneManager.Instance.SceneType == SceneEnum.BATTLE || ModuleManager.CheckModuleIsShow(ModuleEnum.UI_APP_OPEN))
                    {
                        ModuleManager.AddDelayPanel(ModuleEnum.UI_LEVEL_UP_PANEL,new System.Collections.Generic.List<HeroInfo>{Global.ActorHeroInfo.Copy(), cmd.Info},true,true);
                    }
                    else
                    {
                        ModuleManager.Show(ModuleEnum.UI_LEVEL_UP_PANEL,new System.Collections.Generic.List<HeroInfo>{Global.ActorHeroInfo.Copy(), cmd.Info},true,false);
                    }
                }
            }
            // A different or missing ID replaces the stored object. The same ID keeps the existing
            // object and passes it to cmd.Info.Clone instead.
            if (Global.ActorHeroInfo == null || Global.ActorHeroInfo.ID != cmd.Info.ID)
            {
                Global.ActorHeroInfo = cmd.Info;
            }
            else
            {
                cmd.Info.Clone( Global.ActorHeroInfo );
            }
            
            Global.ActorInfo.Level = (uint)cmd.Info.Level;
            Global.ActorInfo.Exp =  cmd.Info.ExpCurrent;
            Global.ActorInfo.MaxExp = cmd.Info.Exp;
            Toolbar.Instance.UpdateLevel();
            Toolbar.Instance.UpdateExp();
            HeroManager.DispathcEvent(new HeroEvent("update", null));
        }

        if (HeroManager.GetList () == null) {
            return;
        }

        switch( cmd.Type )
        {
            // If no entry has a matching ID, the list is left unchanged.
            default://修改英雄
                foreach (HeroInfo it in HeroManager.GetList()) {
                    if ( it.ID == cmd.Info.ID ) {
                        cmd.Info.Clone (it);
                        break;
                    }
                }
                break;
            case 1://增加英雄
                HeroManager.GetList().Add(cmd.Info);
                break;
        }
    }
}
