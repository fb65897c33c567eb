using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using CMSUtility;
using Common;

/// <summary>
/// The game's content files (CMS). InitFileManager syncs them from the game server through
/// DownloadManager: the server's index is compared with the local one, then each checkpoint's
/// files are downloaded into the local CMS folder under persistentDataPath. GetFileData and
/// DownloadImageAsset read them back; listeners hear when a checkpoint's files are in place.
/// LoadData and SaveData keep serializable objects in files of their own.
/// </summary>
public class FileManager : MonoBehaviourSingleton<FileManager>
{
    public delegate void EventTypeFileStatus(FileDownloadCheckPoint aCheckPoint);

    /// <summary>
    /// The game server's address, ending with "/". The player sets it before the game starts.
    /// </summary>
    public static string _BaseURL;

    /// <summary>
    /// The folder segment that file URLs carry on the server. Downloads map it to the local "CMS"
    /// folder.
    /// </summary>
    public static string _GameName = "CMS";

    /// <summary>
    /// Set from the build configuration when the first scene loads. There is one game server
    /// here, so it only tells the log which content the build asked for.
    /// </summary>
    public bool _ProductionBuild;

    private const string IndexFileName = "index.cms";
    private const string LocalFolderName = "CMS";

    private static string sIndexFilePath;
    private static string sBaseBalancingPath;

    private Dictionary<FileDownloadCheckPoint, bool> mDownloadStatus = new Dictionary<FileDownloadCheckPoint, bool>();
    private EventTypeFileStatus mFileStatusEvents;
    private bool mSyncStarted;
    private bool mFileSetReady;

    /// <summary>
    /// The local copy of the server's index. Unless the player sets it, the file "index.cms" in the
    /// local CMS folder.
    /// </summary>
    public static string _IndexFilePath
    {
        get { return string.IsNullOrEmpty(sIndexFilePath) ? _baseBalancingPath + IndexFileName : sIndexFilePath; }
        set { sIndexFilePath = value; }
    }

    /// <summary>
    /// The local folder of the downloaded files, ending with a separator. Unless the player sets it,
    /// the "CMS" folder under persistentDataPath, where DownloadManager saves them.
    /// </summary>
    public static string _baseBalancingPath
    {
        get
        {
            if (string.IsNullOrEmpty(sBaseBalancingPath))
            {
                return Path.Combine(Application.persistentDataPath, LocalFolderName) + "/";
            }
            return sBaseBalancingPath;
        }
        set { sBaseBalancingPath = value; }
    }

    void Start()
    {
        // The first scene holds no other caller: the sync of the content starts here.
        if (Instance == this)
        {
            InitFileManager();
        }
    }

    /// <summary>
    /// Forgets which checkpoints are done and syncs again: the server's index is fetched and
    /// compared with the local one, and then the launch files are downloaded.
    /// </summary>
    public void InitFileManager()
    {
        mDownloadStatus.Clear();
        mFileSetReady = false;
        mSyncStarted = true;

        Directory.CreateDirectory(_baseBalancingPath);
        string indexFolder = Path.GetDirectoryName(_IndexFilePath);
        if (!string.IsNullOrEmpty(indexFolder))
        {
            Directory.CreateDirectory(indexFolder);
        }
        // DownloadManager reads the local index without checking that it exists.
        if (!File.Exists(_IndexFilePath))
        {
            File.WriteAllText(_IndexFilePath, string.Empty);
        }

        if (string.IsNullOrEmpty(_BaseURL))
        {
            Debug.LogError("FileManager: no game server address is set; only files already downloaded can be read.");
        }
        else if (!_BaseURL.EndsWith("/", StringComparison.Ordinal))
        {
            // File URLs are the address plus _GameName; downloads strip the address from them.
            _BaseURL += "/";
        }
        Debug.Log("FileManager: syncing " + (_ProductionBuild ? "production" : "development") + " content from " + _BaseURL);
        StartCoroutine(DownloadManager.StartSyncFiles(_BaseURL + IndexFileName, OnSyncFinished));
    }

    void OnSyncFinished(bool aSuccess)
    {
        Debug.Log("FileManager: the server sent no index; the local files stay as they are.");
    }

