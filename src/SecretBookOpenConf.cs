// 秘籍开放等级表
public class SecretBookOpenConf
{
	//type:1=翼翔,2=紫电,3=流螣
	public int secretBookType;

	//typeName
	public string secretBookTypeName;

	//投入查看界面时角色等级
	public int openLevel;
	
	/// <summary>
	/// Parameterless so rows can be created before Read fills them.
	/// </summary>
	public SecretBookOpenConf()
	{
		
	}

    /// <summary>
    /// Field order and the 32-byte name width must match the binary layout; the bytes argument is
    /// not read.
    /// </summary>
    public void Read(byte[] bytes, BinayUtil binayUtil)
	{
		// 读取字段变量: type
		binayUtil.readUnsignedInt(out secretBookType);
		// 读取字段变量: typeName
		binayUtil.readUTFBytes(out secretBookTypeName , 32);
		// 读取字段变量: openLevel
		binayUtil.readUnsignedInt(out openLevel);
	}
}
