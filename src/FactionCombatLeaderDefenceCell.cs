/*
 * Base for a slot that holds one player card. It keeps the slot's Room and CellID and declares the
 * placement steps that subclasses implement: first seating, dropping a card in, receiving a card
 * in a swap, swapping, and lifting a card out. Open and Close do nothing unless overridden.
 */
using UnityEngine;

//-------------------------------------------------------------
// 2017.3.23
//--------------------------------------------------------------
public abstract class FactionCombatLeaderDefenceCell : MonoBehaviour
{
    public Room ROOMDATA;
    public int CellID;
    public UILabel Point;

    public bool
        First = true; //用于判定该位置是否为房间第一次初始化

    public abstract void Awake();

    public abstract void FirstTake(FactionCombatLeaderDefencePlayerInfo player);

    public abstract void Take(FactionCombatLeaderDefencePlayerInfo player);

    public abstract void Taked(FactionCombatLeaderDefencePlayerInfo player);

    public abstract void Switch(FactionCombatLeaderDefencePlayerInfo player);

    public abstract void TakeOff(FactionCombatLeaderDefencePlayerInfo player);

    public abstract void Clear();

    public enum TakeType
    {
        Now,
        Apply
    }

    #region TRIGGER

    public virtual void Open()
    {
    }

    public virtual void Close()
    {
    }

    #endregion

    public virtual void Insert(Room _roomData)
    {
        ROOMDATA = _roomData;
    }
}