    /// <summary>
    /// The server's index has been compared with the local one: the launch files are fetched now,
    /// the other checkpoints when the game asks for them.
    /// </summary>
    public void OnHandleFileSetSuccess()
    {
        mFileSetReady = true;
        DownloadManager.Instance.StartRequireFilesDownload(FileDownloadCheckPoint.eGameLaunchCheckPoint);
    }

    /// <summary>
    /// A checkpoint's files are in place. When some were downloaded, their temporary copies take
    /// the place of the old files first; then the checkpoint counts as done and listeners hear of it.
    /// </summary>
    public void OnHanldeFileDownloadSuccess(bool aDownloaded, FileDownloadCheckPoint aCheckPoint)
    {
        if (aDownloaded)
        {
            CommitDownloadedFiles();
        }
        mDownloadStatus[aCheckPoint] = true;
        Debug.Log("FileManager: files ready for " + aCheckPoint);
        if (mFileStatusEvents != null)
        {
            mFileStatusEvents(aCheckPoint);
        }
    }

    /// <summary>
    /// DownloadManager writes each file under its name plus "@#$$@###" (or plus "temp" for a
    /// texture, kept as base64 text); this moves them to their own names.
    /// </summary>
    void CommitDownloadedFiles()
    {
        DownloadManager downloadManager = DownloadManager.Instance;
        if (downloadManager == null)
        {
            return;
        }
        foreach (string tempPath in downloadManager.tempFilePaths)
        {
            string finalPath = null;
            if (tempPath.EndsWith("@#$$@###", StringComparison.Ordinal))
            {
                finalPath = tempPath.Substring(0, tempPath.Length - "@#$$@###".Length);
            }
            else if (tempPath.EndsWith("temp", StringComparison.Ordinal))
            {
                finalPath = tempPath.Substring(0, tempPath.Length - "temp".Length);
            }
            if (finalPath != null && File.Exists(tempPath))
            {
                File.Move(tempPath, finalPath, true);
            }
        }
        downloadManager.tempFilePaths.Clear();
    }

    /// <summary>True once the checkpoint's files are in place since the last InitFileManager.</summary>
    public bool GetDownloadStatus(FileDownloadCheckPoint aCheckPoint)
    {
        bool done;
        return mDownloadStatus.TryGetValue(aCheckPoint, out done) && done;
    }

    public void RegisterFileEvents(EventTypeFileStatus aListener)
    {
        mFileStatusEvents += aListener;
    }

    public void UnRegisterFileEvents(EventTypeFileStatus aListener)
    {
        mFileStatusEvents -= aListener;
    }

    /// <summary>
    /// Reads a content file's text and hands it to aOnRead. While a sync is comparing the index,
    /// or downloading the launch files, a read waits for it. A file not downloaded yet is fetched
    /// from the game server (not kept). When it can be found nowhere the error is logged and
    /// aOnRead is not called. aData is not read: the text comes back through aOnRead. Content is
    /// shipped plain and the game holds no decoder for it, so a file marked encrypted is handed
    /// back as stored.
    /// </summary>
    public IEnumerator GetFileData(string aData, string aFileName, bool aEncrypted, Action<string> aOnRead)
    {
        while (IsSyncPendingFor(aFileName))
        {
            yield return null;
        }

        string text = null;
        string localPath = _baseBalancingPath + aFileName;
        if (File.Exists(localPath))
        {
            text = File.ReadAllText(localPath);
        }
        else if (!string.IsNullOrEmpty(_BaseURL))
        {
            WWW request = new WWW(GetServerUrl(aFileName));
            yield return request;
            if (string.IsNullOrEmpty(request.error))
            {
                text = request.text;
            }
            else
            {
                Debug.LogError("FileManager: " + aFileName + " could not be fetched: " + request.error);
            }
            request.Dispose();
        }

        if (text == null)
        {
            Debug.LogError("FileManager: content file not found: " + aFileName);
            yield break;
        }
        if (aEncrypted && IsMarkedEncrypted(aFileName))
        {
            Debug.LogWarning("FileManager: " + aFileName + " is marked encrypted, but content is read as stored.");
        }
        aOnRead(text);
    }

