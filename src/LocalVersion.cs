using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// A resource version list: the version number and, by group, every file with its size and
/// hash. The list is the text file ver.txt in the platform folder (of the streaming assets, of
/// the cache, and of the hot-update URL):
///   ver NUMBER
///   GROUP NAME SIZE HASH      (one line per file; NAME relative to the platform folder)
/// Blank lines and lines starting with # are skipped.
/// </summary>
public class LocalVersion
{
    public const string FileName = "ver.txt";

    public int ver;

    public Dictionary<string, ResGroup> groups = new Dictionary<string, ResGroup>();

    public class ResGroup
    {
        public string name;
        public Dictionary<string, ResInfo> listfiles = new Dictionary<string, ResInfo>();
    }

    /// <summary>
    /// One file of the list.
    /// </summary>
    public class ResInfo
    {
        public string group;
        public string name;
        public float size;
        public string hash;

        /// <summary>
        /// Fetches the file from the hot-update URL into the cache, reporting progress (0..1 and
        /// the file's size) while it runs; when done the local list takes the file's entry and
        /// onDone gets the file and null, or the error. Counts as a task of ResmgrNative until it
        /// ends (WaitForTaskFinish). retry: one more try after a failure.
        /// </summary>
        public void Download(Action<ResInfo, Exception> onDone, bool retry, Action<float, int> onProgress)
        {
            ResmgrNative.Instance.AddDownload(this, onDone, retry, onProgress);
        }

        /// <summary>
        /// Loads the file as a texture (from the cache when it is there, else from the streaming
        /// assets) and hands it to onLoad with the file's name.
        /// </summary>
        public void BeginLoadTexture2D(Action<Texture2D, string> onLoad)
        {
            string path = platform.platformString + "/" + name;
            string cacheFile = Path.Combine(ResmgrNative.Instance.cacheurl, path);
            string url = File.Exists(cacheFile) ? cacheFile : ResmgrNative.Instance.localurl + "/" + path;
            ResmgrNative.Instance.LoadWWW(url, name, (www, tag) =>
            {
                onLoad(www.error == null ? www.texture : null, tag);
            });
        }
    }

    public static LocalVersion Parse(string text)
    {
        LocalVersion version = new LocalVersion();
        if (string.IsNullOrEmpty(text))
        {
            return version;
        }
        foreach (string raw in text.Split('\n'))
        {
            string line = raw.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            string[] parts = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts[0] == "ver" && parts.Length > 1)
            {
                GeneralUtils.TryParseInt(parts[1], out version.ver);
            }
            else if (parts.Length >= 3)
            {
                ResInfo info = new ResInfo();
                info.group = parts[0];
                info.name = parts[1];
                info.size = GeneralUtils.ForceFloat(parts[2]);
                info.hash = parts.Length > 3 ? parts[3] : string.Empty;
                version.Set(info);
            }
        }
        return version;
    }

    public void Set(ResInfo info)
    {
        ResGroup group;
        if (!groups.TryGetValue(info.group, out group))
        {
            group = new ResGroup();
            group.name = info.group;
            groups.Add(info.group, group);
        }
        group.listfiles[info.name] = info;
    }

    public ResInfo Get(string group, string name)
    {
        ResGroup g;
        ResInfo info;
        if (groups.TryGetValue(group, out g) && g.listfiles.TryGetValue(name, out info))
        {
            return info;
        }
        return null;
    }

    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("ver ").Append(ver).Append('\n');
        foreach (ResGroup group in groups.Values)
        {
            foreach (ResInfo info in group.listfiles.Values)
            {
                sb.Append(info.group).Append(' ').Append(info.name).Append(' ').Append(info.size).Append(' ').Append(info.hash).Append('\n');
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// Writes the list to the cache (platform folder) once the given groups are up to date: the
    /// version number becomes the remote one.
    /// </summary>
    public void Save(string[] groupsDone)
    {
        if (ResmgrNative.Instance.verRemote != null)
        {
            ver = ResmgrNative.Instance.verRemote.ver;
        }
        string dir = Path.Combine(ResmgrNative.Instance.cacheurl, platform.platformString);
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, FileName), ToString());
    }
}
