using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Threading;
using System.Security.Cryptography;
using Common;

namespace CMSUtility
{
    /// <summary>
    /// Perform the Thread safe downloading of files.
    /// </summary>
    public class DownloadManager : MonoBehaviourSingleton<DownloadManager>
    {
        /// <summary>
        /// One entry of an index, with the same shape for the remote index and the local one;
        /// entries are matched by name and compared by ver.
        /// </summary>
        [System.Serializable]
        public class FileData
        {
            [SerializeField]
            public string name;

            [SerializeField]
            public float ver;

            [SerializeField]
            public string url;

            [SerializeField]
            public uint size;

            /// <summary>
            /// Checked in _DownloadFileThread against "Texture" and "merge" to choose how the
            /// downloaded bytes are written; any other value is saved as raw bytes under a suffixed
            /// name.
            /// </summary>
            [SerializeField]
            public string type; // Texture or not

            [SerializeField]
            public string fullpath;

            [SerializeField]
            public bool is_encrypted;
        }

        /// <summary>
        /// Working copy of the local index: it starts from the local file in _mStartSync, is
        /// updated as each download succeeds and is written back by ReWriteIndexFile.
        /// </summary>
        private List<FileData> indexData;
        /// <summary>
        /// Asked in _mStartSync whether syncing may go on; when CheckVersion returns false no
        /// checkpoint lists are built.
        /// </summary>
        public ForceUpdateCheck _ForceUpdate;
        /// <summary>
        /// Queue shared by every download coroutine of the current checkpoint. _StartDownload
        /// assigns the checkpoint list itself here, so taking items off it also empties that list.
        /// </summary>
        private List<FileData> toDownload;
        public int maxDownloadQ = 3;
        /// <summary>
        /// Maps a checkpoint's enum name to the file names that belong to it; filled once by
        /// FillFileNameHolderList and read by AddInDownloadList.
        /// </summary>
        public Dictionary<string, List<string>> FileNameHolderDic = new Dictionary<string, List<string>>();
        /// <summary>
        /// Files pending download for each checkpoint, cleared and rebuilt by every SetFiles call.
        /// </summary>
        private List<FileData> mFilesInitialLaunchRelated = new List<FileData>();
        private List<FileData> mFilesEventModeRelated = new List<FileData>();
        private List<FileData> mFilesLegendaryModeRelated = new List<FileData>();
        private List<FileData> mFilesBallPhysicsRelated = new List<FileData>();
        /// <summary>
        /// Name lookup of every local index entry plus each file downloaded since; GetFullPath
        /// resolves only names present here.
        /// </summary>
        public Dictionary<string, FileData> mNameToFileData = new Dictionary<string, FileData>();
        public string indexText = string.Empty;
        private delCallbacks _OnFinished;
        /// <summary>
        /// Size of the list handed to StartDownload, used as the progress total and as the target
        /// that filesDownloaded must reach.
        /// </summary>
        private int _toDownloadCount;
        private static string mStatus = string.Empty;
        /// <summary>
        /// Counts every finished attempt, failed ones included, and is reset to zero when it equals
        /// _toDownloadCount.
        /// </summary>
        public int filesDownloaded;
        /// <summary>
        /// Paths written under temporary names by _DownloadFileThread for raw and texture files.
        /// </summary>
        public List<string> tempFilePaths = new List<string>();
        public static string persistentDataPath => Application.persistentDataPath;

