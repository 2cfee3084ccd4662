/// <summary>
/// UI_MAIL_DETAIL: one mail opened from the mail screen (MailPanel shows it with the mail's
/// MailItemModel), laid out by MailDetailView: title, text and the claim button, redrawn when the
/// claim goes through (MailPanel marks the mail read first).
/// </summary>
public class MailDetailPanel : AppModule
{
    private MailDetailView detailView;

    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(transform, Hide);
        detailView = new MailDetailView(gameObject);
    }

    protected override void OnShow()
    {
        MailManager.AddEventListener(MailEvent.MAIL_REWARD_GET_RESULT, OnRewardGet);
        detailView.mailItemModel = (MailItemModel)data;
    }

    protected override void OnHide()
    {
        MailManager.RemoveEventListener(MailEvent.MAIL_REWARD_GET_RESULT, OnRewardGet);
    }

    private void OnRewardGet(BaseEvent e)
    {
        detailView.mailItemModel = detailView.mailItemModel;
    }
}
