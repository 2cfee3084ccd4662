/*
 * Event message for the secret book module, made of one of the string type constants and an
 * optional payload. What the payload holds depends on the sender. SecretBookChildDetialInfo sends
 * a bookInfo with BEGIN_INSTALL, a list of two book ids with BEGIN_EXCHANGE and a
 * SecretBookShowPage value with CHANGE_PAGE.
 */
using UnityEngine;
using ProtoMsg;

public class SecretBookEvent : BaseEvent
{
    public const string BAG_UPDATE = "BAG_UPDATE";
    public const string INSTALLED_UPDATE = "INSTALLED_UPDATE";
    public const string INSTALL = "INSTALL";
    public const string UNINSTALL = "UNINSTALL";
    public const string SELL = "SELL";
    public const string BREAKTHROUGH_SUCC = "BREAKTHROUGH_SUCC";
    public const string REWRITE_SUCC = "REWRITE_SUCC";
    public const string EXCHANGE_SUCC = "EXCHANGE_SUCC";
    public const string CHANGE_PAGE = "CHANGE_PAGE";
    public const string HIDE_BAG_ITEM = "HIDE_BAG_ITEM";
    public const string SHOW_BAG_ITEM = "SHOW_BAG_ITEM";
    public const string BEGIN_INSTALL = "BEGIN_INSTALL";
    public const string BEGIN_EXCHANGE = "BEGIN_EXCHANGE";

    /// <summary>
    /// Receivers must cast Data to whatever the sender stored. It is null when no payload is
    /// passed.
    /// </summary>
    public object Data;
    public SecretBookEvent(string Type,object data = null)
        : base(Type)
    {
        this.Data = data;
    }
}
