using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The login job through the client's own LoginManager and SocketManager against the server
    /// stand-in (stubs/GameServer), started in-process on a free loopback port.
    /// </summary>
    public class LoginTests : IDisposable
    {
        private readonly GameServer.Server server;

        public LoginTests()
        {
            server = new GameServer.Server(0, null);
        }

        public void Dispose()
        {
            SocketManager.Close(false);
            server.Stop();
        }

        private void StartServer()
        {
            server.Start();
            Global.IsDebug = true;
            Global.IsTest = false;
            Host.debugIPAndPort2.IP = server.IP;
            Host.debugIPAndPort2.port = server.Port;
            // Main.xml's serverList: Cmd_1640 keeps only the servers named there.
            ConfigManager.Instance.ParseServerConf((int)GameServer.Server.SERVER_ID, 1, "loopback");
        }

        [Fact]
        public void ANewAccountGetsTheServerListVerifiesLogsInAndCreatesItsRole()
        {
            StartServer();
            bool listed = false;
            LoginManager.GetServerList(() => listed = true);
            Peer.Pump(() => listed);
            Assert.Single(LoginManager.ServerList);
            Assert.Equal(GameServer.Server.SERVER_ID, LoginManager.ServerID);

            LoginManager.Account = "tester7";
            LoginManager.Password = "pw";
            bool verified = false;
            Cmd_872 refused = null;
            LoginManager.Verify(() => verified = true, e => refused = e);
            Peer.Pump(() => verified || refused != null);
            Assert.Null(refused);
            Assert.Equal("127.0.0.1", Global.LoginInfo.IP);
            Assert.Equal((uint)server.Port, Global.LoginInfo.Port);
            Assert.Equal("tester7", Global.LoginInfo.Account);

            // The actor is read before the login callback (which needs the resident toolbar).
            Global.ActorInfo = null;
            LoginManager.Login(() => { }, e => Assert.Fail("3006 " + (e == null ? "no reply" : e.ErrorCode.ToString())));
            Peer.Pump(() => Global.ActorInfo != null);
            Assert.Equal("tester7", Global.ActorInfo.UserName);
            Assert.Equal(0UL, Global.ActorInfo.UserID);

            Global.ActorInfo = null;
            LoginManager.CreateRole(2, "Swordsman", 1, () => { }, e => Assert.Fail("3006"));
            Peer.Pump(() => Global.ActorInfo != null);
            Assert.Equal("Swordsman", Global.ActorInfo.UserName);
            Assert.NotEqual(0UL, Global.ActorInfo.UserID);
            Assert.Equal(2u, Global.ActorInfo.Sex);
            Assert.Equal(1u, Global.ActorInfo.campId);
            Assert.Equal(100u, Global.ActorInfo.MapID);
        }

        [Fact]
        public void AVerifyRefusedWith872ReachesTheErrorCallbackWithLoginErrorsMessage()
        {
            server.AddReply("360 -> 872 ubyte:4");
            StartServer();
            LoginManager.ServerID = GameServer.Server.SERVER_ID;
            LoginManager.Account = "tester8";
            bool verified = false;
            Cmd_872 refused = null;
            LoginManager.Verify(() => verified = true, e => refused = e);
            Peer.Pump(() => verified || refused != null);

            Assert.False(verified);
            Assert.Equal(4u, refused.ErrorCode);
            Assert.Equal("帐号密码错误！", LoginError.GetErrorMessage(refused.ErrorCode));
        }
    }

    /// <summary>
    /// The login job from the program's own start (as example/Player runs it, see Boot): the login
    /// screen, the account form, role creation, the city's toolbar, and a kick back to login.
    /// </summary>
    public class LoginToCityTests
    {
        internal static void Do(string command)
        {
            StringWriter log = new StringWriter();
            PlayerHost.BootScene.Execute(command, log);
            Assert.DoesNotContain(": no ", log.ToString());
        }

        /// <summary>From the login screen: a new account and its role, into the city with its toolbar.</summary>
        internal static void ToCity(Boot boot, string account, string name)
        {
            boot.ToLogin(30f);
            Do("click UI_LOGIN_FIRST(Clone)/loginBtn");
            Do("wait 1");
            Do("type UI_LOGIN_INPUT(Clone)/accountInput " + account);
            Do("type UI_LOGIN_INPUT(Clone)/passwordInput pw");
            Do("click UI_LOGIN_INPUT(Clone)/loginBtn");
            Assert.True(boot.Run(() => ModuleManager.CheckModuleIsShow(ModuleEnum.UI_LOGIN_ROLE), 20f), "no role creation");
            Do("wait 3");   // the panel slides in, then picks a sex, camp and name
            Do("type GUIRoot/UILayer/UI_LOGIN_ROLE(Clone)/downPanel/nameInput " + name);
            Do("click GUIRoot/UILayer/UI_LOGIN_ROLE(Clone)/downPanel/submitBtn");
            Assert.True(boot.Run(() => SceneManager.Instance.Scene is MapScene && UIScreen.Describe().Contains("mingziLabel"), 30f), "no city toolbar");
        }

        /// <summary>A kick (3010) from the city back to the login screen.</summary>
        internal static void KickToLogin(Boot boot)
        {
            boot.Server.Push("3010");
            string ok = null;   // under the scene's UI layer, or a root of its own when the kick comes while the scene has none
            Assert.True(boot.Run(() => (ok = Array.Find(UIScreen.Describe().Split('\n'), l => l.EndsWith("UI_ALARM(Clone)/okBtn [click]"))) != null, 5f), "no kick alarm");
            Do("click " + ok.Replace(" [click]", ""));
            boot.ToLogin(10f);
        }

        [Fact]
        public void ANewAccountCreatesItsRoleEntersTheCityWithItsNameOnTheToolbarAndAKickReturnsToLogin()
        {
            LoginManager.Account = string.Empty;   // a first login: no remembered account, so the form opens
            using (Boot boot = new Boot(true))
            {
                ToCity(boot, "tester9", "hero9");
                Assert.Contains("UI_MainHeroHead(Clone)/topParent/mingziLabel \"Lv.1 hero9\"", UIScreen.Describe());
                Assert.Contains("UI_MainHeroHead(Clone)/topParent/worldMapBtn/mapAddress \"主城\"", UIScreen.Describe());
                KickToLogin(boot);
            }
        }

        // The login screen's server button lists Main.xml's servers with the state the server gives (1640); an
        // open one is chosen and the list closes, a closed one opens the maintenance notice instead.
        [Fact]
        public void TheServerListShowsEachServersStateAndAClosedOneOpensTheMaintenanceNotice()
        {
            using (Boot boot = new Boot(true))
            {
                boot.Server.AddReply("1384 -> 1640 uint:2 ushort:1 uint:5 ubyte:0 ushort:2 uint:0 ubyte:1");
                boot.ToLogin(30f);
                Do("click UI_LOGIN_FIRST(Clone)/serverBtn");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("leftGrid/0/columnLabel \"001-010\""), 5f), "no server columns");
                Do("click UI_LOGIN_SERVER(Clone)/leftPanel/leftGrid/0");
                string screen = UIScreen.Describe();
                foreach (string row in new[] { "1/nameLabel \"本地服\"", "1/statusLabel \"正常\"", "2/nameLabel \"本地二服\"", "2/statusLabel \"维护\"" })
                    Assert.Contains("UI_LOGIN_SERVER(Clone)/rightPanel/rightGrid/" + row, screen);

                Do("click UI_LOGIN_SERVER(Clone)/rightPanel/rightGrid/2");
                Assert.True(ModuleManager.CheckModuleIsShow(ModuleEnum.UI_SYS_TEXT_NOTIFY_PANEL));
                Assert.Equal(1u, LoginManager.ServerID);
                ModuleManager.Hide(ModuleEnum.UI_SYS_TEXT_NOTIFY_PANEL);
                Do("click UI_LOGIN_SERVER(Clone)/rightPanel/rightGrid/1");
                Assert.False(ModuleManager.CheckModuleIsShow(ModuleEnum.UI_LOGIN_SERVER));
                Assert.Contains("UI_LOGIN_FIRST(Clone)/serverNameLabel \"本地服\"", UIScreen.Describe());
            }
        }

        // In the city, the server's open list shows its features' buttons; a newly opened feature with a notice is
        // announced and, once tapped, its button shows; a level-up shows its panel, which reveals the new values and
        // closes on a tap (its particle loaded).
        [Fact]
        public void InTheCityTheOpenListShowsItsButtonsANewFeatureIsAnnouncedAndALevelUpShowsItsPanel()
        {
            LoginManager.Account = string.Empty;
            GuideConfig.funcGuideIdList.Clear();
            using (Boot boot = new Boot(true))
            {
                boot.Server.AddReply("stReqSceneUserInfo_CS -> stFunOpenList funcid=6,24");
                ToCity(boot, "opener9", "opener9");
                Func<string, bool> shown = path => MainMenu.Instance.transform.Find("topParent/" + path).gameObject.activeSelf;
                Assert.True(boot.Run(() => shown("topList/youjianBtn"), 5f), "the open list shows no button");
                Assert.True(shown("leftList/menpaiBtn"));
                Assert.False(shown("topList/zhaomuBtn"));

                boot.Server.Push("stRetFunOpen id=17");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("UI_APP_OPEN(Clone)/introLabel \"招募已开启"), 5f), "no unlock notice");
                Do("click GUIRoot/UILayer/UI_APP_OPEN(Clone)/bgSprite");
                Assert.True(boot.Run(() => !ModuleManager.CheckModuleIsShow(ModuleEnum.UI_APP_OPEN), 5f));
                Assert.True(shown("topList/zhaomuBtn"));

                foreach (string level in new[] { "uint:25 uint:1 uint:1 uint:0 ulong:250 ulong:1000 uint:12345", "uint:26 uint:1 uint:1 uint:0 ulong:10 ulong:1200 uint:13000" })
                    boot.Server.Push("5010 ushort:0 ulong:1 uint:2001 " + level + " uint:500 uint:500 uint:100 uint:90 uint:80 uint:70 uint:60 uint:5 uint:5 uint:5 uint:5 uint:0");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("UI_LEVEL_UP_PANEL(Clone)/Panel2/addPropTxt5 "), 5f), "no level-up panel");
                Assert.Contains("UI_LEVEL_UP_PANEL(Clone)/Panel2/addPropTxt0 \"13000\"", UIScreen.Describe());
                Assert.Contains("UI_LEVEL_UP_PANEL(Clone)/Panel1/titleTexture/levelTxt \"26\"", UIScreen.Describe());
                Do("wait 0.2");   // the reveal's last step
                Do("click GUIRoot/UILayer/UI_LEVEL_UP_PANEL(Clone)/mask");
                Assert.True(boot.Run(() => !ModuleManager.CheckModuleIsShow(ModuleEnum.UI_LEVEL_UP_PANEL), 5f), "the level-up panel stays");
                KickToLogin(boot);
            }
        }

        [Fact]
        public void InTheCityATapSelectsTheNpcItMeetsAndATapOnTheGroundWalksTheHeroThere()
        {
            LoginManager.Account = string.Empty;
            GuideConfig.funcGuideIdList.Clear();   // the data's guide.xml lists none; a running guide would keep taps off the map
            using (Boot boot = new Boot(true))
            {
                ToCity(boot, "walker9", "walker9");
                Do("wait 1");

                // the spawn cast put the hero on the city's ground (the map's A* grid spans -200..200)
                Transform hero = PlayerManager.Instance.Hero.transform;
                Vector3 start = hero.position;
                Assert.True(Mathf.Abs(start.x) < 200f && Mathf.Abs(start.z) < 200f && Mathf.Abs(start.y) < 5f, "hero off the map at " + start);

                // a tap (at the screen's centre) meets the task NPC standing ahead of the spawn: it becomes the
                // hero's target, and the hero walks up to it
                Do("click MainCamera");
                Assert.Equal(300001, PlayerManager.Instance.HeroPlayer.TargetNpcId);
                Do("wait 1");
                Npc npc = NpcManager.Instance.GetNpc(300001);
                Assert.True(Vector3.Distance(hero.position, npc.Transform.position) < 4.5f, "the hero did not walk up to the NPC");

                // the server moves the hero to a lane with no NPC ahead: a tap there meets the ground, and the
                // hero walks to the point the main camera's ray meets
                boot.Server.Push("stSyncSceneUserMove_CSC charid=" + Global.ActorInfo.UserID + " destx=-5 desty=0 destz=0");
                Assert.True(boot.Run(() => Mathf.Abs(hero.position.x + 5f) < 0.1f && !PlayerManager.Instance.HeroPlayer.IsWalking, 5f), "no server move");
                start = hero.position;
                RaycastHit hit;
                Assert.True(Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f)), out hit), "the tap meets no ground");
                Assert.IsType<TerrainCollider>(hit.collider);
                Vector3 target = hit.point;
                Assert.True(Vector3.Distance(start, target) > 2f);
                Do("click MainCamera");
                Assert.Equal(0, PlayerManager.Instance.HeroPlayer.TargetNpcId);
                Do("wait 1");
                Vector3 after = hero.position;
                Assert.True(Vector3.Distance(after, target) < Vector3.Distance(start, target) - 1f, "the hero did not walk towards " + target + ": " + start + " -> " + after);
                KickToLogin(boot);
            }
        }
    }
}
