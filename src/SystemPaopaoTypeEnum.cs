/// <summary>
/// Kinds of system bubble from the country war on; the dota start bubble is handled apart.
/// </summary>
public enum SystemPaopaoTypeEnum
{
    SPT_COUNTRY_WAR = 10,
    SPT_DOTA_START = 11,
}
