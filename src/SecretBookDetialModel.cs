/*
 * Holds the open detail view type and the left and right book infos.
 */
using ProtoMsg;

public class SecretBookDetialModel
{

    public SecretBookDetialType openType;

    public bookInfo leftSecretBookInfo;

    public bookInfo rightSecretBookInfo;
    

    public SecretBookDetialModel()
    {
    }
}
