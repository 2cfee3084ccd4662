/// <summary>
/// Event carrying a voice id and its recognized text, dispatched by VoiceExternal.
/// </summary>
public class VoiceEvent:BaseEvent
{
    public VoiceEvent(string type,string _id, string _text):base(type)
    {
        ID = _id;
        Text = _text;
    }

    public static string GET_VOICE_TEXT = "getVoiceText";

    public string ID;
    public string Text;
}
