/*
 * Looks up a title label and two value labels under this object and fills them with text for one
 * card.
 */
using UnityEngine;

public class FactionCombatInfoPage2Card : MonoBehaviour
{

    UILabel CardName, Left, Right;
	// Use this for initialization
    void Awake() 
    {
        CardName = transform.Find("CardName").gameObject.GetComponent<UILabel>() as UILabel;
        Left = transform.Find("CardName/Left").gameObject.GetComponent<UILabel>() as UILabel;
        Right = transform.Find("CardName/Right").gameObject.GetComponent<UILabel>() as UILabel;
    }

    /// <summary>
    /// This relies on Awake having already found the three labels. It sets the two values and the
    /// title without checking them.
    /// </summary>
    public void Open(string _Left, string _Right, string title) 
    {
        Left.text = _Left;
        Right.text = _Right;
        CardName.text = title;
    }

}
