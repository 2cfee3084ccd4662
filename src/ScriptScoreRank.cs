using UnityEngine;
using ProtoMsg;

/// <summary>
/// One row of the guild battle preliminary ranking: the player's name and power.
/// </summary>
public class ScriptScoreRank : MonoBehaviour
{
    public void Init(stGPreBUserInfo info)
    {
        CommonUtil.GetComponent<UILabel>(transform, "nameLabel").text = info.name;
        CommonUtil.GetComponent<UILabel>(transform, "scoreLabel").text = info.ft.ToString();
    }
}
