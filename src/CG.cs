/*
 * Lazily creates a shared CG object whose check reports whether the PlayerPrefs integer under "CG"
 * is missing or differs from 1.
 */
using UnityEngine;

public class CG
{
    private static CG instance;
    public CG()
    {
    }
    public static CG Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CG();
            }
            return instance;
        }
    }

    /// <summary>
    /// Returns false only when the key exists and holds exactly 1, so an absent key, 0 or 2 yields
    /// true.
    /// </summary>
    public bool IsNeedCG()
    {
        if (PlayerPrefs.HasKey("CG"))
        {
            if (PlayerPrefs.GetInt("CG") == 1)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        else
        {
            return true;
        }
    }
   
}
