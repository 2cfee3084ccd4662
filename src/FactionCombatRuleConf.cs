/// <summary>
/// 活动规则
/// </summary>
public class FactionCombatRuleConf : SingletonInstance<FactionCombatRuleConf> {

    public int ID;
    public string TitleWords;
    public string BtnWords;
    public string RuleWords;

    /// <summary>
    /// Reads ID, then the title and button text at 64 each, and last the rule text at 3200; the
    /// reads must keep this order.
    /// </summary>
    public void Read(byte[] bytes, BinayUtil binayUtil)
    {
        binayUtil.readUnsignedInt(out ID);
        binayUtil.readUTFBytes(out TitleWords, 64);
        binayUtil.readUTFBytes(out BtnWords, 64);
        binayUtil.readUTFBytes(out RuleWords, 3200);
    }
}