        /// <summary>
        /// The early return makes the table fill only once, so a second sync does not call
        /// Dictionary.Add with existing keys, which would throw. A name that is under no checkpoint
        /// is never queued by AddInDownloadList.
        /// </summary>
        void FillFileNameHolderList()
        {
            if (FileNameHolderDic.Count > 0)
                return;
            
            {
                List<string> msgList = new List<string>();
                msgList.Add("Badwords.txt");
                msgList.Add("LoadingTips.txt");
                msgList.Add("NotificationData.json");
                msgList.Add("Txt_CommonKey.csv");
                msgList.Add("Txt_EventMode_DataKey.csv");
                msgList.Add("Txt_LegendaryMode_EventDataKey.csv");
                msgList.Add("Txt_LegendaryMode_MatchDataKey.csv");
                msgList.Add("Txt_IPLStadium_DataKey.csv");
                msgList.Add("LegendaryMode_MatchData.json");
                msgList.Add("EventMode_PlayerCricketerData.json");
                msgList.Add("CricketerStamina.json");
                msgList.Add("GlobalData.json");
                msgList.Add("EventMode_GlobalData.json");
                msgList.Add("LevelUpData.json");
                msgList.Add("LegendaryMode_TeamData.json");
                msgList.Add("Legendary_SetOfMatchesData.json");
                msgList.Add("StoreData.json");
                msgList.Add("Offline_CricketerData.json");
                msgList.Add("Offline_FixtureData.json");
                msgList.Add("Offline_TeamData.json");
                msgList.Add("SeasonModeData.json");
                msgList.Add("TipData.json");
                // The key is the enum's ToString, which is the same form AddInDownloadList uses
                // for its lookup.
                this.FileNameHolderDic.Add(FileDownloadCheckPoint.eGameLaunchCheckPoint.ToString(), msgList);
            }

            {
                List<string> msgList = new List<string>();
                msgList.Add("AIScoreCalculationData.json");
                msgList.Add("DynamicMatchSummary.json");
                msgList.Add("EventMode_OpponentCricketerData.json");
                msgList.Add("EventMode_OpponentTeamData.json");
                msgList.Add("RunRateMatchSummary.json");
                this.FileNameHolderDic.Add(FileDownloadCheckPoint.eEventModeCheckPoint.ToString(), msgList);
            }

            {
                List<string> msgList = new List<string>();
                msgList.Add("Legendary_EventDB.json");
                msgList.Add("LegendaryLose_Reputation.json");
                msgList.Add("LegendaryMode_CricketerData.json");
                msgList.Add("LegendaryWin_Reputation.json");
                this.FileNameHolderDic.Add(FileDownloadCheckPoint.eLegendaryModeCheckPoint.ToString(), msgList);
            }

            {
                List<string> msgList = new List<string>();
                msgList.Add("BallData.json");
                msgList.Add("BallDataLefty.json");
                msgList.Add("BallDataRighty.json");
                msgList.Add("BatZonePower.json");
                msgList.Add("BowlingBucketData.json");
                msgList.Add("FieldingPresetData.json");
                msgList.Add("AdvertsData.json");
                this.FileNameHolderDic.Add(FileDownloadCheckPoint.eBallPhysicsCheckPoint.ToString(), msgList);
            }
        }

        /// <summary>
        /// Attempt to download the latest index.cms file for comparision later.
        /// </summary>
        public static IEnumerator StartSyncFiles(string url, delCallbacks onFinished)
        {
            // The callback is stored on the singleton first, so ParseVersionData can call it when
            // the remote index turns out to be empty.
            MonoBehaviourSingleton<DownloadManager>.Instance._OnFinished = onFinished;
            mStatus = "Getting Latest File..";
            yield return new WaitForSeconds(1f);
            string json = string.Empty;
            using (WWW www = new WWW(url))
            {
                yield return www;
                // On a network error json stays empty, and _mStartSync treats that as having no
                // remote index.
                if (!string.IsNullOrEmpty(www.error))
                {
                    Debug.Log(www.error);
                }
                else
                {
                    json = www.text;
                    try
                    {
                        // The parsed result is discarded; this parse only tests the text, and text
                        // that throws is replaced by an empty string before ParseVersionData sees
                        // it.
                        var data = JsonHelper.FromJson<FileData>(json);
                    }
                    catch (Exception)
                    {
                        json = string.Empty;
                    }
                }
            }

            MonoBehaviourSingleton<DownloadManager>.Instance._mStartSync(json);

            yield return new WaitForSeconds(0f);
        }

