/// <summary>
/// One unlock condition: a type code and its value.
/// </summary>
public class AppOpenCondition
{
    public int type;
    public int value;
}
