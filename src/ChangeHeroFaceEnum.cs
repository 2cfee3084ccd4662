/// <summary>
/// Face-change request kinds (6286), as ChangeFace sends them: change the face (1, a card), show it (3), hide it (2).
/// </summary>
public enum ChangeHeroFaceEnum
{
    CHANGE = 1,
    SHOW_FACE = 3,
    HIDE_FACE = 2,
}
