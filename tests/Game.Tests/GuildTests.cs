using System;
using System.Collections.Generic;
using ProtoMsg;
using Xunit;

namespace Game.Tests
{
    /// <summary>Guild managers fed by the server's protobuf messages on the socket (ProtoExtend's frames).</summary>
    public class GuildTests
    {
        private static void Do(string command)
        {
            LoginToCityTests.Do(command);
        }

        /// <summary>
        /// The new-player guide (job 67): the first city load starts Xml/guide's guide; the arrow points at each step's
        /// button, which stays on screen and takes taps under the guide's mask, and its tap goes on to the next step (a
        /// tap elsewhere does not); after the last step the button is back in its place and the guide is over.
        /// </summary>
        [Fact]
        public void NewPlayerGuide_EachGuidedButtonIsTappedUnderTheArrowAndTheLastStepEndsTheGuide()
        {
            LoginManager.Account = string.Empty;
            using (Boot boot = new Boot(true, null, true))
            {
                LoginToCityTests.ToCity(boot, "guide67", "guide67");
                const string cont = "GUIRoot/UILayer/UI_GUIDE_MASK(Clone)/cont/";
                Assert.True(boot.Run(() => UIScreen.Describe().Contains(cont + "settingBtn [click]"), 5f), "no guided button");
                Assert.Contains("tipLabel \"点击设置，选择自动播放的语音频道\"", UIScreen.Describe());
                Do("click " + cont + "settingBtn");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains(cont + "box_4 [click]"), 5f), "no second step");
                Assert.Contains("UI_CHAT_TOOLBAR(Clone)/settingBtn [click]", UIScreen.Describe());

                Do("click GUIRoot/UILayer/UI_CHAT_SETTING_PANEL(Clone)/Panel/VoiceGrid/box_2");
                Do("wait 0.5");
                Assert.Contains(cont + "box_4 [click]", UIScreen.Describe());
                Do("click " + cont + "box_4");
                Assert.True(boot.Run(() => GuideManager.Instance.isGuideOver, 5f), "the guide goes on");
                string screen = UIScreen.Describe();
                Assert.DoesNotContain("UI_GUIDE_MASK", screen);
                Assert.Contains("UI_CHAT_SETTING_PANEL(Clone)/Panel/VoiceGrid/box_4/bg_2", screen);
            }
        }

        [Fact]
        public void GangSkillManager_SkillInfoFromServer_IsWhatTheSkillPanelReads()
        {
            GangSkillManager manager = GangSkillManager.Instance;
            int infoEvents = 0, clearEvents = 0;
            Action<BaseEvent> onInfo = e => infoEvents++;
            Action<BaseEvent> onClear = e => clearEvents++;
            manager.AddEventListener(GangSkillManager.RET_SKILL_INFO_SC, onInfo);
            manager.AddEventListener(GangSkillManager.RET_CLEAR_CD_RESULT, onClear);
            using (Peer peer = new Peer())
            {
                try
                {
                    manager.Setup();
                    ByteArray sent;
                    Assert.Equal(5150u, peer.Read(out sent));
                    Assert.Equal("ProtoMsg.stReqGuildSkillInfo_CS", sent.ReadUTFBytes(45));

                    stGuildSkillInfo_SC msg = new stGuildSkillInfo_SC();
                    msg.cd_left = 600;
                    msg.cur_gx = 1234;
                    stGuildSkillInfo skill = new stGuildSkillInfo();
                    skill.prop_index = 3;
                    skill.prop_level = 2;
                    msg.skillinfo.Add(skill);
                    peer.SendProto(msg);
                    // A failed cooldown clear is reported with its code; the panel resets only on 0.
                    stRetClearGuildSkillCd_SC clear = new stRetClearGuildSkillCd_SC();
                    clear.ret = 4;
                    peer.SendProto(clear);
                    Peer.Pump(() => clearEvents == 1);

                    Assert.Equal(1, infoEvents);
                    Assert.Equal(600u, manager.StGuildSkillInfoSC.cd_left);
                    Assert.Equal(1234u, manager.StGuildSkillInfoSC.cur_gx);
                    Assert.Equal(2u, manager.StGuildSkillInfoSC.skillinfo[0].prop_level);
                    Assert.Equal(4, manager.ClearCdResult);
                }
                finally
                {
                    manager.Dispose();
                }

                // Once the panel has closed, later replies are no longer taken in.
                bool seen = false;
                Action<BaseEvent> probe = e => seen = true;
                ProtoManager.AddMsgListener<stGuildSkillInfo_SC>(probe);
                peer.SendProto(new stGuildSkillInfo_SC());
                Peer.Pump(() => seen);
                ProtoManager.RemoveMsgListener<stGuildSkillInfo_SC>(probe);
                Assert.Null(manager.StGuildSkillInfoSC);
                Assert.Equal(1, infoEvents);
                manager.RemoveEventListener(GangSkillManager.RET_SKILL_INFO_SC, onInfo);
                manager.RemoveEventListener(GangSkillManager.RET_CLEAR_CD_RESULT, onClear);
            }
        }

        [Fact]
        public void FCDLeaderDefence_AcceptedPlacement_SwapsRoomsAndCallsTheCellBack()
        {
            FCDLeaderDefence defence = SingletonInstance<FCDLeaderDefence>.Instance;
            defence.Setup();
            stRoomUserInfo a = new stRoomUserInfo();
            a.charid = 11;
            a.room = 2;
            a.pos = 1;
            stRoomUserInfo b = new stRoomUserInfo();
            b.charid = 22;
            b.room = 5;
            b.pos = 3;
            defence.DefencePlayer = new List<stRoomUserInfo> { a, b };

            using (Peer peer = new Peer())
            {
                bool calledBack = false;
                defence.RequestFormat(11, 5, 3, () => calledBack = true);
                stRetNewGBLeaderFormat_SC ret = new stRetNewGBLeaderFormat_SC();
                ret.charid = 11;
                ret.room = 5;
                ret.pos = 3;
                peer.SendProto(ret);
                Peer.Pump(() => calledBack);
            }
            Assert.Equal(5, a.room);
            Assert.Equal(3u, a.pos);
            Assert.Equal(2, b.room);
            Assert.Equal(1u, b.pos);
        }
    }
}
