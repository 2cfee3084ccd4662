/*
 * Fills one ranking row. Awake looks up three labels and a sprite by child name. Init must run
 * after Awake, and it writes a rank entry's rank, name and score into those labels.
 */
using ProtoMsg;
using UnityEngine;

public class CampTuiRoleScoreScript : MonoBehaviour
{
    private UILabel label_Rank;
    private UILabel label_Score;
    private UILabel label_Name;
    private UISprite tex;

    private void Awake()
    {
        label_Rank = CommonUtil.GetComponent<UILabel>(transform, "UILabel_Rank");
        label_Score = CommonUtil.GetComponent<UILabel>(transform, "UILabel_Score");
        label_Name = CommonUtil.GetComponent<UILabel>(transform, "UILabel_Name");
        tex = CommonUtil.GetComponent<UISprite>(transform, "sprite_type");
    }

    public void Init(CBRRankInfo msg)
    {
        label_Rank.text = msg.rank.ToString();
        label_Name.text = msg.name;
        label_Score.text = msg.score.ToString();
        // Camp id 1 picks one sprite. Any other id, including 0, picks the other one.
        if (msg.campid == 1)
        {
            tex.spriteName = "erengu";
        }
        else
        {
            tex.spriteName = "wulinmeng";
        }
        tex.enabled = true;
    }
}
