/// <summary>
/// Carries out the step of a taken main quest when its tracker is clicked: the player walks to
/// the quest's step NPC (for a dungeon step, the NPC that opens the dungeon).
/// </summary>
public class TaskExecute
{
    public static void Execute(int taskId)
    {
        TaskConf conf = SingletonInstance<ConfigManager>.Instance.getTaskByID(taskId);
        if (conf == null || conf.setNPCid <= 0)
            return;
        PlayerManager.Instance.HeroPlayer.IsTracking = false;
        NpcManager.Instance.SeekNpc(conf.setNPCid, false);
    }
}
