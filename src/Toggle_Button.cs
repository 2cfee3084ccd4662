/*
 * A two-state NGUI button that swaps its own sprite between the atlas and sprite captured from
 * itself (front) and those captured from its child Sprite (back), and restyles its child Label to
 * match. Awake captures both looks; showPic set to 1 shows the front, and any other value shows
 * the back. A click flips the state, and setPicState sets it from outside.
 */
using UnityEngine;

public class Toggle_Button : MonoBehaviour
{
    private UIAtlas frontAtlas;
    private UIAtlas backAtlas;
    private string frontName;
    private string backName;

    private UILabel label;

    //-1 为自动切换
    int showPic = 1;




    public void setPicState(int state)
    {
		
        // Redraws only when the state actually changes.
        if (showPic != state)
        {
            showPic = state;
            switchPic();
        }
    }

    // Use this for initialization
    void Awake()
    {
        UISprite mUispriteFont = gameObject.GetComponent<UISprite>();

        UISprite mUispriteBackground = transform.Find("Sprite").gameObject.GetComponent<UISprite>();

        mUispriteFont.transform.localScale = Vector3.one;
        // The child sprite is hidden with a zero scale and serves only as the source of the back
        // look.
        mUispriteBackground.transform.localScale = Vector3.zero;



        frontAtlas = mUispriteFont.atlas;
        backAtlas = mUispriteBackground.atlas;

        frontName = mUispriteFont.spriteName;
        backName = mUispriteBackground.spriteName;

        label = transform.Find("Label").gameObject.GetComponent<UILabel>();

        // The field starts at 1, so this runs only if -1 was set before Awake; switchPic then
        // treats -1 as the back state.
        if (showPic == -1)
        {
            switchPic();
        }
    }

    void OnClick()
    {
        // Any value other than 1, including -1, becomes 1.
        showPic = showPic == 1 ? 0 : 1;
        switchPic();
    }

    /// <summary>
    /// Shrinks to 0.8 over 0.2 s, then calls switchPic by name after 0.25 s. switchPic resets the
    /// scale to one, which ends the shrink.
    /// </summary>
    void animationPic()
    {
        transform.localScale = Vector3.one;
        TweenScale.Begin(gameObject, 0.2f, new Vector3(0.8f, 0.8f, 0.8f));
        Invoke("switchPic", 0.25f);
    }

    private void switchPic()
    {
        transform.localScale = Vector3.one;

        if (showPic == 1)
        {
            // The front look is 222 wide and the back look is 178 wide. The label text color is
            // the same in both states; only the outline color differs.
            gameObject.GetComponent<UISprite>().width = 222;
            gameObject.GetComponent<UISprite>().atlas = frontAtlas;
            gameObject.GetComponent<UISprite>().spriteName = frontName;
            label.color = new Color(216 / 255f, 251 / 255f, 1f);
            label.effectStyle = UILabel.Effect.Outline;
            label.effectColor = new Color(27 / 255f, 107 / 255f, 130 / 255f);
            label.effectDistance = new Vector2(2f, 2f);
        }
        else
        {
            gameObject.GetComponent<UISprite>().width = 178;
            gameObject.GetComponent<UISprite>().atlas = backAtlas;
            gameObject.GetComponent<UISprite>().spriteName = backName;
            label.color = new Color(216 / 255f, 251 / 255f, 1f);
            label.effectStyle = UILabel.Effect.Outline;
            label.effectColor = new Color(0f, 0f, 0f);
            label.effectDistance = new Vector2(2f, 2f);
        }
    }
}
