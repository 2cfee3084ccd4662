using System.IO;
using UnityEngine;

/// <summary>
/// Owns the script side: the Lua script manager with every bound class registered, and the entry
/// script run once at start. Scripts are read from the hot update cache when script hot update is
/// on and the cache has them, else from StreamingAssets, under &lt;platform&gt;/Lua/.
/// </summary>
public class GameManager : MonoBehaviour
{
    public const string EntryScript = "Global";

    private LuaScriptMgr luaMgr;

    public LuaScriptMgr uluaMgr
    {
        get
        {
            if (luaMgr == null)
            {
                StartLua();
            }
            return luaMgr;
        }
    }

    void Awake()
    {
        StartLua();
    }

    private void StartLua()
    {
        if (luaMgr != null)
        {
            return;
        }
        LuaScriptMgr.FileLoader = ReadLuaFile;
        luaMgr = new LuaScriptMgr();
        luaMgr.Start();
        LuaBinder.Bind(luaMgr.lua.L);
        luaMgr.DoFile(EntryScript);
    }

    /// <summary>
    /// The script's bytes by its name under Lua/ (e.g. "logic/BagPanel"), or null when there is none.
    /// </summary>
    public static byte[] ReadLuaFile(string name)
    {
        string file = name.EndsWith(AssetUtil.luaSuffix) ? name : name + AssetUtil.luaSuffix;
        string relative = platform.platformString + "/Lua/" + file;
        if (Global.isOpenScriptsHotUpdate)
        {
            string cached = Path.Combine(AssetUtil.CacheUrl, relative);
            if (File.Exists(cached))
            {
                return File.ReadAllBytes(cached);
            }
        }
        string local = Path.Combine(Application.streamingAssetsPath, relative);
        return File.Exists(local) ? File.ReadAllBytes(local) : null;
    }
}
