using System.Collections.Generic;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Player state sync: hero records read from a server packet by the global listener
    /// (CmdListener_5010) into the actor's hero and exp bar.
    /// </summary>
    public class ModelTests
    {
        private static ByteArray Update(ulong id, int level, int star, ulong expCurrent, int force, int atk, params int[] skills)
        {
            ByteArray b = new ByteArray();
            b.WriteUnsignedShort(0);            // type: update
            return Engine.Hero(b, id, Global.Boy, level, star, 1, expCurrent, 120UL, force, atk, skills);
        }

        [Fact]
        public void HeroUpdateOfTheActorBecomesTheActorHeroAndLaterUpdatesChangeItInPlace()
        {
            Engine.GivenActor("Lin", 5);
            Engine.SetupListeners();

            using (Peer peer = new Peer())
            {
                peer.Send(5010, Update(77UL, 12, 3, 30UL, 4567, 250, 101, 102));
                Peer.Pump(() => Global.ActorHeroInfo != null);
                HeroInfo hero = Global.ActorHeroInfo;
                Assert.Equal(77UL, hero.ID);
                Assert.Equal(3, hero.Star);
                Assert.Equal(4567, hero.Force);
                Assert.Equal(250, hero.AtkOf);
                Assert.Equal(new List<int> { 101, 102 }, hero.SkillList);
                Assert.Equal("Lin", hero.Name);
                Assert.Equal(12u, Global.ActorInfo.Level);
                Assert.Equal(30UL, Global.ActorInfo.Exp);
                Assert.Equal(120UL, Global.ActorInfo.MaxExp);

                // The same hero again: the held object takes the new values.
                peer.Send(5010, Update(77UL, 12, 4, 80UL, 5000, 300));
                Peer.Pump(() => hero.Star == 4);
                Assert.Same(hero, Global.ActorHeroInfo);
                Assert.Equal(5000, hero.Force);
                Assert.Equal(80UL, Global.ActorInfo.Exp);
            }
        }
    }
}
