/// <summary>
/// Character set names for ByteArray.WriteUTFBytes(string, string).
/// </summary>
public class ENCODE
{
    public const string UTF8 = "utf-8";
}
