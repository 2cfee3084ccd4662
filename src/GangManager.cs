/// <summary>
/// Guild (门派) ranks as the server sends them in ActorInfo.GuildJob: member, elite, elder,
/// master; screens compare against them (elders and up may hand out rewards).
/// </summary>
public class GangManager
{
    public enum GangJobType
    {
        GANG_MEMBER = 0,
        GANG_ELITE = 1,
        GANG_ENDER = 2,
        GANG_MASTER = 3,
    }
}
