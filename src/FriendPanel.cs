/*
 * Hosts the relations window. OnAwake builds the friend, blacklist and enemy views from child
 * transforms, adds a close button that hides the module, and sets fixed labels. The tag group maps
 * index 0 to friends, 1 to the blacklist and 2 to enemies. Each show resets to the friend tab, and
 * hiding the module hides all three views.
 */
using UnityEngine;

public class FriendPanel : AppModule
{
    
    private FriendMainView friendMainView;
    private EnemyMainView enemyMainView;
    private BlackListView blackListView;

    private NavigateGroup tagGroup;

    public FriendPanel()
    {
        
    }

    protected override void OnAwake()
    {
        isTryGC = true;

        CloseButton.AddCloseButton(transform, () =>
        {
            Hide();
        });

        Transform friendTf = transform.Find("friendMain");
        friendMainView = new FriendMainView(friendTf);

        Transform enemyTf = transform.Find("enemyMain");
        enemyMainView = new EnemyMainView(enemyTf);

        blackListView = new BlackListView(transform.Find("blackList"));

        tagGroup = CommonUtil.GetComponent<NavigateGroup>(transform, "tagGroup");
        tagGroup.OnSelect = SwitchTag;

        transform.Find("storeName").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("人际关系");
        transform.Find("friendMain/addSprite/requestLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("添加好友");
        transform.Find("friendMain/deleteSprite/requestLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("删除好友");
        transform.Find("enemyMain/deleteSprite/requestLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("删除仇敌");
    }

    // 切换标签
    private void SwitchTag(int index)
    {
        // Every branch hides the other two views first, so only the chosen view is shown; the
        // friend view's OnHide also drops its event listeners.
        if (index == 0)
        {
            blackListView.Hide();
            enemyMainView.OnHide();
            friendMainView.OnShow();
        }
        else if (index == 1)
        {
            friendMainView.OnHide();
            enemyMainView.OnHide();
            blackListView.Show();
        }
        else if (index == 2)
        {
            blackListView.Hide();
            friendMainView.OnHide();
            enemyMainView.OnShow();
        }
    }

    protected override void OnShow()
    {
        tagGroup.Labels = LanguageXml.GetLanguage("好友") + "|" + LanguageXml.GetLanguage("黑名单") + "|" + LanguageXml.GetLanguage("仇人");
        tagGroup.SelectIndex = 0;
        SwitchTag(0);
    }

    protected override void OnHide()
    {
        blackListView.Hide();
        friendMainView.OnHide();
        enemyMainView.OnHide();
    }

}
