/// <summary>
/// Kinds of system notice (system notice table): text only, and picture with text.
/// </summary>
public enum SysNotfyType
{
    SYS_TXT = 1,
    SYS_PIC_TXT = 2,
}
