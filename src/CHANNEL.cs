/// <summary>
/// Channel numbers of the voice buttons: the client's guild and party buttons, and the channel the
/// guild's messages go out on.
/// </summary>
public enum CHANNEL
{
    CLIENT_GUILD = (int)ChatChannel.GUILD,
    CLIENT_PARTY = (int)ChatChannel.TEAM,
    FACTION = 9,
}
