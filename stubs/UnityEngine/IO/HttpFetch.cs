// Stand-in for the download machinery behind Unity's WWW and UnityWebRequest (Unity engine): one real HTTP request, or a file:// read, on a background task.
// So that game time does not race the network, a request is seen as done from the frame after it started: the first look in a
// later frame waits (in real time) for the response.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    internal sealed class HttpFetch
    {
        private static readonly HttpClient sClient = new HttpClient(new SocketsHttpHandler { UseProxy = false })
        {
            Timeout = Timeout.InfiniteTimeSpan,
        };

        private const int DefaultTimeoutSeconds = 100;

        private readonly CancellationTokenSource mCancel = new CancellationTokenSource();
        private readonly ManualResetEventSlim mDoneEvent = new ManualResetEventSlim(false);
        private readonly int mStartFrame = Time.frameCount;
        private volatile bool mDone;
        private volatile bool mAborted;
        private int mTimeoutSeconds = DefaultTimeoutSeconds;

        // Read only once done.
        public long responseCode;
        public string reasonPhrase;
        public byte[] data = new byte[0];
        // Set when no response came (bad URL, no connection, timeout, abort); HTTP error codes leave it null.
        public string networkError;

        // Done as the game sees it: never in the frame the request started, and in any later frame once the response is in.
        public bool done
        {
            get
            {
                if (Time.frameCount == mStartFrame)
                {
                    return false;
                }
                if (!mDone)
                {
                    mDoneEvent.Wait(TimeSpan.FromSeconds(mTimeoutSeconds + 1));
                }
                return mDone;
            }
        }

        // The error text: the network error, or the status for an HTTP error code (prefix "HTTP/1.1 " for UnityWebRequest), else null.
        public string Error(string statusPrefix)
        {
            if (networkError != null)
            {
                return networkError;
            }
            return responseCode >= 400 ? statusPrefix + responseCode + " " + reasonPhrase : null;
        }

        // onDone runs on the background task before done turns true. timeoutSeconds 0 means the default (100 s).
        public static HttpFetch Start(string method, string url, byte[] body, IDictionary<string, string> headers, int timeoutSeconds, Action<HttpFetch> onDone)
        {
            HttpFetch fetch = new HttpFetch();
            if (timeoutSeconds > 0)
            {
                fetch.mTimeoutSeconds = timeoutSeconds;
            }
            Dictionary<string, string> headerCopy = headers == null ? null : new Dictionary<string, string>(headers);
            Task.Run(async () =>
            {
                try
                {
                    await fetch.Run(method, url, body, headerCopy);
                }
                catch (Exception e)
                {
                    fetch.Fail(e.Message);
                }
                if (onDone != null)
                {
                    try
                    {
                        onDone(fetch);
                    }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine("HttpFetch: " + e);
                    }
                }
                fetch.mDone = true;
                fetch.mDoneEvent.Set();
            });
            return fetch;
        }

        public void Cancel()
        {
            if (!mDone)
            {
                mAborted = true;
                mCancel.Cancel();
            }
        }

        private async Task Run(string method, string url, byte[] body, Dictionary<string, string> headers)
        {
            Uri uri;
            if (string.IsNullOrEmpty(url) || !Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                Fail("Malformed URL");
                return;
            }
            if (uri.IsFile)
            {
                ReadFile(uri.LocalPath);
                return;
            }
            if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)
            {
                Fail("Unsupported Protocol");
                return;
            }
            mCancel.CancelAfter(TimeSpan.FromSeconds(mTimeoutSeconds));
            using (HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(method), uri))
            {
                if (body != null)
                {
                    request.Content = new ByteArrayContent(body);
                }
                if (headers != null)
                {
                    foreach (KeyValuePair<string, string> header in headers)
                    {
                        if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value) && request.Content != null)
                        {
                            request.Content.Headers.Remove(header.Key);
                            request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                        }
                    }
                }
                try
                {
                    using (HttpResponseMessage response = await sClient.SendAsync(request, mCancel.Token))
                    {
                        data = await response.Content.ReadAsByteArrayAsync(mCancel.Token);
                        responseCode = (long)response.StatusCode;
                        reasonPhrase = response.ReasonPhrase;
                    }
                }
                catch (OperationCanceledException)
                {
                    Fail(mAborted ? "Request aborted" : "Request timeout");
                }
                catch (HttpRequestException e)
                {
                    SocketException socket = e.InnerException as SocketException;
                    if (socket != null && socket.SocketErrorCode == SocketError.HostNotFound)
                    {
                        Fail("Cannot resolve destination host");
                    }
                    else
                    {
                        Fail("Cannot connect to destination host");
                    }
                }
            }
        }

        private void ReadFile(string path)
        {
            if (!File.Exists(path))
            {
                Fail("Cannot connect to destination host");
                return;
            }
            data = File.ReadAllBytes(path);
            responseCode = 200;
            reasonPhrase = "OK";
        }

        private void Fail(string message)
        {
            data = new byte[0];
            responseCode = 0;
            networkError = message;
        }
    }
}