        /// <summary>
        /// The name table is filled before SetFiles runs, because AddInDownloadList looks up every
        /// checkpoint key in it.
        /// </summary>
        public void _mStartSync(string json)
        {
            FillFileNameHolderList();
            mStatus = "Veryfing files..";
            // An empty json makes ParseVersionData call _OnFinished(true) and return an empty
            // list, which leads to the final else branch.
            var remoteFiles = ParseVersionData(json, true);
            // File.ReadAllText throws when the file is missing, so the index file at
            // FileManager._IndexFilePath must exist before a sync.
            var localFiles = CheckLocalFiles();
            if (localFiles.Count > 0)
            {
                indexData = new List<FileData>(localFiles);
            }
            else
            {
                indexData = new List<FileData>();
            }

            if (remoteFiles != null && remoteFiles.Count > 0)
            {
                // The first remote entry counts as the version record only when its name is
                // exactly "Version"; its ver is stored under REQ_VERSION before CheckVersion is
                // asked.
                if (string.CompareOrdinal("Version", remoteFiles[0].name) == 0)
                {
                    PlayerPrefsPlus.SetFloat("REQ_VERSION", remoteFiles[0].ver);
                }

                // When the check fails, no lists are built and FileManager is not notified.
                if (_ForceUpdate.CheckVersion())
                {
                    SetFiles(remoteFiles, localFiles);
                    FileManager.Instance.OnHandleFileSetSuccess();
                    mStatus = "Downloading files..";
                } else {
                Debug.Log("Force update required..");
                }
            }
            else
            {
                // With no remote entries, FileManager is notified at once and the checkpoint lists
                // keep whatever they already held.
                FileManager.Instance.OnHandleFileSetSuccess();
            }
        }

        /// <summary>
        /// An empty list reports at once with false, and a non-empty one reports true later from
        /// UpdateProgress. The lists come from SetFiles, so a call before any sync finds them
        /// empty.
        /// </summary>
        public void StartRequireFilesDownload(FileDownloadCheckPoint checkPoint)
        {
        switch (checkPoint)
        {
            case FileDownloadCheckPoint.eGameLaunchCheckPoint:
                if (this.mFilesInitialLaunchRelated.Count > 0)
                {
                    StartDownload(this.mFilesInitialLaunchRelated, checkPoint);
                }
                else
                {
                    FileManager.Instance.OnHanldeFileDownloadSuccess(false, checkPoint);
                }
                break;
            case FileDownloadCheckPoint.eEventModeCheckPoint:
                if (this.mFilesEventModeRelated.Count > 0)
                {
                    StartDownload(this.mFilesEventModeRelated, checkPoint);
                }
                else
                {
                    FileManager.Instance.OnHanldeFileDownloadSuccess(false, checkPoint);
                }
                break;
            case FileDownloadCheckPoint.eLegendaryModeCheckPoint:
                if (this.mFilesLegendaryModeRelated.Count > 0)
                {
                    StartDownload(this.mFilesLegendaryModeRelated, checkPoint);
                }
                else
                {
                    FileManager.Instance.OnHanldeFileDownloadSuccess(false, checkPoint);
                }
                break;
            case FileDownloadCheckPoint.eBallPhysicsCheckPoint:
                if (this.mFilesBallPhysicsRelated.Count > 0)
                {
                    StartDownload(this.mFilesBallPhysicsRelated, checkPoint);
                }
                else
                {
                    FileManager.Instance.OnHanldeFileDownloadSuccess(false, checkPoint);
                }
                break;
            }
        }

