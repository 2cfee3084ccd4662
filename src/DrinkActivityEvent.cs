/// <summary>
/// Event class built from a type string; two constants name drink-status and gold updates.
/// </summary>
public class DrinkActivityEvent : BaseEvent
{
    public const string UpdateStatus = "updateDrinkStatus";
    public const string UpdateGold = "updateGold";

    public DrinkActivityEvent(string type) : base(type)
    {
    }
}