    /// <summary>
    /// Loads an image kept by the content sync (base64 text in the local CMS folder), or else
    /// downloads it from the game server, keeping it when aSaveLocally is set. aOnLoaded gets a
    /// texture named after the file, or null when the image can be had from neither.
    /// </summary>
    public IEnumerator DownloadImageAsset(string aFileName, bool aSaveLocally, Action<Texture> aOnLoaded)
    {
        byte[] imageBytes = null;
        string localPath = _baseBalancingPath + aFileName;
        if (File.Exists(localPath))
        {
            try
            {
                imageBytes = Convert.FromBase64String(File.ReadAllText(localPath));
            }
            catch (FormatException)
            {
                Debug.LogError("FileManager: the stored image " + aFileName + " is not readable.");
            }
        }
        else if (!string.IsNullOrEmpty(_BaseURL) && DownloadManager.Instance != null)
        {
            string downloadError = null;
            yield return DownloadManager.Instance._DownloadOnDemand(aFileName, GetServerUrl(aFileName), aSaveLocally, localPath,
                (byte[] aBytes, string aError) =>
                {
                    imageBytes = aBytes;
                    downloadError = aError;
                });
            if (!string.IsNullOrEmpty(downloadError))
            {
                imageBytes = null;
            }
        }

        if (imageBytes == null)
        {
            aOnLoaded(null);
            yield break;
        }
        Texture2D texture = new Texture2D(2, 2);
        texture.LoadImage(imageBytes);
        texture.name = aFileName;
        aOnLoaded(texture);
    }

    /// <summary>
    /// Loads an image shipped with the game (Resources, by the file name without its extension).
    /// When there is none, aOnError gets the reason (if given) and aOnLoaded is not called.
    /// </summary>
    public IEnumerator GetDefaultImage(string aFileName, Action<Texture> aOnLoaded, Action<string> aOnError)
    {
        ResourceRequest request = Resources.LoadAsync<Texture2D>(Path.GetFileNameWithoutExtension(aFileName));
        yield return request;
        Texture2D texture = request.asset as Texture2D;
        if (texture == null)
        {
            string error = "FileManager: no default image " + aFileName;
            Debug.LogError(error);
            if (aOnError != null)
            {
                aOnError(error);
            }
            yield break;
        }
        texture.name = aFileName;
        aOnLoaded(texture);
    }

    /// <summary>Reads back an object stored by SaveData under the key; null when none is stored.</summary>
    public object LoadData(string aKey)
    {
        return global::SaveData.LoadLocalFile(aKey);
    }

    /// <summary>Stores a serializable object under the key (a file in persistentDataPath).</summary>
    public void SaveData(string aKey, object aData)
    {
        global::SaveData.StoreLocalFile(aKey, aData);
    }

    /// <summary>
    /// A read waits while the index is being compared, and while the launch files are downloaded
    /// if it asks for one of them. Without a sync started, nothing is pending.
    /// </summary>
    bool IsSyncPendingFor(string aFileName)
    {
        if (!mSyncStarted)
        {
            return false;
        }
        if (!mFileSetReady)
        {
            return true;
        }
        if (GetDownloadStatus(FileDownloadCheckPoint.eGameLaunchCheckPoint))
        {
            return false;
        }
        List<string> launchFiles;
        DownloadManager downloadManager = DownloadManager.Instance;
        return downloadManager != null
            && downloadManager.FileNameHolderDic.TryGetValue(FileDownloadCheckPoint.eGameLaunchCheckPoint.ToString(), out launchFiles)
            && launchFiles.Contains(aFileName);
    }

    bool IsMarkedEncrypted(string aFileName)
    {
        DownloadManager.FileData fileData;
        DownloadManager downloadManager = DownloadManager.Instance;
        return downloadManager != null
            && downloadManager.mNameToFileData.TryGetValue(aFileName, out fileData)
            && fileData != null
            && fileData.is_encrypted;
    }

    static string GetServerUrl(string aFileName)
    {
        string address = _BaseURL.EndsWith("/", StringComparison.Ordinal) ? _BaseURL : _BaseURL + "/";
        return address + _GameName + "/" + aFileName;
    }
}
