/*
 * Battlefield map: on start it turns on move syncing for the player's hero, tells the camp war
 * manager the field is entered, and limits the toolbar to chat.
 */
using UnityEngine;

public class MapProcess_4 : BaseMapProcess
{
    private Hero hero;

    public MapProcess_4() : base() { }

    public override void Start()
    {
        base.Start();

        hero = PlayerManager.Instance.HeroPlayer;
        hero.IsNeedSyncMove = true;
        CampWarManager.Instance.enterBattleFieldAlready();

        Toolbar.Instance.onlyShowChatInToolBar();
    }

    public override void OnDisable()
    {
        base.OnDisable();
    }
}
