/*
 * Shows the camp battle result panel. The constructor loads the "UI_Camp_Bouns" grid under the
 * given transform and caches its child widgets. It also binds the mask click and sets the static
 * captions. Show then fills the panel from a final-result message: it picks a sprite and a
 * sentence from the winner code, sets the top three names and the player's rank, and passes both
 * reward lists to FactionItemBouns to be drawn. Hide only deactivates the object, so a later Show
 * does not reactivate it.
 */
using System;
using UnityEngine;

public class CampTuiBouns
{
    private UISprite sprite_WinOrLose;
    private UILabel label_WinOrLose;
    private UILabel label_Score;
    private UILabel label_Rank;
    /// <summary>
    /// Three slots, filled from the paths ending UILabel_Name1 to UILabel_Name3, matching
    /// rank_no1_name to rank_no3_name in Show.
    /// </summary>
    private UILabel[] label_Name = new UILabel[3];
    private GameObject gameObject;
    private Transform bouns1;
    private Transform bouns2;

    public CampTuiBouns(Transform ts)
    {
        gameObject = Main.Instance.StartLoadGrid("UI_Camp_Bouns");
        gameObject.transform.parent = ts.transform;
        gameObject.transform.localPosition = new Vector3(0, 0, 0);

        sprite_WinOrLose = CommonUtil.GetComponent<UISprite>(gameObject.transform, "title");
        label_WinOrLose = CommonUtil.GetComponent<UILabel>(gameObject.transform, "winLabel");
        label_Score = CommonUtil.GetComponent<UILabel>(gameObject.transform, "campScore");
        label_Rank = CommonUtil.GetComponent<UILabel>(gameObject.transform, "rank");
        label_Name[0] = CommonUtil.GetComponent<UILabel>(gameObject.transform, "CampHero/bg/UILabel_Name1");
        label_Name[1] = CommonUtil.GetComponent<UILabel>(gameObject.transform, "CampHero/bg/UILabel_Name2");
        label_Name[2] = CommonUtil.GetComponent<UILabel>(gameObject.transform, "CampHero/bg/UILabel_Name3");

        bouns1 = gameObject.transform.Find("bouns1");
        bouns2 = gameObject.transform.Find("bouns2");
        // The handler is bound from CampTuiController.campTuiBattle at construction time, so that
        // instance must already exist here.
        UIEventListener.Get(gameObject.transform.Find("mask").gameObject).onClick = CampTuiController.campTuiBattle.CampTuiOver;
        // Needs a UIPanel on ts.parent. For example, a parent depth of 5 gives 105, which keeps
        // this panel drawn above it.
        gameObject.GetComponent<UIPanel>().depth = ts.parent.GetComponent<UIPanel>().depth + 100;

        (gameObject.transform.Find("CampHero")).gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("综合排名前三的玩家");
        (gameObject.transform.Find("winCampReward1")).gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("阵营奖励：");
        (gameObject.transform.Find("winCampReward2")).gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("你的综合排名：");
        (gameObject.transform.Find("winCampReward3")).gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("获得以下奖励：");
    }

    public void Show(ProtoMsg.stNtyCBRFinalRes_SC msg)
    {
        // A null message leaves every widget as it was.
        if (msg != null)
        {
            sprite_WinOrLose.spriteName = GetSpriteName(msg);
            // The score is wrapped in NGUI colour tags: ffff00 turns it yellow, and ffffff
            // switches back to white for the winner phrase.
            label_WinOrLose.text = LanguageXml.GetLanguage("在刚才的战斗中,") + GetZhenYingName() + LanguageXml.GetLanguage("的积分是") + "[ffff00]" + msg.camp_score + "[ffffff]" + GetWinOrLose(msg);
            label_Name[0].text = msg.rank_no1_name;
            label_Name[1].text = msg.rank_no2_name;
            label_Name[2].text = msg.rank_no3_name;
            label_Rank.text = msg.score_rank.ToString();
            UnityEngine.Debug.Log(LanguageXml.GetLanguage("阵营奖励：") + msg.camp_rewards.Count);
            UnityEngine.Debug.Log(LanguageXml.GetLanguage("个人奖励：") + msg.rank_rewards.Count);

            // Rewards are stored under TYPE_4 for the camp and TYPE_5 for the rank, which are the
            // keys ShowItem reads next.
            FactionItemBouns.Instance.AddBounsDirt(FactionBounsEnum.FACTION_TYPE_4, msg.camp_rewards);
            FactionItemBouns.Instance.AddBounsDirt(FactionBounsEnum.FACTION_TYPE_5, msg.rank_rewards);

            FactionItemBouns.Instance.ShowItem(FactionBounsEnum.FACTION_TYPE_4, bouns1, 0);
            FactionItemBouns.Instance.ShowItem(FactionBounsEnum.FACTION_TYPE_5, bouns2, 0);
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private string GetZhenYingName()
    {
        // A campId of 1 picks the first name; any other id, including 0, picks the second.
        if (Global.ActorInfo.campId == 1u)
        {
            return LanguageXml.GetLanguage("恶人谷");
        }
        return LanguageXml.GetLanguage("武林盟");
    }

    private string GetSpriteName(ProtoMsg.stNtyCBRFinalRes_SC msg)
    {
        // Winner codes 0, 1 and 2 each get their own sprite; any other value falls back to the
        // sprite for 1.
        if (msg.winner == 0)
        {
            return "pj";
        }
        else if (msg.winner == 1)
        {
            return "gx";
        }
        else if (msg.winner == 2)
        {
            return "shibai";
        }
        return "gx";
    }

    private string GetWinOrLose(ProtoMsg.stNtyCBRFinalRes_SC msg)
    {
        // Uses the same code mapping and fallback as GetSpriteName, so the sprite and the sentence
        // agree.
        if (msg.winner == 0)
        {
            return LanguageXml.GetLanguage("获得平局");
        }
        else if (msg.winner == 1)
        {
            return LanguageXml.GetLanguage("获得胜利");
        }
        else if (msg.winner == 2)
        {
            return LanguageXml.GetLanguage("遗憾战败");
        }
        return LanguageXml.GetLanguage("获得胜利");
    }
}
