/*
 * Gives the base bubble a fight variant. It loads its own background asynchronously and labels the
 * voice and send buttons by whether Info.IsReply is set. It also widens the background click area
 * and builds the incoming title from the sender name.
 */
using UnityEngine;
public class FightPaopao : BasePaopao
{
    public FightPaopao()
    {
    }

    protected virtual void InitView()
    {
        base.InitView();
    }

    protected override void LoadTexture()
    {
        // StartLoad runs the callback when the asset arrives. The texture from the loaded object's
        // UITexture is handed to bg, then the component and the loaded object are destroyed and bg
        // gets its fixed position and size.
        Main.Instance.StartLoad("fightPaoPao", delegate(GameObject go, string name)
        {
            UITexture t = go.GetComponent<UITexture>();
            bg.mainTexture = t.mainTexture;
            GameObject.Destroy(t);
            GameObject.Destroy(go);
            if (bg.transform != null){
            bg.transform.localPosition = new Vector3(32, -58, 1);
            }
            bg.width = 614;
            bg.height = 594;
        });
    }

    protected override void InitOpenState()
    {
        base.InitOpenState();
        UILabel label = CommonUtil.GetComponent<UILabel>(UserVoiceBtn.transform, "Label");
        // The reply wording is used when Info.IsReply is set, otherwise the challenge wording.
        // OnRecordVoice below applies the same split to the send button once a recording exists.
        if (Info.IsReply)
        {
            label.text = LanguageXml.GetLanguage("回  复");
        }
        else
        {
            label.text = LanguageXml.GetLanguage("应战宣言");
        }
        var collider = bgBtn.GetComponent<BoxCollider>();
        collider.size = new Vector3(600f, 500f, 0f);
        collider.center = new Vector3(30f, 0f, 0f);
    }

    protected override void OnRecordVoice(SingleVoiceModel voice,GameObject obj)
    {
        base.OnRecordVoice(voice,obj);
        UILabel label = CommonUtil.GetComponent<UILabel>(UserSendBtn.transform, "Label");
        if (Info.IsReply)
        {
            label.text = LanguageXml.GetLanguage("发  送");
        }
        else
        {
            label.text = LanguageXml.GetLanguage("应  战");
        }
    }

    protected override string GetUserPaopaoTitle()
    {
        return SENDER_COLOR + Info.SenderName + LanguageXml.GetLanguage("[ffffff]向你发出了拼战泡泡，赶紧应战吧，比拼胜利可获得元宝奖励哟");
    }
}
