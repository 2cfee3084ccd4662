using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI_SelectEquip: the heroes the current hero can swap equipment with. EquipNewPanel's 换装 passes
/// a copy of the current hero and copies of its heroes. Picking one asks the server to put each of
/// that hero's pieces on the current hero, in the wear request's form (6158: op 2, the piece, the
/// hero who wears it); the piece it replaces goes to the picked hero, and EquipNewPanel shows the
/// answers (6181 optType 1, subType 2).
/// </summary>
public class SelectEquipPanel : AppModule
{
    private UIGrid heroGrid;
    private HeroInfo currentHeroInfo;

    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(transform, Hide);
        heroGrid = transform.Find("heroGrid").GetComponent<UIGrid>();
    }

    protected override void OnShow()
    {
        List<object> arr = (List<object>)data;
        currentHeroInfo = (HeroInfo)arr[0];
        foreach (HeroInfo info in (List<HeroInfo>)arr[1])
        {
            if (info.ID == currentHeroInfo.ID)
            {
                continue;
            }
            HeroGrid card = HeroGrid.GetHeroGrid();
            heroGrid.AddChild(card.transform);
            card.IsShowName = true;
            card.Info = info;
            UIEventListener.Get(card.gameObject).onClick = OnHeroClick;
        }
    }

    private void OnHeroClick(GameObject go)
    {
        foreach (EquipItemInfo equip in go.GetComponent<HeroGrid>().Info.EquipList)
        {
            SocketManager.Send(6158u, (byte)2, equip.ServerID, currentHeroInfo.ID);
        }
        Hide();
    }
}
