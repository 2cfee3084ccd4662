/// <summary>
/// Six alignment choices numbered 0 to 5; with no access modifier, the enum is internal.
/// </summary>
enum AlignTypeEnum
{
    ALIGN_TO_LEFT,
    ALIGN_TO_LEFT_CENTER,
    ALIGN_TO_CENTER,
    ALIGN_TO_RIGHT,
    ALIGN_TO_BOTTOM,
    ALIGN_TO_LEFT_TOP,
}
