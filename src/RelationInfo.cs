/// <summary>
/// Reads one relation entry from data in field order. Online is true for any nonzero ushort, and
/// the icon is read as 8 bytes and cast to int. AvatarID becomes 2000 when Sex is 1 and 2001
/// otherwise. Null data leaves AvatarID at 0.
/// </summary>
public class RelationInfo
{
	public ulong UserID;
	public string UserName;
	public int Sex;
	public int Level;
	public int Vip;
	public int AvatarID;
	public bool Online;
	public int LastOffline;
	public uint rela_exp;
	public uint rela_exp_max;
	public uint rela_level;
	public int icon;
	public RelationInfo(ByteArray data=null)
	{
		if(data != null)
        {
			UserID = data.ReadUnsignedLong();
			UserName = data.ReadUTFBytes(33);
			Sex = (int)data.ReadUnsignedShort();
			Level = (int)data.ReadUnsignedShort();
			Vip = (int)data.ReadUnsignedShort();
			Online = data.ReadUnsignedShort() == 0 ? false : true;
			LastOffline = (int)data.ReadUnsignedInt();
            rela_exp = data.ReadUnsignedInt();
            rela_exp_max = data.ReadUnsignedInt();
            rela_level = data.ReadUnsignedInt();
            icon = (int)data.ReadUnsignedLong();
            if (Sex == 1)
                AvatarID = 2000;
            else
            {
                AvatarID = 2001;
            }
		}
	}
}
