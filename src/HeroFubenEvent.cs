/*
 * Event that carries one of the string type names below plus an optional untyped payload, used for
 * the hero dungeon's messages.
 */
using UnityEngine;
/// <summary>
/// 试炼副本(英雄副本)相关性的事件
/// </summary>
public class HeroFubenEvent : BaseEvent
{
    public const string HERO_FUBEN_MODEL = "HeroFubenModel";
    public const string HERO_FUBEN_ENTER_RESULT = "HeroFubenEnterResult";
    public const string HERO_FUBEN_REWARD_MODEL = "HeroFubenRewardModel";
    public const string HERO_FUBEN_RADAR_MODEL = "HeroFubenRadarModel";
    public const string HERO_FUBEN_RESET_MODEL = "_heroFubenResetModel";
    public const string HERO_FUBEN_TOTAL_REWARD_MODEL = "HeroFubenTotalRewardModel";
    public const string HERO_FUBEN_FIRST_PASS_MODEL = "HeroFubenFirstPassModel";
    public const string HERO_FUBEN_FIRST_HERO_MODEL = "HeroFubenFirstHeroModel";


    /// <summary>
    /// Payload whose real type depends on the event; it is null when the constructor's second
    /// argument is left out.
    /// </summary>
    public object data;

    public HeroFubenEvent(string type, object data = null)
        : base(type)
    {
        this.data = data;
    }
}
