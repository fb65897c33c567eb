// Stand-in for the game's content server: a small HTTP server on 127.0.0.1 serving cms/ files, their index (index.cms) and getTimestamp.php.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>
    /// Serves, under BaseUrl (http://127.0.0.1:PORT/):
    ///   getTimestamp.php         the current Unix time in seconds (plain text digits); any path ending so
    ///   index.cms                the content index that CMSUtility.DownloadManager.StartSyncFiles reads
    ///   GameName/RELPATH, RELPATH  the file RELPATH under the content root
    /// The index is JSON in the shape the game's JsonHelper reads: {"Items":[FileData...]}, a
    /// "Version" entry first, then one entry per file (name = path relative to the content root,
    /// ver, url = BaseUrl + GameName + "/" + name, size, type, fullpath, is_encrypted).
    /// Versions come from an optional versions.json in the content root ({"name": number, ...,
    /// "Version": number}); a file it does not name has version 1.
    /// </summary>
    public sealed class GameServerStandIn : IDisposable
    {
        public const string IndexPath = "index.cms";
        public const string TimestampPath = "getTimestamp.php";
        public const string VersionsFileName = "versions.json";

        HttpListener mListener;
        Task mLoop;
        string mContentRoot;

        /// <summary>
        /// The folder segment that file URLs in the index carry (FileManager._GameName must match
        /// it: the game maps it to its local "CMS" folder). Files are served with and without it.
        /// </summary>
        public string GameName { get; set; } = "CMS";

        /// <summary>http://127.0.0.1:PORT/ (ends with "/"); null until started.</summary>
        public string BaseUrl { get; private set; }

        /// <summary>The port listened on; 0 until started.</summary>
        public int Port { get; private set; }

        /// <summary>The full path of the content root being served.</summary>
        public string ContentRoot
        {
            get { return mContentRoot; }
        }

        /// <summary>BaseUrl + "index.cms": the URL to hand to DownloadManager.StartSyncFiles.</summary>
        public string IndexUrl
        {
            get { return BaseUrl == null ? null : BaseUrl + IndexPath; }
        }

        /// <summary>BaseUrl + "getTimestamp.php".</summary>
        public string TimestampUrl
        {
            get { return BaseUrl == null ? null : BaseUrl + TimestampPath; }
        }

        /// <summary>
        /// Starts serving contentRoot on 127.0.0.1:port (0 = any free port).
        /// </summary>
        public void Start(string contentRoot, int port = 0)
        {
            if (mListener != null)
            {
                throw new InvalidOperationException("The game server stand-in is already started.");
            }
            if (string.IsNullOrEmpty(contentRoot))
            {
                throw new ArgumentException("A content root is needed.", nameof(contentRoot));
            }
            mContentRoot = Path.GetFullPath(contentRoot);
            if (!Directory.Exists(mContentRoot))
            {
                throw new DirectoryNotFoundException("Content root not found: " + mContentRoot);
            }

            int attempts = port == 0 ? 10 : 1;
            for (int i = 0; ; i++)
            {
                int candidate = port == 0 ? FreePort() : port;
                HttpListener listener = new HttpListener();
                listener.Prefixes.Add("http://127.0.0.1:" + candidate.ToString(CultureInfo.InvariantCulture) + "/");
                try
                {
                    listener.Start();
                }
                catch (HttpListenerException)
                {
                    listener.Close();
                    if (i + 1 >= attempts)
                    {
                        throw;
                    }
                    continue;
                }
                mListener = listener;
                Port = candidate;
                break;
            }
            BaseUrl = "http://127.0.0.1:" + Port.ToString(CultureInfo.InvariantCulture) + "/";
            HttpListener running = mListener;
            mLoop = Task.Run(() => AcceptLoop(running));
        }

        /// <summary>Stops serving. Safe to call more than once.</summary>
        public void Stop()
        {
            HttpListener listener = mListener;
            mListener = null;
            if (listener == null)
            {
                return;
            }
            try
            {
                listener.Stop();
                listener.Close();
            }
            catch (ObjectDisposedException)
            {
            }
            try
            {
                if (mLoop != null)
                {
                    mLoop.Wait(2000);
                }
            }
            catch (AggregateException)
            {
            }
            mLoop = null;
            BaseUrl = null;
            Port = 0;
        }

        public void Dispose()
        {
            Stop();
        }

        /// <summary>The index JSON as served now (built from the files under the content root).</summary>
        public string BuildIndex()
        {
            string baseUrl = BaseUrl ?? string.Empty;
            Dictionary<string, float> versions = ReadVersions();
            JArray items = new JArray();

            float indexVersion;
            if (!versions.TryGetValue("Version", out indexVersion))
            {
                indexVersion = 1f;
            }
            items.Add(Entry("Version", indexVersion, baseUrl + IndexPath, 0, "Version", string.Empty));

            List<string> names = new List<string>();
            foreach (string file in Directory.EnumerateFiles(mContentRoot, "*", SearchOption.AllDirectories))
            {
                string relative = Path.GetRelativePath(mContentRoot, file).Replace(Path.DirectorySeparatorChar, '/');
                if (IsHidden(relative) || string.Equals(relative, VersionsFileName, StringComparison.Ordinal))
                {
                    continue;
                }
                names.Add(relative);
            }
            names.Sort(StringComparer.Ordinal);

            foreach (string name in names)
            {
                float version;
                if (!versions.TryGetValue(name, out version))
                {
                    version = 1f;
                }
                long size = new FileInfo(Path.Combine(mContentRoot, name)).Length;
                items.Add(Entry(name, version, baseUrl + GameName + "/" + name, size, TypeOf(name), name));
            }

            JObject root = new JObject();
            root["Items"] = items;
            return root.ToString(Formatting.None);
        }

        static JObject Entry(string name, float version, string url, long size, string type, string fullpath)
        {
            JObject entry = new JObject();
            entry["name"] = name;
            entry["ver"] = version;
            entry["url"] = url;
            entry["size"] = size;
            entry["type"] = type;
            entry["fullpath"] = fullpath;
            entry["is_encrypted"] = false;
            return entry;
        }

        static string TypeOf(string name)
        {
            string ext = Path.GetExtension(name).ToLowerInvariant();
            if (ext == ".png" || ext == ".jpg" || ext == ".jpeg")
            {
                return "Texture";
            }
            return "Text";
        }

        static bool IsHidden(string relative)
        {
            foreach (string part in relative.Split('/'))
            {
                if (part.StartsWith(".", StringComparison.Ordinal))
                {
                    return true;
                }
            }
            return false;
        }

        Dictionary<string, float> ReadVersions()
        {
            Dictionary<string, float> versions = new Dictionary<string, float>(StringComparer.Ordinal);
            string path = Path.Combine(mContentRoot, VersionsFileName);
            if (!File.Exists(path))
            {
                return versions;
            }
            JObject data = JObject.Parse(File.ReadAllText(path));
            foreach (KeyValuePair<string, JToken> pair in data)
            {
                versions[pair.Key] = pair.Value.Value<float>();
            }
            return versions;
        }

        static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        async Task AcceptLoop(HttpListener listener)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync().ConfigureAwait(false);
                }
                catch (HttpListenerException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                catch (InvalidOperationException)
                {
                    return;
                }
                _ = Task.Run(() => Handle(context));
            }
        }

        void Handle(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            try
            {
                string method = context.Request.HttpMethod;
                if (method != "GET" && method != "HEAD" && method != "POST")
                {
                    Send(context, 405, "text/plain", Encoding.UTF8.GetBytes("method not allowed"));
                    return;
                }

                string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/');
                if (path == TimestampPath || path.EndsWith("/" + TimestampPath, StringComparison.Ordinal))
                {
                    string now = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString(CultureInfo.InvariantCulture);
                    Send(context, 200, "text/plain", Encoding.ASCII.GetBytes(now));
                    return;
                }
                if (path == IndexPath || path == GameName + "/" + IndexPath)
                {
                    Send(context, 200, "application/json", Encoding.UTF8.GetBytes(BuildIndex()));
                    return;
                }

                string file = ResolveFile(path);
                if (file == null && !string.IsNullOrEmpty(GameName) && path.StartsWith(GameName + "/", StringComparison.Ordinal))
                {
                    file = ResolveFile(path.Substring(GameName.Length + 1));
                }
                if (file == null)
                {
                    Send(context, 404, "text/plain", Encoding.UTF8.GetBytes("not found: /" + path));
                    return;
                }
                Send(context, 200, ContentType(file), File.ReadAllBytes(file));
            }
            catch (Exception e)
            {
                try
                {
                    Send(context, 500, "text/plain", Encoding.UTF8.GetBytes(e.Message));
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                try
                {
                    response.Close();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>The file for a relative path, or null when missing, hidden or outside the content root.</summary>
        string ResolveFile(string relative)
        {
            if (string.IsNullOrEmpty(relative) || IsHidden(relative))
            {
                return null;
            }
            string full = Path.GetFullPath(Path.Combine(mContentRoot, relative));
            string root = mContentRoot.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            if (!full.StartsWith(root, StringComparison.Ordinal) || !File.Exists(full))
            {
                return null;
            }
            return full;
        }

        static string ContentType(string file)
        {
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".json":
                    return "application/json";
                case ".txt":
                case ".csv":
                    return "text/plain; charset=utf-8";
                case ".png":
                    return "image/png";
                case ".jpg":
                case ".jpeg":
                    return "image/jpeg";
                default:
                    return "application/octet-stream";
            }
        }

        static void Send(HttpListenerContext context, int status, string contentType, byte[] body)
        {
            HttpListenerResponse response = context.Response;
            response.StatusCode = status;
            response.ContentType = contentType;
            response.ContentLength64 = body.Length;
            if (context.Request.HttpMethod != "HEAD")
            {
                response.OutputStream.Write(body, 0, body.Length);
            }
        }
    }
}
