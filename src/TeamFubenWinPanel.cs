/*
 * Battle result screen: it lists reward items with quality-coloured names, loads the hero's bust
 * and closes itself after ten seconds. The panel data must be a List<ItemSimpleInfo>. On hide it
 * cancels the timer and clears the battle reward list. After a team fuben fight it queues the
 * fuben list to reopen, and it quits the fight unless DongYingManager reports a return to the
 * city.
 */
using System.Collections.Generic;
using UnityEngine;

public class TeamFubenWinPanel : AppModule
{
    private UIGrid rewardGrid;
    private UITexture heroTexture;
    private GameObject teamFubenNoReward;
    private GameObject dongYingNoReward;
    public TeamFubenWinPanel()
    {

    }

    protected override void OnAwake()
    {
        rewardGrid = transform.Find("rewardGrid").gameObject.GetComponent<UIGrid>();
        heroTexture = transform.Find("heroTexture").gameObject.GetComponent<UITexture>();
        teamFubenNoReward = transform.Find("teamFubenNoReward").gameObject;
        dongYingNoReward = transform.Find("dongYingNoReward").gameObject;

        teamFubenNoReward.SetActive(false);
        dongYingNoReward.SetActive(false);

        if (SettingManager.Instance.GameQuality == GameQualityType.HIGH)
        {
            NguiParticle particle = NguiParticle.GetParticle("10001140", null);
            particle.transform.parent = transform;
            particle.transform.localPosition = new Vector3(345, 440);
        }


        transform.Find("tipTxt").gameObject.GetComponent<UILabel>().text =
            LanguageXml.GetLanguage("点击任意位置退出战斗");

        base.OnAwake();
    }

    protected override void OnShow()
    {

        Time.timeScale = Global.TimeScale;
        List<ItemSimpleInfo> infoList = data as List<ItemSimpleInfo>;
        // Name labels are placed by reward count, all at y -67: one label at x 359, two at 264 and
        // 454, three at 168, 358 and 548. Labels nameTxt0, nameTxt1 and so on are matched to the
        // rewards in list order.
        List<int> txtXList = new List<int>()
        {
            359
        };
        int count = infoList.Count;
        if (count == 2)
        {
            txtXList = new List<int>()
            {
                264,
                454
            };
        }
        else if (count == 3)
        {
            txtXList = new List<int>()
            {
                168,
                358,
                548
            };
        }
        ItemGrid grid;
        ItemConf conf;
        UILabel nameTxt;
        int num = 0;

        foreach (ItemSimpleInfo info in infoList)
        {
            grid = ItemGrid.GetItemGrid();
            grid.transform.localPosition = Vector3.zero;
            grid.Info = info.Info;
            rewardGrid.AddChild(grid.transform);
            conf = ConfigManager.Instance.itemConfMap[info.ID];

            nameTxt = transform.Find("nameTxt" + num).gameObject.GetComponent<UILabel>();
            nameTxt.text = QualityColor.GetColorText(conf.Name, conf.Quality);
            nameTxt.transform.localPosition = new Vector3(txtXList[num], -67);
            ++num;
        }

        // With no rewards, a no-reward notice appears only for team fuben PVP or the two DongYing
        // PVP types; other battle types show nothing extra.
        if (infoList.Count == 0)
        {
            if (BattlePVPManager.PvpType == BattleType.BATTLE_PVP_TEAM_FUBEN)
            {
                teamFubenNoReward.SetActive(true);
            }
            else if (BattlePVPManager.PvpType == BattleType.BATTLE_DONGYING_PVP
                || BattlePVPManager.PvpType == BattleType.BATTLE_ALONE_DONGYING_PVP)
            {
                dongYingNoReward.SetActive(true);
            } 
        }

        TextureLoader.Load(AssetUtil.GetHeroBustIconUrl(PlayerManager.Instance.HeroPlayer.Info.ActionResId), (texture) =>
        {
            heroTexture.mainTexture = texture;
        });

        // OnClose runs after ten seconds; OnHide clears this timeout so that a manual close does
        // not trigger it later.
        SetTimeout.Start(OnClose, 10f);
        base.OnShow();
    }

    protected override void OnHide()
    {
        SetTimeout.Clear(OnClose);

        BattlePVPManager.rewardItemList.Clear();

        // Either the PVP type or the AI enemy type can mark a team fuben fight; both cases lead
        // back to the fuben list after the battle.
        if(BattlePVPManager.PvpType == BattleType.BATTLE_PVP_TEAM_FUBEN
            || BattleAIManager.enemyType == FightType.TEAM_FUBEN)
        {
            ModuleManager.AddDelayPanel(ModuleEnum.UI_TEAM_FUBEN_PANEL, null, false, true);
        }

        if (!DongYingManager.Instance.IsBackToCity)
        {
            FightManager.Instance.Quit(true);
        }
        
        base.OnHide();
    }
}
