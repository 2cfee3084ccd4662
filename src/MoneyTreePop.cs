using UnityEngine;

/// <summary>
/// Pop-up built on a bare new GameObject; its content and hide methods do nothing.
/// </summary>
public class MoneyTreePop : MonoBehaviour {

    private GameObject transGO;
    private UILabel contentTxt;
    private TweenAlpha tweenAlpha;
    private bool isShow = false;

    public static MoneyTreePop GetMoneyTreePop()
    {
        GameObject go = new GameObject();
        MoneyTreePop popSimple = go.AddComponent<MoneyTreePop>();
        return popSimple;
	}

    void Awake()
    {
    }

    /// <summary>
    /// Removes the whole GameObject, not just this component.
    /// </summary>
    public void Destroy()
    {
        GameObject.Destroy(gameObject);
    }

    
    public void SetSimpleContent(string content)
    {
    }

    public void DelayHide()
    {
    }
}
