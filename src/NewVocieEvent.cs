/// <summary>
/// Event carrying a type string plus an optional text payload that defaults to empty.
/// </summary>
class NewVocieEvent : BaseEvent
{
    public static string RECORD_FINISHI = "recordFinish";
    public static string PLAY_FINISHI = "playFinish";
    public string str;

    public NewVocieEvent(string type, string str = "") : base(type)
    {
        this.str = str;
    }
}
