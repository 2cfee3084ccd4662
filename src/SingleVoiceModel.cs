/// <summary>
/// Voice record whose id, recognized text and duration string are set once in the constructor; only
/// the public sort field can change afterwards.
/// </summary>
public class SingleVoiceModel
{
    public SingleVoiceModel(string id, string text, string time)
    {
        _id = id;
        _text = text;
        _time = time;
    }

    private string _id;
    private string _text;
    private string _time;

    public int sort;

    public string id
    {
        get
        {
            return _id;
        }
    }

    public string text
    {
        get
        {
            return _text;
        }
    }

    public string time
    {
        get
        {
            return _time;
        }
    }

}
