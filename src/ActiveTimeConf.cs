/// <summary>
/// Holds one weekly schedule row: a time-slot string plus one string per weekday, filled by Read in
/// the order time, then Monday through Sunday.
/// </summary>
public class ActiveTimeConf
{
	
	
	
	public string time;//时间段
	
	public string monday;//周一
	public string tuesday;//周二
	public string wednesday;//周三
	public string thursday;//周四
	public string friday;//周五
	public string saturday;//周六
	public string sunday;//周日
	
	
	

	public void Read (byte[] bytes, BinayUtil binayUtil)
	{
		
		binayUtil.readUTFBytes (out time, 32);
		
		binayUtil.readUTFBytes (out monday, 32);
		binayUtil.readUTFBytes (out tuesday, 32);
		binayUtil.readUTFBytes (out wednesday, 32);
		binayUtil.readUTFBytes (out thursday, 32);
		binayUtil.readUTFBytes (out friday, 32);
		binayUtil.readUTFBytes (out saturday, 32);
		binayUtil.readUTFBytes (out sunday, 32);
		
	}
}
