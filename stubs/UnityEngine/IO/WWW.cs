// Stand-in for UnityEngine.WWW (Unity engine, legacy): a real HTTP GET (or file:// read) in the background; coroutines wait on it until isDone.
using System;
using System.Net;
using System.Text;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private readonly HttpFetch mFetch;
        private string mText;

        public WWW(string url)
        {
            mFetch = HttpFetch.Start("GET", url, null, null, 0, null);
        }

        public override bool keepWaiting
        {
            get { return !mFetch.done; }
        }

        public bool isDone
        {
            get { return mFetch.done; }
        }

        // Null while downloading and after a success; the status line for an HTTP error.
        public string error
        {
            get { return mFetch.done ? mFetch.Error(string.Empty) : null; }
        }

        public byte[] bytes
        {
            get { return mFetch.done ? mFetch.data : new byte[0]; }
        }

        // UTF-8 text of the response body, without a byte order mark; empty until done.
        public string text
        {
            get
            {
                if (!mFetch.done)
                {
                    return string.Empty;
                }
                if (mText == null)
                {
                    byte[] data = mFetch.data;
                    int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                    mText = Encoding.UTF8.GetString(data, skip, data.Length - skip);
                }
                return mText;
            }
        }

        public void Dispose()
        {
            mFetch.Cancel();
        }

        // Form encoding: a space becomes '+', other reserved characters %XX (UTF-8).
        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }
    }
}
