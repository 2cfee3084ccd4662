using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Resource access and hot update. Files come from the streaming assets (localurl) or, once
/// fetched by a hot update, from the cache (cacheurl), each under the platform folder. Loads run
/// through WWW and are finished from Update, which Main calls every frame.
/// BeginInit reads the local version list (LocalVersion, ver.txt; the cache's copy first); with
/// hot update off it ends at once with that list, with it on it also fetches the list at the
/// hot-update URL, and GetNeedDownloadRes then gives the files whose hash differs.
/// </summary>
public class ResmgrNative
{
    private static ResmgrNative instance;

    public static ResmgrNative Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ResmgrNative();
            }
            return instance;
        }
    }

    private class Load
    {
        public WWW www;
        public string tag;
        public Action<WWW, string> onDone;
    }

    private class DownloadTask
    {
        public LocalVersion.ResInfo info;
        public Action<LocalVersion.ResInfo, Exception> onDone;
        public bool retry;
        public Action<float, int> onProgress;
        public WWW www;
    }

    private List<Load> loads = new List<Load>();
    private List<DownloadTask> waiting = new List<DownloadTask>();
    private List<DownloadTask> running = new List<DownloadTask>();
    private Action onTasksFinish;
    private string updateUrl;
    private int maxTasks = 1;

    public LocalVersion verLocal;
    public LocalVersion verRemote;

    /// <summary>
    /// Progress of each running download by file name (0..1).
    /// </summary>
    public Dictionary<string, float> taskState = new Dictionary<string, float>();

    public float InitVersionProgress { get; private set; }

    public string localurl
    {
        get { return Application.streamingAssetsPath; }
    }

    public string cacheurl
    {
        get { return Application.persistentDataPath; }
    }

    /// <summary>
    /// url: where the hot update's platform folder lies; groups: the version-list groups wanted;
    /// taskCount: downloads run at the same time.
    /// </summary>
    public void BeginInit(string url, Action<Exception> onDone, string[] groups, int taskCount)
    {
        updateUrl = url;
        maxTasks = Math.Max(1, taskCount);
        InitVersionProgress = 0f;
        verLocal = ReadLocalVersion();
        if (!Global.isOpenHotUpdate)
        {
            verRemote = verLocal;
            InitVersionProgress = 1f;
            onDone(null);
            return;
        }
        LoadWWW(UpdateFileUrl(LocalVersion.FileName), LocalVersion.FileName, (www, tag) =>
        {
            InitVersionProgress = 1f;
            if (www.error != null)
            {
                onDone(new Exception("version list: " + www.error));
                return;
            }
            verRemote = LocalVersion.Parse(www.text);
            onDone(null);
        });
    }

    private LocalVersion ReadLocalVersion()
    {
        string relative = Path.Combine(platform.platformString, LocalVersion.FileName);
        string cacheFile = Path.Combine(cacheurl, relative);
        string localFile = Path.Combine(localurl, relative);
        if (File.Exists(cacheFile))
        {
            return LocalVersion.Parse(File.ReadAllText(cacheFile));
        }
        if (File.Exists(localFile))
        {
            return LocalVersion.Parse(File.ReadAllText(localFile));
        }
        return new LocalVersion();
    }

    private string UpdateFileUrl(string name)
    {
        return updateUrl.TrimEnd('/') + "/" + platform.platformString + "/" + name;
    }

    /// <summary>
    /// The files of the given groups in the remote list that the local list lacks or has with
    /// another hash.
    /// </summary>
    public List<LocalVersion.ResInfo> GetNeedDownloadRes(string[] groups)
    {
        List<LocalVersion.ResInfo> list = new List<LocalVersion.ResInfo>();
        if (verRemote == null)
        {
            return list;
        }
        foreach (string group in groups)
        {
            LocalVersion.ResGroup remoteGroup;
            if (!verRemote.groups.TryGetValue(group, out remoteGroup))
            {
                continue;
            }
            foreach (LocalVersion.ResInfo info in remoteGroup.listfiles.Values)
            {
                LocalVersion.ResInfo local = verLocal.Get(group, info.name);
                if (local == null || local.hash != info.hash)
                {
                    list.Add(info);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Runs onFinish once no download is waiting or running.
    /// </summary>
    public void WaitForTaskFinish(Action onFinish)
    {
        onTasksFinish = onFinish;
    }

    internal void AddDownload(LocalVersion.ResInfo info, Action<LocalVersion.ResInfo, Exception> onDone, bool retry, Action<float, int> onProgress)
    {
        DownloadTask task = new DownloadTask();
        task.info = info;
        task.onDone = onDone;
        task.retry = retry;
        task.onProgress = onProgress;
        waiting.Add(task);
    }

    internal void LoadWWW(string url, string tag, Action<WWW, string> onDone)
    {
        Load load = new Load();
        load.www = new WWW(url);
        load.tag = tag;
        load.onDone = onDone;
        loads.Add(load);
    }

    /// <summary>
    /// path: relative to the streaming assets, e.g. "Android/Conf/item.bytes"; the finished
    /// WWW (error set when the file is missing) goes to onLoad with tag.
    /// </summary>
    public void LoadFromStreamingAssets(string path, string tag, Action<WWW, string> onLoad)
    {
        LoadWWW(localurl + "/" + path, tag, onLoad);
    }

    public void LoadAssetBundleFromCache(string path, string tag, Action<AssetBundle, string> onLoad)
    {
        LoadWWW(Path.Combine(cacheurl, path), tag, (www, t) =>
        {
            onLoad(www.error == null ? www.assetBundle : null, t);
        });
    }

    public void LoadBytesFromCache(string path, string tag, Action<byte[], string> onLoad)
    {
        LoadWWW(Path.Combine(cacheurl, path), tag, (www, t) =>
        {
            onLoad(www.error == null ? www.bytes : null, t);
        });
    }

    public void LoadStringFromCache(string path, string tag, Action<string, string> onLoad)
    {
        LoadWWW(Path.Combine(cacheurl, path), tag, (www, t) =>
        {
            onLoad(www.error == null ? www.text : null, t);
        });
    }

    public void Update()
    {
        if (loads.Count > 0)
        {
            Load[] current = loads.ToArray();
            foreach (Load load in current)
            {
                if (load.www.isDone)
                {
                    loads.Remove(load);
                    load.onDone(load.www, load.tag);
                }
            }
        }
        UpdateDownloads();
    }

    private void UpdateDownloads()
    {
        while (running.Count < maxTasks && waiting.Count > 0)
        {
            DownloadTask task = waiting[0];
            waiting.RemoveAt(0);
            task.www = new WWW(UpdateFileUrl(task.info.name));
            running.Add(task);
        }
        foreach (DownloadTask task in running.ToArray())
        {
            taskState[task.info.name] = task.www.progress;
            if (task.onProgress != null)
            {
                task.onProgress(task.www.progress, (int)task.info.size);
            }
            if (!task.www.isDone)
            {
                continue;
            }
            running.Remove(task);
            if (task.www.error != null)
            {
                if (task.retry)
                {
                    task.retry = false;
                    waiting.Add(task);
                    continue;
                }
                task.onDone(task.info, new Exception(task.info.name + ": " + task.www.error));
                continue;
            }
            string file = Path.Combine(cacheurl, platform.platformString + "/" + task.info.name);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file, task.www.bytes);
            verLocal.Set(task.info);
            task.onDone(task.info, null);
        }
        if (onTasksFinish != null && running.Count == 0 && waiting.Count == 0)
        {
            Action finish = onTasksFinish;
            onTasksFinish = null;
            finish();
        }
    }
}
