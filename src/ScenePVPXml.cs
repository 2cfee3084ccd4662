/// <summary>
/// Reads the camp_normal_pk element under Config into a single static ScenePVPConf holding selflv,
/// targetlv, difflv and lose_times. Setup skips work once that object exists. If no such element is
/// found, the object stays null, the getter returns null and the next Setup parses again. If
/// several elements match, the last one read wins.
/// </summary>
public class ScenePVPXml
{
    private static ScenePVPConf scenePVPConf;

    public static void Setup(string txt)
    {
        if (scenePVPConf != null)
        {
            return;
        }

        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        doc.LoadXml(txt);

        System.Xml.XmlNode config = doc.SelectSingleNode("Config");
        System.Xml.XmlNodeList childList = config.ChildNodes;
        foreach (System.Xml.XmlElement node in childList)
        {
            if (node.LocalName == "camp_normal_pk")
            {
                scenePVPConf = new ScenePVPConf();
                scenePVPConf.selflv = System.Convert.ToInt32(node.GetAttribute("selflv"));
                scenePVPConf.targetlv = System.Convert.ToInt32(node.GetAttribute("targetlv"));
                scenePVPConf.difflv = System.Convert.ToInt32(node.GetAttribute("difflv"));
                scenePVPConf.lose_times = System.Convert.ToInt32(node.GetAttribute("lose_times"));
            }
        }
	}

    public static ScenePVPConf ScenePVPConf
    {
        get 
        {
            return scenePVPConf;
        }
    }
}

/// <summary>
/// 竞技场配置
/// </summary>
public class ScenePVPConf
{
    public int selflv; // 进入竞技场的主角等级
    public int targetlv;
    public int difflv; // 对方与主角等级差
    public int lose_times; // 失败次数
}
