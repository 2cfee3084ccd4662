using UnityEngine;

/// <summary>
/// The boot on the script hot update path (Resources "UI/HotUpdateManager", made by Main once the
/// update has finished and the cache holds the entry script): it starts the game manager, which
/// runs the entry script, then the game's setup, as Main.SetupGame does on the plain path.
/// </summary>
public class HotUpdateManager : MonoBehaviour
{
    void Start()
    {
        GameManager gameManager = ioo.gameManager;
        if (Global.IsDebug)
        {
            Debug.Log("HotUpdateManager started " + gameManager.name);
        }
        Main.SetupGame();
    }
}
