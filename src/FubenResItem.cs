/*
 * Builds and drives the dungeon toolbar item. GetFubenResItem loads the prefab, adds this
 * component if it is missing and sets the fast-walk switch. Awake caches the child objects and
 * hooks the button. The toolbar then calls the update, position and arrow methods. The switch
 * state lives in isQiLiOn, and each click copies it to Toolbar.Instance.isQiLiBtnPress.
 */
using UnityEngine;

/// <summary>
/// The dungeon toolbar item: the player's stamina, the fast-walk (弃历) button, and the swipe
/// hint arrow that moves and attacks show. While the fast-walk button is on, the map flow makes
/// the hero walk faster (Toolbar.QiLiBtnNotUseOver). Made from the prefab FubenResItem.
/// </summary>
public class FubenResItem : MonoBehaviour
{
    private UILabel powerLabel;
    private GameObject qiliBtn;
    private GameObject qiliOnSprite;
    private GameObject fingerGestures;
    private bool isQiLiOn = false;

    public static FubenResItem GetFubenResItem(bool isQiLiOn)
    {
        GameObject go = Main.Instance.StartLoadGrid("FubenResItem");
        FubenResItem item = go.GetComponent<FubenResItem>();
        if (item == null)
        {
            item = go.AddComponent<FubenResItem>();
        }
        // SetQiLi touches qiliOnSprite, so it needs Awake to have cached the children first.
        item.SetQiLi(isQiLiOn);
        return item;
    }

    private void Awake()
    {
        powerLabel = transform.Find("powerLabel").GetComponent<UILabel>();
        qiliBtn = transform.Find("qiliBtn").gameObject;
        qiliOnSprite = transform.Find("qiliBtn/onSprite").gameObject;
        fingerGestures = transform.Find("fingerGestures").gameObject;
        // The arrow stays hidden until showFingerGesturesView is called.
        fingerGestures.SetActive(false);
        UIEventListener.Get(qiliBtn).onClick = OnQiLiClick;
    }

    private void OnQiLiClick(GameObject go)
    {
        SetQiLi(!isQiLiOn);
        // The toolbar flag is copied after the toggle, so it matches the new state.
        Toolbar.Instance.isQiLiBtnPress = isQiLiOn;
    }

    private void SetQiLi(bool value)
    {
        isQiLiOn = value;
        qiliOnSprite.SetActive(isQiLiOn);
    }

    /// <summary>
    /// Whether the fast walk is on.
    /// </summary>
    public bool QiLiBtnNotUseOver()
    {
        return isQiLiOn;
    }

    public void UpdateFuBenRes()
    {
        if (Global.ActorInfo != null)
        {
            // Shown as current over maximum, for example 45/120; the label is left unchanged while
            // ActorInfo is null.
            powerLabel.text = Global.ActorInfo.Power + "/" + Global.ActorInfo.MaxPower;
        }
    }

    public void UpDatePos()
    {
        ResizeUtil.AlignToTop(gameObject);
    }

    public void showFingerGesturesView(Toolbar.JianTouShouShi_Direction direction, float speed)
    {
        // Up and any other direction keep 0, the prefab's own rotation. Left turns the arrow 90
        // degrees counterclockwise and right turns it 90 degrees clockwise.
        float angle = 0f;
        switch (direction)
        {
            case Toolbar.JianTouShouShi_Direction.down:
                angle = 180f;
                break;
            case Toolbar.JianTouShouShi_Direction.left:
                angle = 90f;
                break;
            case Toolbar.JianTouShouShi_Direction.right:
                angle = -90f;
                break;
        }
        fingerGestures.transform.localRotation = Quaternion.Euler(0f, 0f, angle);
        fingerGestures.SetActive(true);
        // Fades the arrow to full alpha over speed seconds.
        TweenAlpha.Begin(fingerGestures, speed, 1f);
    }

    public void hideFingerGesturesView(float speed)
    {
        // The arrow is hidden at once, without a fade.
        fingerGestures.SetActive(false);
    }

    public void Destroy()
    {
        GameObject.Destroy(gameObject);
    }
}
