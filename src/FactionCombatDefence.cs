/*
 * Defence view of a room: three cells with positions 1 to 3. On each show they are refilled from
 * FCDEmbattle.ROOMDATAS.user_list by each player's 1-based pos, and the title comes from the
 * chosen room. Clear runs on every cell before the refill. Hiding the view on the Ready date calls
 * FCDArea.RequestOpen with CMD.None; on Battle nothing is requested on hide.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;
public class FactionCombatDefence : AppModule
{
    UILabel TitleName;
    UIButton BtnDefence;

    List<FactionCombatDefenceCell> CELLS;

    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(this.transform, Hide);

        this.TitleName = this.transform.Find("Title/TitleName").gameObject.GetComponent<UILabel>();

        CELLS = new List<FactionCombatDefenceCell>();
        CELLS.Add(this.transform.Find("Cell1").gameObject.AddComponent<FactionCombatDefenceCell>());
        CELLS.Add(this.transform.Find("Cell2").gameObject.AddComponent<FactionCombatDefenceCell>());
        CELLS.Add(this.transform.Find("Cell3").gameObject.AddComponent<FactionCombatDefenceCell>());
        for (int i = 0; i < CELLS.Count; i++)
        {
            CELLS[i].POSITION = i + 1;
        }
    }

    protected override void OnShow()
    {
        List<ProtoMsg.stRoomUserInfo> players = SingletonInstance<FCDEmbattle>.Instance.ROOMDATAS.user_list;
        for (int i = 0; i < CELLS.Count; i++)
        {
            CELLS[i].Clear();
        }

        for (int i = 0; i < players.Count; i++)
        {
            ProtoMsg.stRoomUserInfo player = players[i];
            // pos 3 goes to CELLS[2]. Positions failing the check are logged and skipped.
            int index = ((int)player.pos - 1);
            if (index >= 0 && index <= 3)
            {
                CELLS[index].RefreshData(player);
            }
            else
            {
                Debug.LogError("Index error: " + index);
            }
        }


        TitleName.text = SingletonInstance<FCDEmbattle>.Instance.RoomDataOnChoose.RoomName;
    }

    protected override void OnHide()
    {
        if (SingletonInstance<FCDArea>.Instance.date == FCDArea.DATE.Ready)
        {
            SingletonInstance<FCDArea>.Instance.RequestOpen(FCDArea.CMD.None);
        }
    }
}
