// Stand-in for Unity's UnityEngine.WWW (engine not available here): a GET through the
// UnityWebRequest stand-in, yielded from coroutines until done. error is null until done; after a
// failed connection text is "" and bytes empty; after an HTTP error both hold the answer.
using System;
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly UnityWebRequest uwr;
        public WWW(string url) { uwr = UnityWebRequest.Get(url); uwr.SendWebRequest(); }

        public string url => uwr.url;
        public bool isDone => uwr.isDone;
        public override bool keepWaiting => !uwr.isDone;
        public string error => uwr.error;
        public float progress => uwr.isDone ? 1 : Mathf.Max(0, uwr.downloadProgress);
        public int bytesDownloaded => (int)uwr.downloadedBytes;
        bool Ready()
        {
            if (!uwr.isDone) { Debug.LogError("You are trying to load data from a www stream which has not completed the download yet."); return false; }
            return !uwr.isNetworkError;
        }
        public byte[] bytes => Ready() ? uwr.downloadHandler.data : new byte[0];
        public string text => Ready() ? uwr.downloadHandler.text : "";
        public void Dispose() => uwr.Dispose();
    }
}
