// Stand-in for the GCloud SDK's cloud file service: "uploads" keep a recorded clip in this process
// under a local url (nothing leaves the machine) and "downloads" find such a clip again; results reach
// the listeners on the next Update, as the SDK's callbacks do.
using System;
using System.Collections.Generic;

namespace GCloudSDK
{
    public class GCloudAndroid
    {
        protected IUploaderListener uploaderListener;
        protected IDownloaderListener downloaderListener;

        // Clip length in seconds by local file name, and file name by url.
        protected static readonly Dictionary<string, float> clips = new Dictionary<string, float>();
        private static readonly Dictionary<string, string> filesByUrl = new Dictionary<string, string>();
        private static int nextUrl;

        private readonly List<Action> pending = new List<Action>();

        public void SetUploaderListener(IUploaderListener listener)
        {
            uploaderListener = listener;
        }

        public void SetDownloaderListener(IDownloaderListener listener)
        {
            downloaderListener = listener;
        }

        public void UploadFile(string file)
        {
            Post(() =>
            {
                if (uploaderListener == null)
                {
                    return;
                }
                if (file == null || !clips.ContainsKey(file))
                {
                    uploaderListener.onUploadFailed(file, "file not found");
                    return;
                }
                string url = "gvoice-local/" + (++nextUrl);
                filesByUrl[url] = file;
                uploaderListener.onUploadSuccess(file, url);
            });
        }

        public void DownloadFile(string url)
        {
            Post(() =>
            {
                if (downloaderListener == null)
                {
                    return;
                }
                string file;
                if (url != null && filesByUrl.TryGetValue(url, out file))
                {
                    downloaderListener.onDownloadSuccess(url, file);
                }
                else
                {
                    downloaderListener.onDownloadFailed(url, "no voice server in this build");
                }
            });
        }

        public void DeleteAllGCloudFile()
        {
            clips.Clear();
            filesByUrl.Clear();
        }

        /// <summary>The local file of an uploaded clip's url, or null.</summary>
        protected static string FileOf(string url)
        {
            string file;
            return url != null && filesByUrl.TryGetValue(url, out file) ? file : null;
        }

        protected void Post(Action callback)
        {
            pending.Add(callback);
        }

        /// <summary>Delivers the results queued since the last call.</summary>
        protected void RunPending()
        {
            Action[] batch = pending.ToArray();
            pending.Clear();
            foreach (Action callback in batch)
            {
                callback();
            }
        }
    }
}
