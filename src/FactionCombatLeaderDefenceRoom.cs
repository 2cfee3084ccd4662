/*
 * Room panel with three card slots. Awake adds a slot component to Cell1 through Cell3 and numbers
 * them 1 to 3. Insert shows the room's name and total score and hands the same Room to every slot.
 * FirstTake, Lock and Clear are passed on to the slots.
 */
using System.Collections.Generic;
using UnityEngine;

//-------------------------------------------------------------
// 2017.3.23
//--------------------------------------------------------------
public class FactionCombatLeaderDefenceRoom : MonoBehaviour
{
    private Room m_FieldData;
    private UILabel Points;
    private UILabel RoomName;
    private List<FactionCombatLeaderDefenceCell1> CELLS = new List<FactionCombatLeaderDefenceCell1>();

    public Room ROOMDATA
    {
        get { return m_FieldData; }
        set { m_FieldData = value; }
    }

    private void Awake()
    {
        Points = transform.Find("FieldName/Point").gameObject.GetComponent<UILabel>();
        RoomName = transform.Find("FieldName/FieldName").gameObject.GetComponent<UILabel>();

        CELLS.Add(transform.Find("Cell1").gameObject.AddComponent<FactionCombatLeaderDefenceCell1>());
        CELLS.Add(transform.Find("Cell2").gameObject.AddComponent<FactionCombatLeaderDefenceCell1>());
        CELLS.Add(transform.Find("Cell3").gameObject.AddComponent<FactionCombatLeaderDefenceCell1>());

        for (var i = 0; i < CELLS.Count; i++)
        {
            // CellID is one-based to match the pos used by FirstTake and the cell number sent in
            // requests.
            CELLS[i].CellID = (i + 1);
        }
    }

    public void Insert(Room _roomData)
    {
        ROOMDATA = _roomData;

        Points.text = LanguageXml.GetLanguage("积分: ") + ROOMDATA.TotalScore;
        RoomName.text = ROOMDATA.RoomName;

        for (var i = 0; i < CELLS.Count; i++)
        {
            CELLS[i].Insert(ROOMDATA);
        }
    }

    public void FirstTake(FactionCombatLeaderDefencePlayerInfo player)
    {
        // pos is one-based: pos 2 seats the card in Cell2, which is CELLS[1]. A pos of 0 or above
        // 3 is out of range.
        var Index = (int) player.PLAYERDATA.pos - 1;

        CELLS[Index].FirstTake(player);
    }

    public void Lock(bool isLock)
    {
        for (int i = 0; i < CELLS.Count; i++)
        {
            CELLS[i].Lock(isLock);
        }
    }

    public void Clear()
    {
        for (var i = 0; i < CELLS.Count; i++)
        {
            CELLS[i].Clear();
        }
    }
}
