/// <summary>
/// Decodes a login reply from a ByteArray by reading fixed-width fields in wire order: the IP and
/// Account come from fixed-length string slots, and a 256-byte block is pulled into its own buffer,
/// from which only Key is taken. The ServerType class below gives names to the ServerType values.
/// </summary>
public class Cmd_1128
{
    public uint ServerType;     // 服务器类型 0 网关 1  队列
    public uint LoginTempID;    //服务器分配的ID
    public string IP; //登录的IP
    public uint Port; //登录的端口
    public string Account; //登录账号
    public string Key;  //登录key
    public uint State; // 排队队列当前队列人数
    public uint LoginResult;  //登录结果
    
    public Cmd_1128(ByteArray data)
    {
        this.ServerType = data.ReadUnsignedInt();
        LoginTempID = data.ReadUnsignedInt();
        IP = data.ReadUTFBytes(16);
        // Two bytes on the wire, widened to uint.
        Port = data.ReadUnsignedShort();

        Account = data.ReadUTFBytes(48);

        ByteArray serverDataArray = new ByteArray();
        data.ReadBytes(serverDataArray, 256);	
		// The byte at offset 58 of the block is used as a length; that many bytes are read and
		// discarded, so the next 8 bytes read from the block become Key.
		int index = serverDataArray.Bytes[58];
		//转为int类型
		serverDataArray.ReadUTFBytes(index);

		Key = serverDataArray.ReadUTFBytes(8);	
        // Back on the main stream, which has already moved past the whole 256-byte block.
        State = data.ReadUnsignedInt();
        LoginResult = data.ReadUnsignedInt();    
    }
      
 }//class



/// <summary>
///  1128 服务器类型
/// </summary>
public class ServerType
{
    public const uint GATEWAY = 0;
    public const uint QUEUE = 1;     
}
