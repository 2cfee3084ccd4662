/*
 * Dialog shown when talking to the test NPC, offering a single fight, a team fight or closing.
 * OnShow hides the other NPCs, players, the hero and the toolbar, points the main camera at the
 * target NPC, and reveals the dialog after 0.3 once the slide-in tweens finish. OnHide restores
 * the same pieces and stops the camera. Both fight choices hide the panel and then start a battle
 * whose map comes from a config table indexed by the player's level.
 */
using UnityEngine;

/// <summary>
/// 和测试NPC对白的界面
/// </summary>
public class TestNpcDialogPanel : AppModule
{
    private UILabel npcNameTxt;
    private GameObject dialogGo;
    private MapCameraController mapCameraController;

    protected override void OnAwake()
    {
        npcNameTxt = transform.Find("bottomBg/dialog/npcNameTxt").gameObject.GetComponent<UILabel>();
        dialogGo = transform.Find("bottomBg/dialog").gameObject;
        dialogGo.SetActive(false);

        GameObject sprite = transform.Find("topBg").gameObject;
        ResizeUtil.AlignToTop(sprite);
        // The aligned position is the tween target; the bar is pushed 170 above it and slides back
        // over 0.3.
        Vector3 pos = sprite.transform.localPosition;
        sprite.transform.localPosition = pos + new Vector3(0, 170, 0);
        TweenPosition.Begin(sprite, 0.3f, pos);

        sprite = transform.Find("bottomBg").gameObject;
        ResizeUtil.AlignToBottom(sprite);
        pos = sprite.transform.localPosition;
        // The bottom bar starts 318 below its aligned place and slides up over the same 0.3.
        sprite.transform.localPosition = pos - new Vector3(0, 318, 0);
        TweenPosition.Begin(sprite, 0.3f, pos);

        UIEventListener.Get(transform.Find("select/fightOneBtn").gameObject).onClick = FightOne;
        UIEventListener.Get(transform.Find("select/fightTeamBtn").gameObject).onClick = FightTeam;
        UIEventListener.Get(transform.Find("select/closeBtn").gameObject).onClick = Close;
        transform.Find("bottomBg/dialog/contentTxt").GetComponent<UILabel>().text = LanguageXml.GetLanguage("可以找我尝试你新搭配的阵型哦，点击你喜欢的挑战方式就行了。");
        transform.Find("select/titleTxt").GetComponent<UILabel>().text = LanguageXml.GetLanguage("大侠有何贵干");
        transform.Find("select/fightOneBtn/confirmTxt").GetComponent<UILabel>().text = LanguageXml.GetLanguage("挑战单人");
        transform.Find("select/fightTeamBtn/confirmTxt").GetComponent<UILabel>().text = LanguageXml.GetLanguage("挑战一队");
        transform.Find("select/closeBtn/cancelTxt").GetComponent<UILabel>().text = LanguageXml.GetLanguage("随便看看");
        base.OnAwake();
    }

    protected override void OnShow()
    {
        FastHelpManager.Instance.HideHelpItem();
        Toolbar.Instance.ShowOtherUI(false);
        NpcManager.Instance.HideNpcWithoutNpcId(PlayerManager.Instance.HeroPlayer.TargetNpcId);
        PlayerManager.Instance.HidePlayer();
        PlayerManager.Instance.HeroPlayer.Hide();
        // TargetNpcId must match a loaded NPC, since its name and object are read directly.
        Npc npc = NpcManager.Instance.GetNpc(PlayerManager.Instance.HeroPlayer.TargetNpcId);
        npcNameTxt.text = npc.Name;

        mapCameraController = Camera.main.GetComponent<MapCameraController>();
        mapCameraController.StartCCTV(npc.GameObject);
        // The delay matches the 0.3 tween, so the text appears after the bars settle.
        SetTimeout.Start(ShowDialog, 0.3f);
        base.OnShow();
    }

    protected override void OnHide()
    {
        // Cancels a pending reveal if the panel closes within 0.3.
        SetTimeout.Clear(ShowDialog);
        mapCameraController.StopCCTV();
        FastHelpManager.Instance.ShowHelpItem();
        NpcManager.Instance.ShowNpc();
        PlayerManager.Instance.HeroPlayer.Show(false);
        PlayerManager.Instance.ShowPlayer(false);
        Toolbar.Instance.ShowOtherUI(true);
        base.OnHide();
    }

    private void ShowDialog()
    {
        SetTimeout.Clear(ShowDialog);
        dialogGo.SetActive(true);
    }

    private void FightOne(GameObject go)
    {
        Hide();
        // The player's level is used directly as the list index, so the table needs an entry for
        // every reachable level.
        BattleAIManager.BattleStart(SingletonInstance<ConfigManager>.Instance.testSingleMap[(int)Global.ActorInfo.Level].ID, BattleType.KTPVEType);
    }

    private void FightTeam(GameObject go)
    {
        Hide();
        BattleAIManager.BattleStart(SingletonInstance<ConfigManager>.Instance.testTeamMap[(int)Global.ActorInfo.Level].ID, BattleType.KTPVEType);
    }

    private void Close(GameObject go)
    {
        Hide();
    }
}
