using UnityEngine;

/// <summary>
/// Debug cheat switch. Off unless turned on: only a debug build (Global.IsDebug) may turn it on,
/// with Alt+Period; while on, Global.TimeScale is the cheat scale and fights ignore their speed
/// factor (FightManager.ChangeSpeed, FightSpeedType.GetSpeed).
/// </summary>
public class CheatsManager
{
    private bool active = false;

    public static CheatsManager Instance
    {
        get { return SingletonInstance<CheatsManager>.Instance; }
    }

    public bool Active
    {
        get { return active; }
    }

    /// <summary>
    /// Called in Main.Awake and again once Main.xml is read: a build that is not a debug build
    /// turns the cheats off.
    /// </summary>
    public void Setup()
    {
        if (!Global.IsDebug)
        {
            SetActive(false);
        }
    }

    /// <summary>
    /// Runs every frame from Main.Update.
    /// </summary>
    public void Update()
    {
        if (Global.IsDebug && Input.GetKey(KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.Period))
        {
            SetActive(!active);
        }
    }

    public void SetActive(bool value)
    {
        if (active == value)
        {
            return;
        }
        active = value;
        Time.timeScale = Global.TimeScale;
    }
}
