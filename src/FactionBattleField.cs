/*
 * Displays one faction group's battlefield card: its name, a score caption, a coloured title
 * sprite, a result badge and a grey mask. Awake caches the child widgets and hides the badge and
 * mask. After that, callers drive the card through UpdateInformation with a group id,
 * UpdateBattleOver with the server's group state, and UpdateMask.
 */
using UnityEngine;

public class FactionBattleField : MonoBehaviour
{

    private UILabel label_TypeName;
    private UILabel label_Score;
    private UISprite sprite_WinOrLose;
    private UISprite sprite_TitleColor;
    private Transform battleOver;
    private Transform mask;

    public FactionBattleField()
    {
        
    }

    void Awake()
    {
        // battleOver and sprite_WinOrLose are the same child; the transform toggles visibility and
        // the sprite chooses the result image.
        battleOver = transform.Find("Sprite_winorlose");
        label_TypeName = CommonUtil.GetComponent<UILabel>(transform, "Sprite_color/Label_Name");
        label_Score = CommonUtil.GetComponent<UILabel>(transform, "Sprite_color/Label-score");
        sprite_WinOrLose = CommonUtil.GetComponent<UISprite>(transform, "Sprite_winorlose");
        sprite_TitleColor = CommonUtil.GetComponent<UISprite>(transform, "Sprite_color");
        mask = transform.Find("Sprite-mask");
        // The card starts with no result and no mask until the update methods are called.
        battleOver.gameObject.SetActive(false);
        mask.gameObject.SetActive(false);
    }

    //0.青龙
    //1.朱雀
    //2.白虎
    //3.玄武
    //4.麒麟
    public void UpdateInformation(int groupId)
    {
        // Ids 0–4 select the name, score text and title sprite z1–z5; the score captions fall from
        // 15 for group 0 to 9 for group 4. Any other id leaves the card's text and sprite
        // unchanged.
        switch (groupId)
        {
            case 0:
                label_TypeName.text = LanguageXml.GetLanguage("青龙");
                label_Score.text = LanguageXml.GetLanguage("【15积分】");
                sprite_TitleColor.spriteName = "z1";
                break;
            case 1:
                label_TypeName.text = LanguageXml.GetLanguage("朱雀");
                label_Score.text = LanguageXml.GetLanguage("【12积分】");
                sprite_TitleColor.spriteName = "z2";
                break;
            case 2:
                label_TypeName.text = LanguageXml.GetLanguage("白虎");
                label_Score.text = LanguageXml.GetLanguage("【11积分】");
                sprite_TitleColor.spriteName = "z3";
                break;
            case 3:
                label_TypeName.text = LanguageXml.GetLanguage("玄武");
                label_Score.text = LanguageXml.GetLanguage("【10积分】");
                sprite_TitleColor.spriteName = "z4";
                break;
            case 4:
                label_TypeName.text = LanguageXml.GetLanguage("麒麟");
                label_Score.text = LanguageXml.GetLanguage("【9积分】");
                sprite_TitleColor.spriteName = "z5";
                break;
        }
    }

    /// <summary>
    /// 更新战场结束信息
    /// 1成功2失败3平
    /// </summary>
    /// <param name="groupInfo"></param>
    public void UpdateBattleOver(ProtoMsg.stGPreBGroupInfo groupInfo)
    {
        // State 0 hides the badge, and states 1, 2 and 3 show it with sprite s, f or p
        // respectively. Any other state value leaves the badge as it was.
        if (groupInfo.state == 0)
        {
            //0未开始
            battleOver.gameObject.SetActive(false);
            
        }
        else if (groupInfo.state == 3)
        {
            //平
            battleOver.gameObject.SetActive(true);
            sprite_WinOrLose.spriteName = "p";
            
        }
        else if (groupInfo.state == 1)
        {
            //成功
            battleOver.gameObject.SetActive(true);
            sprite_WinOrLose.spriteName = "s";

        }
        else if (groupInfo.state == 2)
        {
            //失败
            battleOver.gameObject.SetActive(true);
            sprite_WinOrLose.spriteName = "f";

        }
    }

    /// <summary>
    /// 更新灰色Mask
    /// </summary>
    /// <param name="isTrue"></param>
    public void UpdateMask(bool isTrue)
    {
        // Passing true greys out the card, and false removes the grey overlay.
        mask.gameObject.SetActive(isTrue);
    }
}
