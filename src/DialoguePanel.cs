/*
 * Runs a two-sided dialogue box from a list of strings passed in as the module's data. OnShow
 * resets the cursor and calls ScreenClick once to show the first line. Each later click on
 * "default" calls ScreenClick again, and the first click past the last line hides the panel. Each
 * line is parsed into a dialogueInfo whose index picks the speaker's side: the bubble moves and
 * mirrors to that side, the other portrait is greyed, and that side's portrait loads only when its
 * URL changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class DialoguePanel : AppModule
{
    #region 属性

    private UILabel text;
    private UISprite sprite;
    private UILabel npcName;

    /// <summary>
    /// The "Sprite/no" child holding the text and name labels; on the right side it is scaled and
    /// moved apart from the bubble.
    /// </summary>
    UnityEngine.Transform noTf;
    private readonly Vector3 leftPos = new Vector3(-500, -280, 0);
    private readonly Vector3 rightPos = new Vector3(500, -280, 0);
    private readonly Vector3 noTfPos = new Vector3(510, 0, 0);
    private readonly Vector3 texturePos = new Vector3(0, 50, 0);
    /// <summary>
    /// Mirrors along x. On the right side it is applied to both the bubble and its "no" child, so
    /// the child's net x scale is -1 × -1 = 1 and the labels are not flipped.
    /// </summary>
    private readonly Vector3 localScale = new Vector3(-1, 1, 1);


    // 为了区分图片变灰程度, 用于突出显示当前发言角色, 所以加入两张图片
    private UITexture bustImage;
    private UITexture rightBustImage;


    List<string> dialogList;
    int dialogCount;
    /// <summary>
    /// Position in dialogList of the line on screen; OnShow sets it to -1 so the first ScreenClick
    /// advances it to 0.
    /// </summary>
    int dialogIndex;

    /// <summary>
    /// Last URL requested for the left portrait (actionResUrl1) and the right portrait
    /// (actionResUrl2); ScreenClick compares against them to skip reloading when the same speaker
    /// talks again on that side.
    /// </summary>
    string actionResUrl1;
    string actionResUrl2;
    #endregion

    #region 实现接口

    protected override void OnAwake()
    {
        noTf = this.transform.Find("Sprite/no");
        sprite = this.transform.Find("Sprite").gameObject.GetComponent<UISprite>();
        text = this.transform.Find("Sprite/no/Label").gameObject.GetComponent<UILabel>();
        bustImage = this.transform.Find("iconSprite").gameObject.GetComponent<UITexture>();
        this.transform.Find("default").gameObject.GetComponent<BoxCollider>().enabled = true;

        // The right portrait is a clone of "iconSprite"; the quaternion (0,1,0,0) is a 180-degree
        // turn about y, so the clone faces the opposite way.
        GameObject obj = GameObject.Instantiate(this.transform.Find("iconSprite").gameObject) as GameObject;
        rightBustImage = obj.GetComponent<UITexture>();

        rightBustImage.transform.localRotation = new Quaternion(0, 1, 0, 0);
        rightBustImage.transform.parent = this.transform.Find("right");
        rightBustImage.transform.localPosition = texturePos;

        bustImage.transform.parent = this.transform.Find("left");
        bustImage.transform.localPosition = texturePos;

        npcName = this.transform.Find("Sprite/no/npcName").gameObject.GetComponent<UILabel>();

        text.text = string.Empty;

        obj = this.transform.Find("ClickSkip").gameObject;

        UIEventListener.Get(this.transform.Find("default").gameObject).onClick = ScreenClick;

        // ClickSkip closes the panel at once, however many lines remain.
        UIEventListener.Get(obj).onClick = ClickSkip;
        ResizeUtil.AlignToTop(obj);

        ResizeUtil.AlignToBottom(sprite.gameObject);
        ResizeUtil.AlignToBottom(bustImage.gameObject);
        ResizeUtil.AlignToBottom(rightBustImage.gameObject);
    }

    protected override void OnShow()
    {
        dialogList = data as List<string>;

        dialogCount = dialogList.Count;
        dialogIndex = -1;

        ScreenClick(null);

        base.OnShow();
    }

    protected override void OnHide()
    {
        // Clears portraits and their cached URLs, so reopening reloads each speaker's portrait.
        bustImage.mainTexture = null;
        rightBustImage.mainTexture = null;
        actionResUrl1 = null;
        actionResUrl2 = null;
        base.OnHide();
    }
    #endregion


    #region Helper

    void ScreenClick(GameObject obj)
    {
        dialogIndex++;
        if (dialogIndex >= dialogCount)
        {
            Hide();
        }
        else
        {
            dialogueInfo di = new dialogueInfo(dialogList[dialogIndex]);
            // A leading 's', 'm' or 'x' is stripped before display; any other first character
            // stays part of the text.
            char color_flag = di.textInfo[0];
            NpcConf n;
            switch (color_flag)
            {
                case 's':
                    di.textInfo = di.textInfo.Remove(0, 1);
                    break;
                case 'm':
                    di.textInfo = di.textInfo.Remove(0, 1);
                    break;
                case 'x':
                    di.textInfo = di.textInfo.Remove(0, 1);
                    break;
            }
            this.text.text = di.textInfo;
            n = ConfigManager.Instance.getNpcConfByID(di.iconID);
            if (n == null)
            {
                npcName.text = LanguageXml.GetLanguage("没有这个NPC");
            }
            else
            {
                // Reached only when a config exists for the id. The main-task hero tag shows the
                // player's own user name, or the default hero copy's name when no actor info is
                // loaded.
                if (di.iconID == Global.mainTaskHeroTag)
                {
                    if (Global.ActorInfo == null)
                    {
                        npcName.text = Global.defaultHeroCopyNpc.name;
                    }
                    else
                    {
                        npcName.text = Global.ActorInfo.UserName.ToString();
                    }
                }
                else
                {
                    npcName.text = n.name;
                }
            }

            // 变更对话人物
            // 判断如果对话人是主角则使用主角说话的新造型
            // 否则和之前的做法是一样的
            string iconUrl = string.Empty;
            if (di.iconID == Global.mainTaskHeroTag)
            {
                // 根据主角的ID获得主角的对话图片的ID
                int actionID = 0;
                if (Global.ActorInfo != null)
                {
                    actionID = ConfigManager.Instance.heroConfMap[Global.ActorHeroID].actionResId;
                }
                else
                {
                    actionID = Global.defaultHeroCopyNpc.actionId;
                }

                iconUrl = AssetUtil.GetHeroBustIconUrl(actionID);
            }
            else if (n != null)
            {
                // An unknown NPC id leaves the URL empty.
                iconUrl = AssetUtil.GetHeroBustIconUrl(n.actionId);
            }
            
            // Index 1 puts the speaker on the left: the right portrait is greyed and the bubble
            // sits at leftPos at normal scale. Any other index uses the right side.
            if (di.index == 1)
            {
                NguiUtil.SetGrey(rightBustImage.gameObject, true);
                NguiUtil.SetGrey(bustImage.gameObject, false);

                sprite.transform.localScale = Vector3.zero;

                sprite.transform.localPosition = leftPos;

                noTf.localScale = Vector3.one;
                sprite.transform.localScale = Vector3.one;
                // Example: two left-side lines from the same NPC give the same iconUrl, so only
                // the first starts a TextureLoader request.
                if (actionResUrl1 != iconUrl)
                {
                    actionResUrl1 = iconUrl;
                    TextureLoader.Load(actionResUrl1, OnLoad1);
                }

            }
            else
            {
                NguiUtil.SetGrey(rightBustImage.gameObject, false);
                NguiUtil.SetGrey(bustImage.gameObject, true);
                sprite.transform.localPosition = rightPos;
                sprite.transform.localScale = Vector3.zero;

                noTf.localScale = localScale;
                noTf.localPosition = noTfPos;

                sprite.transform.localScale = localScale;

                if (actionResUrl2 != iconUrl)
                {
                    actionResUrl2 = iconUrl;
                    TextureLoader.Load(actionResUrl2, OnLoad2);
                }

            }
        }
    }

    /// <summary>
    /// Load callbacks; each fills the portrait of the side whose URL field started the load.
    /// </summary>
    void OnLoad1(Texture2D texture)
    {
        bustImage.mainTexture = texture;
    }
    void OnLoad2(Texture2D texture)
    {
        rightBustImage.mainTexture = texture;
    }

    void ClickSkip(GameObject obj)
    {
        Hide();
    }
  
    #endregion

}
