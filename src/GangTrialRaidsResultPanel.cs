/*
 * Plays back a sweep result from a Cmd_6544. A coroutine adds one reward row per floor, from
 * minFloor to maxFloor, every 0.25 seconds, advancing index with each row. When index passes
 * maxFloor, or the panel is closed early, TrialRaidsEnd stops the coroutine, adds the rows still
 * missing and shows a finish particle that a timer removes after 1.5 seconds. A close while rows
 * remain only completes the list; the next close, with index at maxFloor + 1, closes the panel.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 门派试炼窟扫荡结果
/// </summary>
public class GangTrialRaidsResultPanel : AppModule 
{
    private UIScrollView rewardScrollView;
    private UIScrollBar scrollBar;
    private UIGrid rewardGrid;
    private Cmd_6544 cmd6544;
    private uint index;
    private NguiParticle finishParticle;
    private Coroutine rewardCoroutine;

    protected override void OnAwake() 
	{
        rewardScrollView = base.transform.Find("list/listPanel").GetComponent<UIScrollView>();
        scrollBar = base.transform.Find("list/scrollBar").GetComponent<UIScrollBar>();
        rewardGrid = base.transform.Find("list/listPanel/listGrid").GetComponent<UIGrid>();

        base.transform.Find("nameLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("扫荡收益");

        base.OnAwake();
	} 

    protected override void OnShow() 
	{
        cmd6544 = data as Cmd_6544;
        index = cmd6544.minFloor;
        rewardCoroutine = Main.Instance.StartCoroutine(AddRewardItemGrid(0.25f));
        base.OnShow();
	}

    protected override void OnHide() 
	{
        SetTimeout.Clear(DestroyFinishParticle);
        base.OnHide();
	}

    protected override void OnClose()
    {
        if (index == cmd6544.maxFloor + 1)
        {
            base.OnClose();
            return;
        }

        TrialRaidsEnd();
    }

    private IEnumerator AddRewardItemGrid(float time)
    {
        yield return new WaitForSeconds(time);

        // A hidden panel ends the chain here instead of scheduling another step.
        if (IsHide)
        {
            OnHide();
            yield break;
        }

        if (index == cmd6544.maxFloor + 1)
        {
            OnHide();
            TrialRaidsEnd();
        }
        else
        {
            AddRewardItemGrid();
            rewardCoroutine = Main.Instance.StartCoroutine(AddRewardItemGrid(0.25f));
        }

        // Once index passes 2, the list is reset and the scroll bar set to 1 so the newest rows
        // stay in view.
        if (index > 2)
        {
            rewardScrollView.ResetPosition();
            scrollBar.value = 1;
        }
    }

    private void TrialRaidsEnd()
    {
        if (rewardCoroutine != null)
        {
            Main.Instance.StopCoroutine(rewardCoroutine);
            rewardCoroutine = null;
        }

        // Rows left to add: with floors 3 to 5 and index at 4, 5 + 1 - 4 = 2, which covers floors
        // 4 and 5.
        int restFloorTotal = (int)(cmd6544.maxFloor + 1 - index);

        for (int i = 0; i < restFloorTotal; i++)
        {
            AddRewardItemGrid();
        }

        finishParticle = NguiParticle.GetParticle("10001190");
        finishParticle.transform.parent = base.transform;
        finishParticle.transform.localPosition = Vector3.zero;
        finishParticle.transform.localRotation = Quaternion.Euler(new Vector3(-90, 0, 0));
        SetTimeout.Start(DestroyFinishParticle, 1.5f, true);
    }

    private void AddRewardItemGrid()
    {
        TrialRewardItemGrid grid = TrialRewardItemGrid.GetTrialRewardItemGrid();
        // rewardMap needs an entry for every floor in the range; the drag script lets dragging a
        // row scroll the list.
        grid.Show(cmd6544.rewardMap[index]);
        grid.gameObject.AddComponent<UIDragScrollView>().scrollView = rewardScrollView;
        rewardGrid.AddChild(grid.transform);
        index += 1;
    }

    private void DestroyFinishParticle()
    {
        SetTimeout.Clear(DestroyFinishParticle);

        // The particle is destroyed only while the panel is still shown.
        if (!IsHide)
        {
            Destroy(finishParticle.gameObject);
        }
    }
}
