/// <summary>
/// Two handler keys, numbered implicitly 0 (Updater) and 1 (PlayEnergyGainFxGrid).
/// </summary>
public enum HandlerEnum
{
    Updater,
    PlayEnergyGainFxGrid,
}
