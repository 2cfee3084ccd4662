/// <summary>
/// Battle outcome codes: 1 marks a win and 2 a loss.
/// </summary>
public class BattleResult{

	public const int WIN = 1;
    public const int LOSE = 2;
}
