/*
 * Gives the base bubble a variant that shows the normal background and hides the system one. A
 * bubble of Info.Type 1 that is not already in the box flies straight to it. When the bubble is a
 * reply, both buttons are relabelled. The reply and incoming titles are built from the sender name
 * and the activity name that PaopaoModel gives for Info.ActiveType.
 */
using UnityEngine;
public class FunPaopao : BasePaopao
{
    public FunPaopao()
    {
    }

    protected override void InitView()
    {
        base.InitView();
        bg.gameObject.SetActive(true);
        sys_bg.gameObject.SetActive(false);
        if (IsInBox == false && Info.Type == 1)
        {
            FloatBehavior.FlyToBox();
        }

        isEffect = true;
    }

    protected override void InitOpenState()
    {
        base.InitOpenState();
        if(Info.IsReply){
            UILabel label = CommonUtil.GetComponent<UILabel>(UserVoiceBtn.transform, "Label");
            label.text = LanguageXml.GetLanguage("回 复");
            label = CommonUtil.GetComponent<UILabel>(UserSendBtn.transform, "Label");
            label.text = LanguageXml.GetLanguage("发 送");
        }
    }

    protected override string GetReplyPaopaoTitle()
    {
        return "[3385ff]" + Info.SenderName + LanguageXml.GetLanguage("[ffffff]回复了你的") + PaopaoModel.GetActiveName(Info.ActiveType) + LanguageXml.GetLanguage("泡泡\n任务已完成，可以开始聊天和加好友啦");
    }

    protected override string GetUserPaopaoTitle()
    {
        string str = string.Empty;
        // ActiveType 8 through 12 each add one sentence about the help the player can give. Any
        // other value leaves str empty, so the title runs straight from the bubble name to the
        // closing reward clause.
        switch (Info.ActiveType)
        {
            case 8:
                str =  LanguageXml.GetLanguage("您可以帮助他获得一次免费刷新赏金任务机会");
                break;
            case 9:
                str = LanguageXml.GetLanguage("您可以帮助他获得一次免费强化的机会");
                break;
            case 10:
                str = LanguageXml.GetLanguage("您可以帮助他免费获得随机宝石一颗");
                break;
            case 11:
                str = LanguageXml.GetLanguage("您可以帮助他免费获得升阶材料一份");
                break;
            case 12:
                str = LanguageXml.GetLanguage("您可以帮助他免费获得20修炼点数");
                break;
        }
        return LanguageXml.GetLanguage("[ffffff]来自：[3385ff]") + Info.SenderName + LanguageXml.GetLanguage("[ffffff]的") + PaopaoModel.GetActiveName(Info.ActiveType) + LanguageXml.GetLanguage("泡泡。") + str + LanguageXml.GetLanguage("，并得到1元宝奖励");
    }
}
