/// <summary>
/// Unsigned type codes that tell players, NPCs, teleports and buildings apart.
/// </summary>
public class GameObjectType{
	public const uint PLAYER = 1;
	public const uint NPC = 2;
	public const uint TELEPORT = 3;
    public const uint BUILD = 4;
}