        /// <summary>
        /// Read the .cms file and use it as a reference to populate a List of
        /// FileData.
        /// </summary>
        /// <returns>The version data.</returns>
        /// <param name="jsonData">Data.</param>
        public List<FileData> ParseVersionData(string jsonData, bool is_remote)
        {
            // On empty input it logs, invokes _OnFinished(true) if one is set, and returns an
            // empty list instead of parsing.
            var list = new List<FileData>();
            if (string.IsNullOrEmpty(jsonData))
            {
                Debug.Log("No files to download, aborting.");
                if (_OnFinished != null)
                {
                    _OnFinished(true);
                }

                return list;
            }

            // The entries are copied into a List so SetFiles can index and sort them in place.
            var files = JsonHelper.FromJson<FileData>(jsonData);
            foreach (var file in files)
            {
                list.Add(file);
            }

            return list;
        }

        public List<FileData> CheckLocalFiles()
        {
            var list = new List<FileData>();
            var source = File.ReadAllText(FileManager._IndexFilePath);
            if (string.IsNullOrEmpty(source))
            {
                return list;
            }

            var files = JsonHelper.FromJson<FileData>(source);
            foreach (var file in files)
            {
                list.Add(file);
            }

            return list;
        }

        /// <summary>
        /// Serializes indexData and overwrites the index file; an empty serialization leaves the
        /// existing file untouched.
        /// </summary>
        public void ReWriteIndexFile()
        {
            var source = JsonHelper.ToJson(indexData.ToArray());
            Debug.Log("<color=red><b>New index file:  " + source + "</b></color>");
            if (!string.IsNullOrEmpty(source))
            {
                File.WriteAllText(FileManager._IndexFilePath, source);
            }
        }

        /// <summary>
        /// Returns the file's MD5 as 32 lowercase hex characters, or an empty string for a null or
        /// empty path or a missing file. The file is hashed in 4096-byte blocks, so it is never
        /// held in memory whole.
        /// </summary>
        public static string Md5Sum(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return string.Empty;
            }

            if (!File.Exists(path))
            {
                return string.Empty;
            }

            var text = string.Empty;
            using (var binaryReader = new BinaryReader(File.Open(path, FileMode.Open)))
            {
                using (var mD = MD5.Create())
                {
                    var array = new byte[4096];
                    int num;
                    while ((num = binaryReader.Read(array, 0, array.Length)) > 0)
                    {
                        mD.TransformBlock(array, 0, num, null, 0);
                    }

                    // Finishing with a zero-length final block completes the hash, so mD.Hash can
                    // be read.
                    mD.TransformFinalBlock(array, 0, 0);
                    var hash = mD.Hash;
                    for (var i = 0; i < hash.Length; i++)
                    {
                        // Each byte becomes two hex digits: 10 gives "a", which is padded to "0a",
                        // and 255 gives "ff".
                        text += Convert.ToString(hash[i], 16).PadLeft(2, '0');
                    }
                }
            }

            return text.PadLeft(32, '0');
        }

        public static string GetFileData(string path, string relativeName)
        {
            var text = File.ReadAllText(path);
            return text;
        }

        public static byte[] GetFileDataBinary(string path, string relativeName)
        {
            var array = File.ReadAllBytes(path);
            return array;
        }

        /// <summary>
        /// Returns a full system path for what is being asked for that should 
        /// match the system path used when downloading the files.
        /// </summary>
        public static string GetFullPath(string name)
        {
            // A path comes back only for a name in mNameToFileData with a non-null entry; any
            // other name, "Version" included after SetFiles, gives null.
            FileData fileData;
            if (MonoBehaviourSingleton<DownloadManager>.Instance.mNameToFileData.TryGetValue(name, out fileData) && fileData != null)
            {
                return FileManager._baseBalancingPath + name;
            }

            return null;
        }

        public string GetUUID()
        {
            var deviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;
            return deviceUniqueIdentifier;
        }

