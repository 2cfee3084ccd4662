using UnityEngine;

/// <summary>
/// The money tree's and the banquet's pop over the building: loaded from the prefab MoneyTreePop
/// under the scene's UI layer; SetSimpleContent shows its text, DelayHide fades it out a second
/// later (a new content before then keeps it shown).
/// </summary>
public class MoneyTreePop : MonoBehaviour {

    private GameObject transGO;
    private UILabel contentTxt;
    private TweenAlpha tweenAlpha;
    private bool isShow = false;

    public static MoneyTreePop GetMoneyTreePop()
    {
        GameObject go = Main.Instance.StartLoadGrid("MoneyTreePop");
        go.transform.parent = SceneManager.Instance.Scene.UILayer.transform;
        go.transform.localScale = Vector3.one;
        MoneyTreePop popSimple = go.AddComponent<MoneyTreePop>();
        return popSimple;
	}

    void Awake()
    {
        transGO = transform.Find("trans").gameObject;
        contentTxt = transGO.transform.Find("contentTxt").GetComponent<UILabel>();
        tweenAlpha = transGO.GetComponent<TweenAlpha>();
        // The fade's end hides the pop unless a new content came meanwhile.
        EventDelegate.Add(tweenAlpha.onFinished, () => transGO.SetActive(isShow));
        transGO.SetActive(false);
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
        contentTxt.text = content;
        if (!isShow)
        {
            isShow = true;
            transGO.SetActive(true);
            TweenAlpha.Begin(transGO, 0f, 1f);
        }
    }

    public void DelayHide()
    {
        if (isShow)
        {
            isShow = false;
            TweenAlpha.Begin(transGO, 1f, 0f).delay = 1f;
        }
    }
}
