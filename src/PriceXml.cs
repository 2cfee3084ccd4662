/// <summary>
/// Reads only the first child of Config and takes its attributes by position, not name: the first
/// two are kept as begin and end time strings, and the third is split on colons. For example
/// "1001:5:300:200" gives ItemID 1001, MaxBuy 5, BeforePrice 300 and NowPrice 200.
/// </summary>
public class PriceXml : SingletonInstance<PriceXml>
{
    public string BeginTime;
    public string EndTime;
    public int ItemID;
    public int MaxBuy;
    public int BeforePrice;
    public int NowPrice;
    public void Setup(string txt)
    {
        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        doc.LoadXml(txt);
        System.Xml.XmlNode config = doc.SelectSingleNode("Config");
        System.Xml.XmlNodeList list = config.ChildNodes;

        System.Xml.XmlNode node = list[0];
        CheckNodeStore(node);
    }
    private void CheckNodeStore(System.Xml.XmlNode _node)
    {
        BeginTime = _node.Attributes[0].Value;
        EndTime = _node.Attributes[1].Value;
        string[] strs = _node.Attributes[2].Value.Split(':');
        ItemID = int.Parse(strs[0]);
        MaxBuy = int.Parse(strs[1]);
        BeforePrice = int.Parse(strs[2]);
        NowPrice = int.Parse(strs[3]);
    }
}
