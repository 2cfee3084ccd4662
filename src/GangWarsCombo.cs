using UnityEngine;

/// <summary>
/// The win-streak count shown over a player in the guild war; hidden at 0.
/// </summary>
public class GangWarsCombo : MonoBehaviour
{
    private int combo;

    public int Combo
    {
        get { return combo; }
        set
        {
            combo = value;
            gameObject.SetActive(combo > 0);
            CommonUtil.GetComponent<UILabel>(transform, "Label").text = combo.ToString();
        }
    }
}
