using UnityEngine;

/// <summary>
/// Shortcuts to the long-lived managers that the script side uses.
/// </summary>
public static class ioo
{
    private static GameManager manager;

    /// <summary>
    /// The game manager on the "GameManager" object, made (and kept across levels) on first use.
    /// Making it starts the script side.
    /// </summary>
    public static GameManager gameManager
    {
        get
        {
            if (manager == null)
            {
                GameObject go = GameObject.Find("GameManager");
                if (go == null)
                {
                    go = new GameObject("GameManager");
                    GameObject.DontDestroyOnLoad(go);
                }
                manager = go.GetComponent<GameManager>();
                if (manager == null)
                {
                    manager = go.AddComponent<GameManager>();
                }
            }
            return manager;
        }
    }
}