        /// <summary>
        /// The actual loop that determines of files need updating.
        /// WARNING: if the index.cms file changes this could break horribly.
        /// </summary>
        public void SetFiles(List<FileData> remoteFiles, List<FileData> localFiles)
        {
            // Before sorting, the first entries of both lists are taken as the version record.
            // With no local index the remote one is copied into indexData; otherwise indexData[0]
            // takes the newer remote ver when the names match. remoteFiles must not be empty here.
            if (localFiles.Count == 0)
            {
                this.indexData.Add(remoteFiles[0]);
            }
            else if (remoteFiles[0].ver > localFiles[0].ver
                && string.Compare(remoteFiles[0].name, localFiles[0].name) == 0)
            {
                this.indexData[0].ver = remoteFiles[0].ver;
            }

            // Both lists are sorted by name so the loop below can walk them once, side by side,
            // like a merge.
            if (remoteFiles.Count > 0)
            {
                remoteFiles.Sort((FileData x, FileData y) => { return string.Compare(x.name, y.name); });
            }

            if (localFiles.Count > 0)
            {
                localFiles.Sort((FileData x, FileData y) => { return string.Compare(x.name, y.name); });
            }

            int i = 0;
            int j = 0;
            mFilesInitialLaunchRelated.Clear();
            mFilesEventModeRelated.Clear();
            mFilesLegendaryModeRelated.Clear();
            mFilesBallPhysicsRelated.Clear();
            mNameToFileData.Clear();
            // Trace with remote [A v2, B v1, D v1] and local [A v1, B v1, C v1]. A is newer, so it
            // is queued and only j moves. B is then past A, so i moves. B and B match with equal
            // ver, so both move. D is past C, so i moves. Local is exhausted, so D is queued. A
            // and D are queued.
            while (j < remoteFiles.Count)
            {
                // A remote ver that is equal or lower is skipped, so files are never downgraded.
                if (j < remoteFiles.Count && i < localFiles.Count && remoteFiles[j].name == localFiles[i].name)
                {
                    if (remoteFiles[j].ver <= localFiles[i].ver)
                    {
                        i++;
                        j++;
                    }
                    else
                    {

                        // The version record is never queued for download, whatever its ver.
                        if (String.CompareOrdinal(remoteFiles[j].name, "Version") != 0)
                        {
                            AddInDownloadList(remoteFiles[j]);
                        }
                        j++;
                    }
                }
                else if (i < localFiles.Count && string.Compare(remoteFiles[j].name, localFiles[i].name) > 0)
                {
                    i++;
                }
                else
                {
                    // The remote name sorts before the local one, or local entries are used up, so
                    // this file is absent locally and is queued.
                    if (string.CompareOrdinal(remoteFiles[j].name, "Version") != 0)
                    {
                        AddInDownloadList(remoteFiles[j]);
                    }
                    j++;
                }
            }

            // The lookup is rebuilt from local entries only; downloads replace these values as
            // files arrive.
            foreach (var item in localFiles)
            {
                if (!mNameToFileData.ContainsKey(item.name))
                {
                    mNameToFileData.Add(item.name, item);
                }
            }

            // Removing the version record keeps GetFullPath from resolving it as a file.
            if (mNameToFileData.ContainsKey("Version"))
            {
                mNameToFileData.Remove("Version");
            }
        }

