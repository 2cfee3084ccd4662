/// <summary>
/// Which resource package a sound comes from.
/// </summary>
public class PackageType
{
    public const int MAIN = 0;
}
