/// <summary>
/// Face-change request kinds: change the face, show it, hide it.
/// </summary>
public enum ChangeHeroFaceEnum
{
    CHANGE = 0,
    SHOW_FACE = 1,
    HIDE_FACE = 2,
}
