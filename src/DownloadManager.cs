using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The asset bundles of the game. Setup reads the bundle list, the text file bundles.txt in the
/// platform folder (the cache's copy after a hot update, else the streaming assets'):
///   NAME          a bundle, named as the code loads it (screen, grid or resource id), without
///                 the ".assetBundle" suffix
///   NAME keep     a shared bundle loaded at Setup and kept loaded (the ones others depend on)
/// Blank lines and lines starting with # are skipped. ConfigLoaded turns true once the list is
/// read and the kept bundles are loaded. A bundle's file is PLATFORM/NAME.assetBundle (it need
/// not be shipped: the list is what says a bundle exists); it is loaded on first request and
/// unloaded by DisposeWWW unless Main keeps it cached.
/// </summary>
public class DownloadManager
{
    public const string ListFile = "bundles.txt";

    private static DownloadManager instance;

    public static DownloadManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new DownloadManager();
            }
            return instance;
        }
    }

    private HashSet<string> bundleDict = new HashSet<string>();
    private HashSet<string> keepList = new HashSet<string>();
    private Dictionary<string, AssetBundle> loaded = new Dictionary<string, AssetBundle>();

    public bool ConfigLoaded { get; private set; }

    public void Setup()
    {
        ConfigLoaded = false;
        string path = platform.platformString + "/" + ListFile;
        if (AssetUtil.CheckCacheFileExists(ListFile))
        {
            ResmgrNative.Instance.LoadStringFromCache(path, ListFile, (text, tag) => OnListLoaded(text));
        }
        else
        {
            ResmgrNative.Instance.LoadFromStreamingAssets(path, ListFile, (www, tag) =>
            {
                if (www.error != null)
                {
                    Debug.LogError("bundle list: " + www.error);
                }
                OnListLoaded(www.error == null ? www.text : null);
            });
        }
    }

    private void OnListLoaded(string text)
    {
        bundleDict.Clear();
        keepList.Clear();
        if (text != null)
        {
            foreach (string raw in text.Split('\n'))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                string[] parts = line.Split(new char[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
                bundleDict.Add(parts[0]);
                if (parts.Length > 1 && parts[1] == "keep")
                {
                    keepList.Add(parts[0]);
                }
            }
        }
        foreach (string name in keepList)
        {
            LoadBundle(name);
        }
        ConfigLoaded = true;
    }

    private static string StripSuffix(string name)
    {
        if (name != null && name.EndsWith(AssetUtil.abSuffix))
        {
            return name.Substring(0, name.Length - AssetUtil.abSuffix.Length);
        }
        return name;
    }

    private AssetBundle LoadBundle(string name)
    {
        AssetBundle bundle;
        if (loaded.TryGetValue(name, out bundle))
        {
            return bundle;
        }
        string file = name + AssetUtil.abSuffix;
        string path = AssetUtil.CheckCacheFileExists(file)
            ? Path.Combine(AssetUtil.CacheUrl, platform.platformString + "/" + file)
            : AssetUtil.LocalUrl + "/" + platform.platformString + "/" + file;
        // The list says which bundles exist; the bundle is made from its file's bytes, none when
        // the file is not shipped (the engine's bundles are blank placeholders either way).
        bundle = AssetBundle.CreateFromMemoryImmediate(File.Exists(path) ? File.ReadAllBytes(path) : new byte[0]);
        loaded[name] = bundle;
        return bundle;
    }

    /// <summary>
    /// Whether the bundle list has name (without suffix).
    /// </summary>
    public bool CheckResInBundleDict(string name)
    {
        return name != null && bundleDict.Contains(name);
    }

    /// <summary>
    /// Loads the bundle (name with suffix) if the list has it; done after at least one frame.
    /// </summary>
    public IEnumerator WaitDownload(string name)
    {
        string key = StripSuffix(name);
        if (!loaded.ContainsKey(key) && bundleDict.Contains(key))
        {
            LoadBundle(key);
        }
        yield return null;
    }

    /// <summary>
    /// The loaded bundle (name with suffix), or null.
    /// </summary>
    public AssetBundle GetWWW(string name)
    {
        AssetBundle bundle;
        loaded.TryGetValue(StripSuffix(name), out bundle);
        return bundle;
    }

    /// <summary>
    /// The bundle (name without suffix) loaded at once, or null when the list lacks it.
    /// </summary>
    public AssetBundle TryGetBundle(string name)
    {
        return CheckResInBundleDict(name) ? LoadBundle(name) : null;
    }

    /// <summary>
    /// Unloads the bundle (objects made from it stay) unless it is kept or Main caches it.
    /// </summary>
    public void DisposeWWW(string name)
    {
        string key = StripSuffix(name);
        AssetBundle bundle;
        if (keepList.Contains(key) || !loaded.TryGetValue(key, out bundle))
        {
            return;
        }
        if (Main.Instance != null && !Main.Instance.CheckDestroyWWW(key))
        {
            return;
        }
        loaded.Remove(key);
        bundle.Unload(false);
    }
}
