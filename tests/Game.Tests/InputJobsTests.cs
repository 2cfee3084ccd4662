using System;
using System.Collections.Generic;
using ProtoMsg;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Jobs that rest on input beyond a tap: the program booted once to the city through
    /// its own screens, then driven with the host's commands (press, release, drag), the server
    /// played by a Peer that the client's socket is moved to.
    /// </summary>
    public class InputJobsTests : IClassFixture<InputJobsTests.City>
    {
        public sealed class City : IDisposable
        {
            internal readonly Boot Boot = new Boot(true);

            public City()
            {
                LoginManager.Account = string.Empty;
                GuideConfig.funcGuideIdList.Clear();   // a running guide would keep taps off the map
                LoginToCityTests.ToCity(Boot, "input22", "input22");
            }

            /// <summary>Ends as the other city tests do, kicked back to the login screen (3010), here by a peer.</summary>
            public void Dispose()
            {
                using (Peer peer = new Peer())
                {
                    peer.Send(3010u, new ByteArray());
                    Boot.Run(() => UIScreen.Describe().Contains("UI_ALARM(Clone)/okBtn"), 5f);
                }
                LoginToCityTests.Do("click GUIRoot/UILayer/UI_ALARM(Clone)/okBtn");   // once the peer is gone: its close would drop the login's new connection
                Boot.ToLogin(10f);
                Boot.Dispose();
            }
        }

        private const string Joystick = "GUIRoot/UILayer/Joystick(Clone)/button";
        private const string Voice = "UI_CHAT_TOOLBAR(Clone)/chatGrid/voiceBtn_7";
        private const string Slots = "GUIRoot/UILayer/UI_FORMATION(Clone)/xiake/zhenxing/";

        private readonly Boot boot;

        public InputJobsTests(City city)
        {
            boot = city.Boot;
        }

        private static void Do(string command)
        {
            LoginToCityTests.Do(command);
        }

        // The stick dragged up and held walks the hero away from the camera, and the hero's
        // move goes to the server; a drag within MoveJoystick.distance leaves the hero standing.
        [Fact]
        public void Joystick_HeldPastItsDeadZoneWalksTheHeroThatWayAndTheMoveGoesOut()
        {
            using (Peer peer = new Peer())
            {
                Transform hero = PlayerManager.Instance.Hero.transform;
                Vector3 start = hero.position;
                Do("drag " + Joystick + " 0 15");
                Do("wait 1");
                Do("release " + Joystick);
                Assert.Equal(start, hero.position);

                Do("drag " + Joystick + " 0 200");
                Do("wait 1");
                Do("release " + Joystick);
                Vector3 moved = hero.position - start;
                Assert.True(moved.z > 10f && Mathf.Abs(moved.x) < 1f, "the hero went " + moved);
                float z = start.z;
                while (z < start.z + 10f)
                    z = boot.ExpectProto<stSyncSceneUserMove_CSC>(peer).destz;
                Assert.Equal(hero.position.z, z, 1);
            }
        }

        // A held voice button records (the record icon shows) and its release sends the
        // voice to the button's channel (6101, 7 world); a tap is too short and a drag away cancels.
        [Fact]
        public void Voice_AHeldButtonRecordsAndItsReleaseSendsIt_ATapIsTooShortAndADragAwayCancels()
        {
            Global.ActorInfo.Level = 10;   // recording opens at level 10
            using (Peer peer = new Peer())
            {
                Do("click " + Voice);
                Assert.Contains("录音时间太短，请重试", UIScreen.Describe());
                Do("press " + Voice);
                Do("wait 1");
                Do("drag " + Voice + " 0 200");
                Do("release " + Voice);
                Do("press " + Voice);
                Do("wait 2");
                Assert.Contains("UI_VOICE_RECORD_ICON(Clone)", UIScreen.Describe());
                Assert.DoesNotContain(6101u, Drain(peer));

                Do("release " + Voice);
                string voice = null;
                while (voice == null || !voice.StartsWith("[VOICE]gvoice"))   // the debug build's own text comes first
                {
                    ByteArray body = boot.Expect(peer, 6101u);
                    Assert.Equal(7u, body.ReadUnsignedInt());
                    voice = body.ReadUTFBytes(body.BytesAvailable);
                }
                string time = voice.Substring(voice.IndexOf("||") + 2);
                Assert.InRange(float.Parse(time, System.Globalization.CultureInfo.InvariantCulture), 2.5f, 2.7f);   // held 2 s and the half second of Drain

                // The server's echo of the line (6102) shows on the chat bar as a play icon with its length.
                ByteArray line = new ByteArray();
                line.WriteUnsignedInt(7);
                line.WriteUnsignedLong(20002);
                line.WriteUTFBytes("echo", 33);
                line.WriteBytes(new byte[8]);
                line.WriteUTFBytes(voice, 101);
                line.WriteBytes(new byte[24]);
                peer.Send(6102u, line);
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("UI_SIMPLE_VOICE_ITEM(Clone)/timeLabel \"" + time + "s\""), 3f), "no play icon");
            }
        }

        // A tap on the actor in the line-up is a click (the actor stays: no move goes out,
        // neither to the roster nor to the other hero's slot), while a press on it released over
        // another slot moves it there (5013 from 5 to 1).
        [Fact]
        public void LineUp_ATapOnTheActorIsOnlyAClick_ADropOnAnotherSlotMovesIt()
        {
            using (Peer peer = new Peer())
            {
                ByteArray actor = new ByteArray();
                actor.WriteUnsignedShort(0);
                peer.Send(5010u, Engine.Hero(actor, 1, 2000, 10, 1, 5));   // the actor's hero, as at login
                Do("click UI_MainMenu(Clone)/bottomParent/bottomList/zhenxingBtn");
                try
                {
                    Assert.Equal(1u, (uint)boot.Expect(peer, 5016u).ReadUnsignedShort());
                    ByteArray formation = new ByteArray();
                    formation.WriteUnsignedShort(1);
                    formation.WriteUnsignedInt(0);
                    for (int slot = 1; slot <= 13; slot++)
                        formation.WriteUnsignedLong(slot == 5 ? 1UL : slot == 2 ? 2UL : 0UL);   // the actor (1) in slot 5, hero 2 in slot 2
                    formation.WriteUnsignedInt(0);
                    peer.Send(5017u, formation);
                    boot.Expect(peer, 5001u);
                    ByteArray list = new ByteArray();
                    list.WriteUnsignedInt(0);
                    list.WriteUnsignedInt(2);
                    peer.Send(5002u, Engine.Hero(Engine.Hero(list, 1, 2000, 10, 1, 5), 2, 2001, 8, 1, 2));
                    Assert.True(boot.Run(() => UIScreen.Describe().Contains(Slots + "grid_5/heroSprite/HeroGrid(Clone)/level \"10\""), 3f), "no actor in slot 5");

                    Do("click " + Slots + "grid_5/heroSprite/HeroGrid(Clone)");
                    Assert.Contains("主角不可下阵！", UIScreen.Describe());
                    Assert.DoesNotContain(5013u, Drain(peer));

                    Do("press " + Slots + "grid_5/heroSprite/HeroGrid(Clone)");
                    Do("release " + Slots + "grid_1");
                    ByteArray move = boot.Expect(peer, 5013u);
                    Assert.Equal(new object[] { 1, 5, 1UL, 1 },
                        new object[] { (int)move.ReadUnsignedShort(), (int)move.ReadUnsignedShort(), move.ReadUnsignedLong(), (int)move.ReadUnsignedShort() });
                }
                finally
                {
                    ModuleManager.Hide(ModuleEnum.UI_FORMATION);
                }
            }
        }

        /// <summary>The commands the client sends within half a second of game time.</summary>
        private List<uint> Drain(Peer peer)
        {
            List<uint> cmds = new List<uint>();
            boot.Run(() => false, 0.5f);
            while (peer.Available > 0)
            {
                ByteArray body;
                cmds.Add(peer.Read(out body));
            }
            return cmds;
        }
    }
}
