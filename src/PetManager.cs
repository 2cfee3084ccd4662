/// <summary>
/// Singleton with an empty Setup method and no state or other members.
/// </summary>
public class PetManager : SingletonInstance<PetManager>
{
    #region 初始化处理

    public void Setup()
    {
    }

    #endregion
}
