/// <summary>
/// Holds a server's fixed ID, display id and changeable name, all set by Read.
/// </summary>
public class ServerConf
{
    public int ID; //不可发生变化
    public string Name; //可以变化
    public int showId;

    public ServerConf()
    {
    }

    public void Read(int id, int showid, string name)
    {
        ID = id;
        showId = showid;
        Name = name;
    }
}
