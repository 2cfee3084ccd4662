/*
 * Builds asset locations from fixed folder prefixes, file suffixes and the local and cache roots
 * held by ResmgrNative.Instance. It checks the cache for files stored under a per-platform folder,
 * and forms relative resource paths by joining a category folder with an id or name.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// 资源工具类
/// </summary>
class AssetUtil
{
    public const string FixedUIAtlasPath     = "FixedModule/Atlas/";
    public const string FixedUIPrefabPath    = "FixedModule/Prefabs/";
    public const string FixedTexturePath     = "FixedModule/Texture/";

    public const string UIAtlasPathForDebug  = "Module/Atlas/";
    public const string UIPrefabPathForDebug = "Module/Prefabs/";
    
    public static string xmlSuffix = ".xml";
    public static string bytesSuffix = ".bytes";
    /// <summary>
    /// Audio assets use the same suffix as asset bundles.
    /// </summary>
    public static string audioSuffix = ".assetBundle";
    public static string abSuffix = ".assetBundle";
    public static string luaSuffix = ".lua";

    public static string DependBundles = "DependBundles/";
    public static string LightMap = "Map/";

    /// <summary>
    /// Both roots are read from ResmgrNative.Instance on each access rather than stored here.
    /// </summary>
    public static string LocalUrl
    {
        get
        {
            return ResmgrNative.Instance.localurl;
        }
    }
    
    public static string CacheUrl
    {
        get
        {
            return ResmgrNative.Instance.cacheurl;
        }
    }

    /// <summary>
    /// 缓存目录是否存在文件
    /// </summary>
    /// <param name="name">文件后缀名 比如  aa.assetBundle</param>
    /// <returns></returns>
    public static bool CheckCacheFileExists(string name)
    {
        // When Global.isOpenHotUpdate is false this returns false without checking the disk;
        // otherwise "aa.assetBundle" is looked up as CacheUrl joined with platform +
        // "/aa.assetBundle".
        return Global.isOpenHotUpdate && File.Exists(Path.Combine(CacheUrl,Global.platformString + "/" + name));
    }

    /// <summary>
    /// Unlike CheckCacheFileExists, this check ignores Global.isOpenHotUpdate and always looks on
    /// disk.
    /// </summary>
    public static bool CheckLuaFileExists()
    {
        string path = Path.Combine(CacheUrl, Global.platformString + "/Lua/Global.lua");
        if (File.Exists(path))
        {
            return true;
        }

        return false;
    }

    #region Loading

    /// <summary>
    /// The id is appended as decimal text with no extension, so 1001 gives "Title/1001".
    /// </summary>
    public static string GetTitleIconUrl(int resID)
    {
        return "Title/" + resID;
    }

    public static string GetItemIconUrl(int resID)
    {
        return "Item/Icon/" + resID;
    }

    public static string GetHeroNormalIconUrl(int resID)
    {
        return "Hero/Normal/" + resID;
    }

    public static string GetHeroFightIconUrl(int resID)
    {
        return "Hero/Fight/" + resID;
    }

    public static string GetHeroBustIconUrl(int resID)
    {
        return "Hero/Bust/" + resID;
    }

    public static string GetSkillIconUrl(int resID)
    {
        return "Skill/Icon/" + resID;
    }

    public static string GetTaskIconUrl(int name)
    {
        return "Mission/" + name;
    }

    public static string GetNormalTextureUrl(string name)
    {
        return "Normal/" + name;
    }

    public static string GetFubenImageUrl(string name)
    {
        return "Fuben/" + name;
    }

    public static string GetSysPicNotifyBgUrl(int resId)
    {
        return "Notify/" + resId;
    }

    public static string GetLoadingBgUrl(int resId)
    {
        // No slash separates the prefix from the id, so 3 gives "Notify/loadingBg3".
        return "Notify/loadingBg" + resId;
    }
    #endregion

}
