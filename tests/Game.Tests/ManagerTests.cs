/*
 * Unit tests for the static item, hero, chat and guide managers. Each test first clears the
 * manager it checks. It then either sends server messages through a Peer and pumps until the
 * awaited events arrive, or calls the manager's handlers directly. Peer.Read returns what the
 * client sent, so requests can be checked before they are answered. Listeners are removed in
 * finally blocks because the managers are static and outlive each test.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Xunit;

namespace Game.Tests
{
    public class ManagerTests
    {
        /// <summary>
        /// Writes the type, then the stack count (the argument count divided by three), then for
        /// each stack its server id, item id and count, followed by a zero word. For example, (BAG,
        /// 7, 103001, 5) writes BAG, 1, 7, 103001, 5, 0. Callers pass whole triples.
        /// </summary>
        private static ByteArray ItemMessage(uint type, params uint[] serverIdItemIdCount)
        {
            ByteArray body = new ByteArray();
            body.WriteUnsignedInt(type);
            body.WriteUnsignedInt((uint)(serverIdItemIdCount.Length / 3));
            for (int i = 0; i < serverIdItemIdCount.Length; i += 3)
            {
                body.WriteUnsignedInt(serverIdItemIdCount[i]);
                body.WriteUnsignedInt(serverIdItemIdCount[i + 1]);
                body.WriteUnsignedInt(serverIdItemIdCount[i + 2]);
                body.WriteUnsignedInt(0u);
            }
            return body;
        }

        [Fact]
        public void ItemChangeMessageUpdatesCountAndFiresChangeEvent()
        {
            // Clears state left by earlier tests before any message is sent, so counts start from
            // nothing.
            ItemManager.Clear();
            Engine.SetupListeners();
            List<ItemEvent> events = new List<ItemEvent>();
            Action<BaseEvent> onChange = e => events.Add((ItemEvent)e);
            ItemManager.AddEventListener(ItemEvent.ITEM_CHANGE, onChange);
            try
            {
                using (Peer server = new Peer())
                {
                    // One 6154 message carries two stacks of item 103001: server id 7 with count 5
                    // and server id 8 with count 2. The pump waits for the single change event.
                    server.Send(6154u, ItemMessage((uint)ItemEnum.BAG, 7u, 103001u, 5u, 8u, 103001u, 2u));
                    Peer.Pump(() => events.Count == 1);
                    Assert.Equal(ItemEnum.BAG, events[0].ItemType);
                    // The item count sums both stacks: 5 + 2 = 7.
                    Assert.Equal(7, ItemManager.GetItemCnt(103001));
                    Assert.True(ItemManager.Contains(103001, 7));
                    Assert.False(ItemManager.Contains(103001, 8));

                    // A count of 0 removes that stack.
                    server.Send(6154u, ItemMessage((uint)ItemEnum.BAG, 7u, 103001u, 0u));
                    Peer.Pump(() => events.Count == 2);
                    // Only stack 8 is left, so the total falls from 7 to 2.
                    Assert.Equal(2, ItemManager.GetItemCnt(103001));
                    Assert.False(ItemManager.GetItemDict(ItemEnum.BAG).ContainsKey(7));
                }
            }
            finally
            {
                // Runs even when an assertion fails, since the static ItemManager would otherwise
                // keep adding to this test's list.
                ItemManager.RemoveEventListener(ItemEvent.ITEM_CHANGE, onChange);
            }
        }

        [Fact]
        public void ItemListRequestIsAnsweredByWholeListAndUpdateEvent()
        {
            ItemManager.Clear();
            int updates = 0;
            Action<BaseEvent> onUpdate = e => updates++;
            ItemManager.AddEventListener(ItemEvent.ITEM_UPDATE, onUpdate);
            try
            {
                using (Peer server = new Peer())
                {
                    // The request goes out as message 6150 carrying the item type, which the next
                    // lines read back.
                    ItemManager.UpdateList(ItemEnum.HERO_PART);
                    ByteArray sent;
                    Assert.Equal(6150u, server.Read(out sent));
                    Assert.Equal((uint)ItemEnum.HERO_PART, sent.ReadUnsignedInt());
                    // The 6151 reply holds one stack of 30 of item 2001. Being of type HERO_PART,
                    // it fills only that dictionary, which is why the bag stays empty.
                    server.Send(6151u, ItemMessage((uint)ItemEnum.HERO_PART, 21u, 2001u, 30u));
                    Peer.Pump(() => updates == 1);
                    Assert.Equal(30, ItemManager.GetItemCnt(2001));
                    Assert.Single(ItemManager.GetItemDict(ItemEnum.HERO_PART));
                    Assert.Empty(ItemManager.GetItemDict(ItemEnum.BAG));
                }
            }
            finally
            {
                ItemManager.RemoveEventListener(ItemEvent.ITEM_UPDATE, onUpdate);
            }
        }

        [Fact]
        public void HeroListReplyPutsTheActorFirstAndLaterChangesReplaceOrAdd()
        {
            HeroManager.Clear();
            int updates = 0;
            Action<BaseEvent> onUpdate = e => updates++;
            HeroManager.AddEventListener(HeroEvent.UPDATE, onUpdate);
            try
            {
                using (Peer server = new Peer())
                {
                    HeroManager.UpdateList();
                    ByteArray sent;
                    Assert.Equal(5001u, server.Read(out sent));
                    // The 5002 reply starts with 3101, read back as the reinforcement skill id,
                    // then the hero count 2 and the two heroes.
                    ByteArray list = new ByteArray();
                    list.WriteUnsignedInt(3101u);
                    list.WriteUnsignedInt(2u);
                    Engine.Hero(list, 1, 1005, 30, 1, 0);
                    Engine.Hero(list, 2, Global.Boy, 10, 1, 2);
                    server.Send(5002u, list);
                    Peer.Pump(() => updates == 1);
                    // Hero 2, made from Global.Boy, comes first although it was written second.
                    Assert.Equal(new ulong[] { 2, 1 }, HeroManager.GetList().ConvertAll(h => h.ID));
                    Assert.Equal(3101, HeroManager.ReinforcementSkillID);

                    // The 5004 change has no skill id and starts with the count. Hero 1 comes back
                    // at level 31 with its last argument changed from 0 to 1, and hero 3 is new.
                    ByteArray change = new ByteArray();
                    change.WriteUnsignedInt(2u);
                    Engine.Hero(change, 1, 1005, 31, 1, 1);
                    Engine.Hero(change, 3, 1007, 5, 1, 0);
                    server.Send(5004u, change);
                    Peer.Pump(() => updates == 2);
                    // Three heroes: hero 1 was replaced rather than added again, and hero 3 was
                    // added.
                    Assert.Equal(3, HeroManager.GetList().Count);
                    Assert.Equal(31, HeroManager.GetInfo(1UL).Level);
                    // Only placed heroes fight.
                    Assert.Equal(new ulong[] { 2, 1 }, HeroManager.GetBattleAIHeroInfoList().ConvertAll(h => h.ID));
                }
            }
            finally
            {
                HeroManager.RemoveEventListener(HeroEvent.UPDATE, onUpdate);
            }
        }

        [Fact]
        public void ChatMessagesAreKeptPerChannelAndPrivatePartner()
        {
            ChatMessageManager.Clear();
            // A 6102 message built from null and filled by hand, so the handler runs without the
            // network.
            Cmd_6102 world = new Cmd_6102(null);
            world.Channel = (uint)ChatChannel.WORLD;
            world.UserID = 42;
            world.UserName = "a";
            world.Content = "hello";
            ChatMessageManager.OnChatMessage(world);

            Assert.Single(ChatMessageManager.GetChannelInfoList(ChatChannel.WORLD));
            Assert.Equal("hello", ChatMessageManager.GetChannelInfoList(ChatChannel.WORLD)[0].content);
            Assert.Empty(ChatMessageManager.GetChannelInfoList(ChatChannel.CAMP));

            // Adds MAX_COUNT + 5 copies on top of the first, yet the channel keeps only MAX_COUNT
            // of them.
            for (int i = 0; i < ChatMessageManager.MAX_COUNT + 5; i++)
            {
                ChatMessageManager.OnChatMessage(world);
            }
            Assert.Equal(ChatMessageManager.MAX_COUNT, ChatMessageManager.GetChannelInfoList(ChatChannel.WORLD).Count);

            // A private line this player sent is kept under the receiver.
            Engine.GivenActor("me", 5);
            // A fixed-width private line. It holds the sender id 5 and "me" in 33 bytes, 6 zero
            // bytes, the receiver id 99 and "you" in 33 bytes, 10 zero bytes, then "psst" in 101
            // bytes and 24 zero bytes. GivenActor made the player's id 5, so this player is the
            // sender.
            ByteArray line = new ByteArray();
            line.WriteUnsignedLong(5);
            line.WriteUTFBytes("me", 33);
            line.WriteBytes(new byte[6]);
            line.WriteUnsignedLong(99);
            line.WriteUTFBytes("you", 33);
            line.WriteBytes(new byte[10]);
            line.WriteUTFBytes("psst", 101);
            line.WriteBytes(new byte[24]);
            ChatMessageManager.OnPrivateMessage(new Cmd_40112(line));
            Assert.Equal("psst", ChatMessageManager.GetChannelInfoList(ChatChannel.PRIVATE, 99)[0].content);
            Assert.Empty(ChatMessageManager.GetChannelInfoList(ChatChannel.PRIVATE, 5));
        }

        [Fact]
        public void GuideResumesAtTheSavedStepAndEndsPastTheLast()
        {
            // Two guides: 901 with two steps and 902 with one.
            XmlDocument xml = new XmlDocument();
            xml.LoadXml("<root><guide id=\"901\"><step target=\"5001\"/><step target=\"5002\"/></guide>" +
                        "<guide id=\"902\"><step target=\"5003\"/></guide></root>");
            GuideConfig.Setup(xml);
            GuideManager guide = GuideManager.Instance;
            // The saved guide id is keyed by the actor's user id, or "0" with no actor. The same
            // key is used in every round, so writing it decides the next start.
            string key = "GUIDE_NEXT_ID_" + (Global.ActorInfo != null ? Global.ActorInfo.UserID.ToString() : "0");
            try
            {
                // With no saved id, the first function guide starts.
                UnityEngine.PlayerPrefs.DeleteKey(key);
                guide.Clear();
                guide.Setup();
                guide.AutoStartGuide();
                Assert.Equal(GuideConfig.funcGuideIdList[0], guide.curGuide.guideId);
                Assert.True(guide.isFuncGuideRuning);

                // Each round clears and sets up again before starting, so it begins from the id
                // just written. Here a saved 902 resumes at that one-step guide.
                UnityEngine.PlayerPrefs.SetInt(key, 902);
                guide.Clear();
                guide.Setup();
                guide.AutoStartGuide();
                Assert.Equal(902, guide.curGuide.guideId);
                Assert.Single(guide.curGuide.steps);

                // An id past the last guide ends the run, leaving no current guide.
                UnityEngine.PlayerPrefs.SetInt(key, GuideConfig.endGuideId + 1);
                guide.Clear();
                guide.Setup();
                guide.AutoStartGuide();
                Assert.True(guide.isGuideOver);
                Assert.Null(guide.curGuide);
            }
            finally
            {
                // Clears the manager and the saved key so no later test starts from this test's
                // guide state.
                guide.Clear();
                UnityEngine.PlayerPrefs.DeleteKey(key);
            }
        }
    }
}
