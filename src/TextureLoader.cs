/*
 * Assigns NGUI atlases and a shared TrueType font to UI widgets, and loads remote textures while
 * merging repeated requests for the same URL. Setup fills the font and atlas fields and registers
 * the atlases by name in UIAtlasMap, and the sprite setters then read from that map. Load and
 * LoadFromHttps first try the texture cache, then queue the callback in eventDictionary under the
 * URL. Only the first request for a URL starts a coroutine on Main; when a texture arrives, every
 * queued callback receives it and the entry is dropped. Cached textures are handed out once and
 * expire through CheckCacheTextureDestroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class TextureLoader
{
    /// <summary>
    /// time holds the Time.time value when the entry was cached, and CheckCacheTextureDestroy
    /// compares the entry's age against maxCacheTime.
    /// </summary>
    private class CacheTexture
    {
        public string url;
        public Texture2D texture2D;
        public float time;
        public float maxCacheTime = 15;//最大缓存时间为 15s
    }

    public enum FixedCacheAtlas
    {
        common1,
        MainMenuUI,
        MainUi,
    }

    /// <summary>
    /// A key being present means a load for that URL is under way, and its list holds the callbacks
    /// still waiting for the texture.
    /// </summary>
    private static Dictionary<string, List<Action<Texture2D>>> eventDictionary = new Dictionary<string, List<Action<Texture2D>>>();//eventDict<remoteUrl,List<Action>>

    static UIAtlas commonAtlasCache;
	static UIAtlas mainMenuAtlasCache;
    static UIAtlas mainUIAtlasCache;//主页

    static Font simhei;

    /// <summary>
    /// Needs Toolbar.Instance and MainMenu.Instance to exist. Any atlas that comes back null is
    /// skipped by AddUIAtlas and stays unregistered.
    /// </summary>
    public static void Setup()
    {
        simhei = NguiUtil.GetUIFont(Toolbar.Instance.gameObject, "simhei");
        mainMenuAtlasCache = NguiUtil.GetUIAtlas(MainMenu.Instance.gameObject, FixedCacheAtlas.MainMenuUI.ToString());
        commonAtlasCache = Resources.Load("FixedModule/Atlas/Common/common1", typeof(UIAtlas)) as UIAtlas;
        mainUIAtlasCache = NguiUtil.GetUIAtlas(Toolbar.Instance.gameObject, FixedCacheAtlas.MainUi.ToString());

        AddUIAtlas(mainUIAtlasCache);
        AddUIAtlas(commonAtlasCache);
        AddUIAtlas(mainMenuAtlasCache);
    }

    public static Font Simhei
    {
        get { return simhei; }
        set { simhei = value; }
    }

    public static UIAtlas CommonAtlasCache
    {
        get { return commonAtlasCache; }
    }

    public static UIAtlas MainUIAtlasCache
    {
        get { return mainUIAtlasCache; }
        set { mainUIAtlasCache = value; }
    }

    /// <summary>
    /// Keyed by atlas asset name. SetUISprite looks atlases up by FixedCacheAtlas member names, so
    /// an atlas is found only when its name matches a member exactly.
    /// </summary>
    private static Dictionary<string, UIAtlas> UIAtlasMap = new Dictionary<string, UIAtlas>();

    public static void AddUIAtlas(UIAtlas UIAtlas)
    {
        // Null atlases are ignored, and on a duplicate name the atlas registered first is kept.
        if (UIAtlas != null && !UIAtlasMap.ContainsKey(UIAtlas.name))
        {
            UIAtlasMap.Add(UIAtlas.name, UIAtlas);
        }
    }

    public static void RemoveUIAtlas(UIAtlas UIAtlas)
    {
        if (UIAtlas != null)
        {
            UIAtlasMap.Remove(UIAtlas.name);
        }
    }

    public static void SetUISpriteAndLabel(Transform transform, string name)
    {
        // Does nothing unless the named module has config. Children that are not found under
        // transform are skipped, and each child gets either an atlas or the font, never both.
        if (SingletonInstance<ConfigManager>.Instance.moduleXmlMap != null && SingletonInstance<ConfigManager>.Instance.moduleXmlMap.ContainsKey(name))
        {
            ModuleXml moduleXml = SingletonInstance<ConfigManager>.Instance.moduleXmlMap[name];
            List<ModuleChild> moduleChildList = moduleXml.GetModuleChild();
            Transform t;
            for (int i = 0; i < moduleChildList.Count; i++)
            {
                ModuleChild moduleChild = moduleChildList[i];
                t = transform.Find(moduleChild.childName);
                if (t == null)
                {
                    continue;
                }

                if (!string.IsNullOrEmpty(moduleChild.atlas))
                {
                    // Children set to common1 keep their current atlas; only other atlases are
                    // swapped from UIAtlasMap.
                    if (moduleChild.atlas != FixedCacheAtlas.common1.ToString())
                    {
                        UISprite sprite = t.gameObject.GetComponent<UISprite>();
                        // The indexer throws KeyNotFoundException if this atlas name was never
                        // registered.
                        UIAtlas atlas = UIAtlasMap[moduleChild.atlas];
                        sprite.atlas = atlas;
                    }
                }
                else if (!string.IsNullOrEmpty(moduleChild.font))
                {
                    UILabel uiLabel = t.gameObject.GetComponent<UILabel>();
                    uiLabel.trueTypeFont = simhei;
                }
            }
        }
    }

    public static void SetUILabel(Transform transform)
    {
        List<UILabel> labelList = CommonUtil.GetComponentsInChildren<UILabel>(transform, null);
        foreach (var label in labelList)
        {
            // Only labels without a font are given simhei, so fonts already set are kept. The
            // assignment still happens when simhei is null, because nothing checks it here.
            if (label.trueTypeFont == null)
            {
                label.trueTypeFont = simhei;
            }
        }
    }

    public static void SetUILabel(UILabel label)
    {
        // Unlike the Transform overload, this overwrites any existing font, but only once simhei
        // has been set.
        if (simhei != null)
        {
            label.trueTypeFont = simhei;
        }
    }

    public static void SetUILabel(GameObject UILabelGo)
    {
        SetUILabel(UILabelGo.GetComponent<UILabel>());
    }

    public static void SetUISprite(UISprite UISprite, string spriteName, FixedCacheAtlas atlasName)
    {
        // If the atlas is not registered, neither the atlas nor the sprite name changes.
        if (UIAtlasMap.ContainsKey(atlasName.ToString()))
        {
            UIAtlas atlas = UIAtlasMap[atlasName.ToString()];
            UISprite.atlas = atlas;
            UISprite.spriteName = spriteName;
        }
    }

    public static void SetUISprite(GameObject UISpriteGo, string spriteName, FixedCacheAtlas atlasName)
    {
        if (UIAtlasMap.ContainsKey(atlasName.ToString()))
        {
            UISprite sprite = UISpriteGo.GetComponent<UISprite>();
            UIAtlas atlas = UIAtlasMap[atlasName.ToString()];
            sprite.atlas = atlas;
            sprite.spriteName = spriteName;
        }
    }

    public static void SetUISpriteByCommonAtlas(UISprite UISprite, string spriteName)
    {
        // There is no check, so before Setup this assigns a null atlas.
        UISprite.atlas = commonAtlasCache;
        UISprite.spriteName = spriteName;

    }

    public static void SetUISpriteByCommonAtlas(GameObject UISpriteGo, string spriteName)
    {
        UISprite sprite = UISpriteGo.GetComponent<UISprite>();
        SetUISpriteByCommonAtlas(sprite, spriteName);
    }

    public static void SetUISpriteByMainUIAtlas(UISprite UISprite, string spriteName)
    {
        // Uses mainUIAtlasCache, the MainUi atlas.
        UISprite.atlas = mainUIAtlasCache;
        UISprite.spriteName = spriteName;
    }
    
    public static void SetUISpriteByMainUIAtlas(GameObject UISpriteGo, string spriteName)
    {
        UISprite sprite = UISpriteGo.GetComponent<UISprite>();
        SetUISpriteByMainUIAtlas(sprite, spriteName);
    }

    /// <summary>
    /// Https加载图片
    /// </summary>
    /// <param name="url"></param>
    /// <param name="callback"></param>
    public static void LoadFromHttps(string url, Action<Texture2D> callback)
    {
        // The scheme only has to appear somewhere in the string, not necessarily at its start.
        if (string.IsNullOrEmpty(url) || url.IndexOf("https://") == -1)
        {
            Debug.LogException(new ArgumentException("Unknow Image Https URL...."));
            return;
        }

        // On a cache hit the callback runs immediately, and the entry is removed from the cache by
        // GetCacheTexture.
        Texture2D tmpTexture2D = GetCacheTexture(url);
        if (tmpTexture2D != null)
        {
            callback(tmpTexture2D);
            return;
        }

        // A load for this URL is already under way, so the callback only joins the queue and no
        // second coroutine starts.
        if (eventDictionary.ContainsKey(url))
        {
            List<Action<Texture2D>> functionList2 = eventDictionary[url];
            functionList2.Add(callback);
            return;
        }

        List<Action<Texture2D>> functionList = new List<Action<Texture2D>>();
        eventDictionary[url] = functionList;
        functionList.Add(callback);

        Main.Instance.StartCoroutine(LoadHttpsImage(url));
    }

    /// <summary>
    /// http加载图片
    /// </summary>
    /// <param name="url"></param>
    /// <param name="callback"></param>
    public static void Load(string url, Action<Texture2D> callback)
    {
        // Only an exactly empty string is rejected; unlike LoadFromHttps, there is no scheme
        // check.
        if (url == string.Empty)
        {
            Debug.LogException(new ArgumentException("Unknow Atlas URL...."));
            return;
        }

        Texture2D tmpTexture2D = GetCacheTexture(url);
        if (tmpTexture2D != null)
        {
            callback(tmpTexture2D);
            return;
        }
        if (eventDictionary.ContainsKey(url))
        {
            List<Action<Texture2D>> functionList2 = eventDictionary[url];
            functionList2.Add(callback);
            return;
        }

        List<Action<Texture2D>> functionList = new List<Action<Texture2D>>();
        eventDictionary[url] = functionList;

        functionList.Add(callback);

        // LoadAtlas waits one frame, then passes the URL to Main.StartLoadTexture as both source
        // and tag, and LoadTextureComplete later uses that tag as the queue key.
        Main.Instance.StartCoroutine(LoadAtlas(url));
    }

    /// <summary>
    /// Entries are added only through CacheTexture2D; nothing in this class caches a texture after
    /// fetching it.
    /// </summary>
    private static List<CacheTexture> textureList = new List<CacheTexture>();

    /// <summary>
    /// Each entry is handed out only once. The first entry with a matching URL is removed and
    /// returned, so a second call returns null unless the texture was cached again.
    /// </summary>
    public static Texture2D GetCacheTexture(string url)
    {
        for (int i = 0; i < textureList.Count; i++)
        {
            CacheTexture cacheTexture = textureList[i];
            if (cacheTexture.url == url)
            {
                textureList.Remove(cacheTexture);
                return cacheTexture.texture2D;
            }
        }

        return null;
    }

    public static void ClearCacheTexture()
    {
        for (int i = 0; i < textureList.Count; i++)
        {
            CacheTexture cacheTexture = textureList[i];
            cacheTexture.texture2D = null;
        }
        textureList.Clear();
    }

    /// <summary>
    /// 清除长时间没有使用的图片
    /// </summary>
    public static void CheckCacheTextureDestroy()
    {
        // Removes entries whose age has reached maxCacheTime; for example, with maxCacheTime 15,
        // an entry cached at time 10 is dropped on any check at time 25 or later.
        for (int i = 0; i < textureList.Count; i++)
        {
            CacheTexture cacheTexture = textureList[i];
            if (Time.time - cacheTexture.time >= cacheTexture.maxCacheTime)
            {
                // The step back makes up for the shift caused by removal. With [old A, B],
                // removing A at i = 0 sets i to -1, the loop raises it to 0, and B, now at index
                // 0, is still checked.
                i--;
                cacheTexture.texture2D = null;

                textureList.Remove(cacheTexture);
            }
        }
    }

    public static void CacheTexture2D(string url, Texture2D texture2D, float maxCacheTime = 15)
    {
        // Empty URLs and null textures are ignored. The same URL can be added twice, and
        // GetCacheTexture then returns the earlier entry.
        if (string.IsNullOrEmpty(url) || texture2D == null)
            return;

        CacheTexture cacheTexture = new CacheTexture();
        cacheTexture.url = url;
        cacheTexture.texture2D = texture2D;
        cacheTexture.time = Time.time;
        cacheTexture.maxCacheTime = maxCacheTime;
        textureList.Add(cacheTexture);
    }

    public static void CancelLoad(string url, Action<Texture2D> callback)
    {
        // Removes one matching callback. The load itself keeps running, and the key stays in the
        // dictionary even if its list becomes empty.
        if (eventDictionary.ContainsKey(url))
        {
            List<Action<Texture2D>> functionList2 = eventDictionary[url];
            functionList2.Remove(callback);
        }
    }

    private static IEnumerator LoadAtlas(string url)
    {
        yield return null;

        Main.Instance.StartLoadTexture(url, url, LoadTextureComplete);
    }

    private static void LoadTextureComplete(Texture2D texture, string tag)
    {
        // Waiters are served only when a texture arrived and the tag still has a queue.
        if (eventDictionary.ContainsKey(tag) && texture != null)
        {
            texture.wrapMode = TextureWrapMode.Clamp;

            List<Action<Texture2D>> functionList = eventDictionary[tag];
            //purge the existing events
            eventDictionary.Remove(tag);

            for (int i = 0; i < functionList.Count; ++i)
            {
                Action<Texture2D> function = functionList[i];
                // Null entries are skipped so that one of them does not stop the remaining
                // callbacks.
                if (function != null)
                {
                    function(texture);
                }
            }
        }
    }

    #region https to load texture
    /// <summary>
    /// Fetches with WWW inside a coroutine. If no texture results, the queue is dropped and none of
    /// the waiting callbacks is called.
    /// </summary>
    private static IEnumerator LoadHttpsImage(string url)
    {
        Debug.Log("Load img:" + url);
        WWW www = new WWW(url);
        yield return www;

        Texture2D texture = www.texture;
        if (texture == null)
        {
            eventDictionary.Remove(url);
        }
        else if (eventDictionary.ContainsKey(url))
        {
            texture.wrapMode = TextureWrapMode.Clamp;

            List<Action<Texture2D>> functionList = eventDictionary[url];
            //purge the existing events
            eventDictionary.Remove(url);
            for (int i = 0; i < functionList.Count; ++i)
            {
                Action<Texture2D> function = functionList[i];
                if (function != null)
                {
                    function(texture);
                }
            }
        }
    }
    #endregion
}
