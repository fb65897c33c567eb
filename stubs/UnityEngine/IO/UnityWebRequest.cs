// Stand-in for UnityEngine.Networking.UnityWebRequest and its download handlers (Unity engine): a real HTTP GET in the background.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        private readonly Dictionary<string, string> mHeaders = new Dictionary<string, string>();
        private HttpFetch mFetch;

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public string url { get; set; }

        public string method { get; set; }

        // Seconds; 0 waits without limit.
        public int timeout { get; set; }

        public DownloadHandler downloadHandler { get; set; }

        public static UnityWebRequest Get(string uri)
        {
            UnityWebRequest request = new UnityWebRequest(uri, "GET");
            request.downloadHandler = new DownloadHandlerBuffer();
            return request;
        }

        public void SetRequestHeader(string name, string value)
        {
            mHeaders[name] = value;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (mFetch != null)
            {
                throw new InvalidOperationException("UnityWebRequest has already been sent; its reuse is not allowed");
            }
            DownloadHandler handler = downloadHandler;
            mFetch = HttpFetch.Start(method, url, null, mHeaders, timeout, fetch =>
            {
                if (handler != null)
                {
                    handler.Receive(fetch.data);
                }
            });
            return new UnityWebRequestAsyncOperation(this);
        }

        public bool isDone
        {
            get { return mFetch != null && mFetch.done; }
        }

        public bool isNetworkError
        {
            get { return isDone && mFetch.networkError != null; }
        }

        public bool isHttpError
        {
            get { return isDone && mFetch.networkError == null && mFetch.responseCode >= 400; }
        }

        // 0 until a response came.
        public long responseCode
        {
            get { return isDone ? mFetch.responseCode : 0; }
        }

        public string error
        {
            get { return isDone ? mFetch.Error("HTTP/1.1 ") : null; }
        }

        // Aborts a request still running.
        public void Dispose()
        {
            // This only aborts the request. Unlike Unity, which by default also disposes the
            // download handler, the handler's data stays readable after Dispose.
            if (mFetch != null)
            {
                mFetch.Cancel();
            }
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request)
        {
            webRequest = request;
            mIsDone = () => request.isDone;
        }

        public UnityWebRequest webRequest { get; private set; }
    }

    public class DownloadHandler
    {
        private volatile byte[] mData;

        public byte[] data
        {
            get { return mData; }
        }

        // The body as UTF-8, without a byte order mark; null before the response came.
        public string text
        {
            get
            {
                byte[] body = mData;
                if (body == null)
                {
                    return null;
                }
                int skip = body.Length >= 3 && body[0] == 0xEF && body[1] == 0xBB && body[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(body, skip, body.Length - skip);
            }
        }

        internal void Receive(byte[] body)
        {
            mData = body;
        }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }
}