        /// <summary>
        /// Checkpoints are scanned by enum value from 0 to count-1, and each must have a table key,
        /// or the dictionary lookup throws KeyNotFoundException. A name found in no table is
        /// dropped.
        /// </summary>
        void AddInDownloadList(FileData aFileData)
        {
            var count = System.Enum.GetValues(typeof(FileDownloadCheckPoint)).Length;
            for (int i = 0; i < count; i++)
            {
                FileDownloadCheckPoint fileCheckPoint = (FileDownloadCheckPoint)i;
                List<string> filesHolder = FileNameHolderDic[fileCheckPoint.ToString()];
                for (int j = 0; j < filesHolder.Count; j++)
                {
                    if (String.CompareOrdinal(aFileData.name, filesHolder[j]) == 0)
                    {
                        switch (fileCheckPoint)
                        {
                            case FileDownloadCheckPoint.eGameLaunchCheckPoint:
                                mFilesInitialLaunchRelated.Add(aFileData);
                                break;
                            case FileDownloadCheckPoint.eEventModeCheckPoint:
                                this.mFilesEventModeRelated.Add(aFileData);
                                break;
                            case FileDownloadCheckPoint.eLegendaryModeCheckPoint:
                                this.mFilesLegendaryModeRelated.Add(aFileData);
                                break;
                            case FileDownloadCheckPoint.eBallPhysicsCheckPoint:
                                this.mFilesBallPhysicsRelated.Add(aFileData);
                                break;
                            default:
                                break;
                        }
                        // Returning after the first match queues a name listed under two
                        // checkpoints only once.
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Start downloading files from a list.
        /// The list of "toDownload" is global and when a download completes it
        /// starts another one in the same method as needed. This allows a maximum
        /// number of downloads to be running.
        /// </summary>
        /// <param name="files">Files.</param>
        public void StartDownload(List<FileData> files, FileDownloadCheckPoint aCheckPoint)
        {
            // The total is set before the coroutine starts, because UpdateProgress compares
            // filesDownloaded against it.
            this._toDownloadCount = files.Count;
            StartCoroutine(this._StartDownload(files, files.Count, aCheckPoint));
        }

        public static string Status => mStatus;

        public void UpdateProgress(FileDownloadCheckPoint aCheckPoint)
        {
            // The done count is the total minus what is still queued; with 5 files and 2 queued
            // the text reads "Downloading 3/5". Completion instead uses filesDownloaded, which
            // also counts failed attempts.
            mStatus = "Downloading " + (_toDownloadCount - this.toDownload.Count) + "/" + _toDownloadCount;
            if (filesDownloaded == _toDownloadCount)
            {
                mStatus = "Completed";

                MonoBehaviourSingleton<DownloadManager>.Instance.ReWriteIndexFile();
                FileManager.Instance.OnHanldeFileDownloadSuccess(true, aCheckPoint);
                filesDownloaded = 0;
            }
        }

        private string createPath(FileData fd)
        {
            // Strips the base URL, swaps the game name for "CMS" and removes the file name,
            // keeping the folder part. For example, _BaseURL + _GameName + "/json/BallData.json"
            // named BallData.json becomes "CMS/json/" under persistentDataPath.
            string url = fd.url;
            url = url.Replace(FileManager._BaseURL, string.Empty);
            url = url.Replace(FileManager._GameName, "CMS");
            url = url.Replace(fd.name, string.Empty);
            var savePath = Path.Combine(Application.persistentDataPath, url);
            // A result that resolves outside persistentDataPath, for example through ".."
            // segments, gives null.
            if (!IsUnderPersistentDataPath(savePath))
            {
                return null;
            }
            return savePath;
        }

        private static bool IsUnderPersistentDataPath(string path)
        {
            char[] separators = { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
            // Both paths are resolved with GetFullPath, which removes ".." segments, and end in
            // one separator. That way ".../app" cannot match ".../appX/file" by a plain prefix.
            string basePath = Path.GetFullPath(Application.persistentDataPath).TrimEnd(separators) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path).TrimEnd(separators) + Path.DirectorySeparatorChar;
            return fullPath.StartsWith(basePath, StringComparison.Ordinal);
        }

        private string createPath(string aName, string aUrl)
        {
            // Removes every occurrence of the name from the given path, which leaves the folder
            // part for a path ending in that name.
            string url = aUrl;
            url = url.Replace(aName, string.Empty);
            return url;
        }

        /// <summary>
        /// The actual downloading thread.
        /// This will continue to function until there are no more files to 
        /// download in the toDownload list.
        /// </summary>
        private IEnumerator _DownloadFileThread(List<FileData> fdList, FileDownloadCheckPoint aCheckPoint)
        {
            FileData fd = null;
            lock (this.toDownload)
            {
                if (this.toDownload.Count != 0)
                {
                    fd = this.toDownload[0];
                    this.toDownload.RemoveAt(0);
                }
            }

            if (fd != null)
            {
                do
                {
                    var newClient = new WWW(fd.url);
                    Debug.Log("<color=green><b>Downloading from " + fd.url + "</b></color>");
                    while (!newClient.isDone)
                    {
                        yield return null;
                    }

                    yield return newClient;
                    string savePath = null;
                    // On an error nothing is written or indexed, but filesDownloaded still
                    // increases so the checkpoint can complete.
                    if (newClient.error != null)
                    {
                        Debug.Log("<color=blue><b>   >>>>>>>>>>>>>>>>>>>>>" + newClient.error + fd.url);
                    }
                    else if ((savePath = this.createPath(fd)) == null || !IsUnderPersistentDataPath(savePath + fd.name))
                    {
                        // Both the target folder and the full file path must resolve under
                        // persistentDataPath, or the file is skipped.
                        Debug.Log("Invalid save location for " + fd.name + " " + fd.url);
                    }
                    else
                    {
                        var directoryInfo = System.IO.Directory.CreateDirectory(savePath);
                        directoryInfo.Create();
                        var localFilePath = savePath + fd.name;
                        // "Texture" content is stored as Base64 text with a "temp" suffix. "merge"
                        // content is appended to the existing file. Any other type is stored as
                        // raw bytes under a suffixed name.
                        if (String.Compare(fd.type, "Texture") != 0)
                        {
                            if (String.CompareOrdinal(fd.type, "merge") != 0)
                            {
                                localFilePath = localFilePath + "@#$$@###";
                                System.IO.File.WriteAllBytes(localFilePath, newClient.bytes);
                                tempFilePaths.Add(localFilePath);
                            }
                            else
                            {
                                // A missing merge target is first seeded from
                                // FileManager.GetFileData; the wait lasts until its callback
                                // delivers non-empty text.
                                if (!System.IO.File.Exists(localFilePath))
                                {
                                    string text = null;
                                    StartCoroutine(FileManager.Instance.GetFileData(
                                        string.Empty,
                                        fd.name,
                                        false,
                                        s =>
                                        {
                                            text = s;
                                        }
                                        ));
                                    yield return new WaitUntil(() => !string.IsNullOrEmpty(text));

                                    File.Create(localFilePath).Dispose();
                                    File.WriteAllText(localFilePath, text);
                                }
                                // The downloaded text is appended after a newline, so repeated
                                // merges keep growing the file.
                                File.AppendAllText(localFilePath, "\n" + newClient.text);
                            }
                        }
                        else
                        {
                            localFilePath = localFilePath + "temp";
                            System.IO.File.WriteAllText(localFilePath, ImageToString(newClient.bytes));
                            tempFilePaths.Add(localFilePath);
                        }

                        // The indexData entry with the same name takes the downloaded ver, or the
                        // entry is appended when absent; with duplicate names the last match is
                        // updated.
                        var count = this.indexData.Count;
                        bool containsFile = false;
                        int localIndex = -1;
                        for (int i = 0; i < count; i++)
                        {
                            if (String.CompareOrdinal(this.indexData[i].name, fd.name) == 0)
                            {
                                containsFile = true;
                                localIndex = i;
                            }
                        }

                        if (containsFile)
                        {
                            this.indexData[localIndex].ver = fd.ver;
                        }
                        else
                        {
                            this.indexData.Add(fd);
                        }

                        // The lookup now points at the downloaded entry, so GetFullPath resolves
                        // it.
                        if (!mNameToFileData.ContainsKey(fd.name))
                        {
                            mNameToFileData.Add(fd.name, fd);
                        }
                        else
                        {
                            mNameToFileData[fd.name] = fd;
                        }

                        if (fdList.Contains(fd))
                        {
                            fdList.Remove(fd);
                        }
                    }

                    // Counted whether or not the download succeeded.
                    this.filesDownloaded++;
                    newClient.Dispose();
                    fd = null;
                    lock (this.toDownload)
                    {
                        if (this.toDownload.Count != 0)
                        {
                            fd = this.toDownload[0];
                            this.toDownload.RemoveAt(0);
                        }
                    }

                    // UpdateProgress runs after each file, and whichever coroutine brings
                    // filesDownloaded to the total triggers the index rewrite and the success
                    // report.
                    yield return new WaitForSeconds(0.5f);
                    this.UpdateProgress(aCheckPoint);
                } while (fd != null);
            }

            yield return new WaitForSeconds(0f);
        }

        public delegate void deleOnAssetBundleLoaded(AssetBundle assetBundle);

        /// <summary>
        /// The success call passes the bytes with an empty error string, and a failure passes null
        /// bytes with the error text.
        /// </summary>
        public delegate void delAssetDownloadCallback(byte[] t, string error);

        /// <summary>
        /// Invoked with true by ParseVersionData when there is no remote index.
        /// </summary>
        public delegate void delCallbacks(bool succ);

        /// <summary>
        /// On failure the callback gets null and the error. Without saving it gets the raw bytes.
        /// With saving, the bytes are first written as Base64 text to the folder left after
        /// removing aName from savePath.
        /// </summary>
        internal IEnumerator _DownloadOnDemand(string aName, string aURL, bool aSaveLocally, string savePath, delAssetDownloadCallback aOnFinished)
        {
            var newClient = new WWW(aURL);
            while (!newClient.isDone)
            {
                yield return null;
            }

            yield return newClient;
            if (newClient.error != null)
            {
                Debug.Log(newClient.error + aURL);
                aOnFinished(null, newClient.error);
                yield break;
            }

            if (!aSaveLocally)
            {
                aOnFinished(newClient.bytes, string.Empty);
                yield break;
            }

            // The folder is taken from savePath with the name removed, and the file is then
            // written at that folder plus "/" plus aName.
            var savePath1 = this.createPath(aName, savePath);
            var directoryInfo = System.IO.Directory.CreateDirectory(savePath1);
            directoryInfo.Create();
            System.IO.File.WriteAllText(savePath1 + "/" + aName, this.ImageToString(newClient.bytes));
            aOnFinished(newClient.bytes, string.Empty);
        }

        private string ImageToString(byte[] imgBytes)
        {
            // Base64 turns binary image data into text that can be written with WriteAllText.
            var stringValue = Convert.ToBase64String(imgBytes);
            return stringValue;
        }

        private string WriteFromStreamingAssets(string fileName)
        {
            // Returns the text delivered by FileManager.GetFileData's callback, looping until it
            // is non-empty.
            string text = null;
            StartCoroutine(FileManager.Instance.GetFileData(
                string.Empty,
                fileName,
                false,
                s =>
                {
                    text = s;
                }
                ));

            while (string.IsNullOrEmpty(text))
            {
            }

            return text;
        }

        /// <summary>
        /// This extra layer makes sure a maximum number of downloads are downloading at the
        /// same time and that all the files are processed correctly.
        /// </summary>
        private IEnumerator _StartDownload(List<FileData> fdList, int aFileCount, FileDownloadCheckPoint aCheckPoint)
        {
            int i = 0;
            // The queue becomes the checkpoint list itself, so download coroutines consume it
            // directly.
            this.toDownload = fdList;
            // With no files, the total is set to zero and UpdateProgress runs once. Because
            // filesDownloaded 0 equals 0, that run completes the checkpoint at once.
            if (aFileCount == 0)
            {
                _toDownloadCount = 0;
                this.UpdateProgress(aCheckPoint);
            }
            else
            {
                // Starts exactly maxDownloadQ coroutines even for fewer files; with 3 and 2 files,
                // the third finds the queue empty and ends without downloading.
                while (i != this.maxDownloadQ)
                {
                    StartCoroutine(this._DownloadFileThread(fdList, aCheckPoint));
                    i++;
                }
            }

            yield return new WaitForSeconds(0f);
        }
    }
}
