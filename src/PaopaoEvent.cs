/// <summary>
/// Carries a PaopaoModel in Info alongside the base event type; four static strings name possible
/// type values.
/// </summary>
public class PaopaoEvent : BaseEvent
{
    public PaopaoModel Info;

    public PaopaoEvent(string type, PaopaoModel _Info)
        : base(type)
    {
        this.Info = _Info;
    }

    public static string BACK_IN_BOX = "backInBox";
    public static string PAOPAO_OPEN = "PaopaoOpen";
    public static string PAOPAO_DISPOSE = "PaopaoDispose";
    public static string PAOPAO_HIDE = "PaopaoHide";
}
