using System;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Map-flow jobs (JOBS.md section 2): the program booted and logged in to the city
    /// (LoginToCityTests.ToCity), then a map of the job's flow entered through SceneManager.Load.
    /// </summary>
    public class MapFlowJobsTests
    {
        [Fact]
        public void BossDungeon_EnteringDeadShowsTheRevivePanelAndAnAcceptedReviveRaisesTheHero()
        {
            LoginManager.Account = string.Empty;
            using (Boot boot = new Boot(true))
            {
                boot.Server.AddReply("6300 -> 6301 ushort:0");   // no tasks: the main task is Conf/task's first, past the guide
                LoginToCityTests.ToCity(boot, "fuben32", "fuben32");

                // map 106 is a flow-6 map: entered alive; a battle lost there marks the hero not alive, and
                // the way back (BackToCity returns to an unfinished dungeon) kills the hero and offers revival
                SceneManager.Instance.Load(106);
                Assert.True(boot.Run(() => SceneManager.Instance.MapID == 106 && SceneManager.Instance.Scene is MapScene && !SceneManager.Instance.IsStartLoading, 10f), "not in the dungeon");
                SceneManager.Instance.Load(10000, SceneEnum.BATTLE);
                Assert.True(boot.Run(() => SceneManager.Instance.Scene is BattleScene, 10f), "no battle");
                boot.Server.Push("6782 uint:" + (int)BufferEnum.IS_PLAYER_NOT_ALIVE + " bool:true");   // the server marks the loss
                Assert.True(boot.Run(() => BufferManager.GetBuffer(BufferEnum.IS_PLAYER_NOT_ALIVE), 5f), "no mark");
                SceneManager.Instance.BackToCity();
                Assert.True(boot.Run(() => SceneManager.Instance.MapID == 106 && ModuleManager.CheckModuleIsShow(ModuleEnum.UI_BattleDieReborn), 10f), "no revive panel");
                Assert.True(PlayerManager.Instance.HeroPlayer.IsDead());

                // revive: the server answers 6214 with 6215 result 0
                boot.Server.AddReply("6214 -> 6215 uint:0 uint:0");
                LoginToCityTests.Do("click GUIRoot/UILayer/UI_BattleDieReborn(Clone)/rebornBtn");
                Assert.True(boot.Run(() => !ModuleManager.CheckModuleIsShow(ModuleEnum.UI_BattleDieReborn), 5f), "revive panel still up");
                Assert.False(PlayerManager.Instance.HeroPlayer.IsDead());
                LoginToCityTests.KickToLogin(boot);
            }
        }
    }
}
