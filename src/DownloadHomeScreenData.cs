using UnityEngine;
using CMSUtility;

public class DownloadHomeScreenData : MonoBehaviour
{
    private bool mFileDownloadSuccess;

        void Awake()
        {
        // The home screen's own content, its legend journey files, is fetched while the loading
        // screen is up; when the files are already present the handler runs at once.
        if (!FileManager.Instance.GetDownloadStatus(FileDownloadCheckPoint.eLegendaryModeCheckPoint))
        {
            FileManager.Instance.RegisterFileEvents(HandleFileDownloadSuccess);
            DownloadManager.Instance.StartRequireFilesDownload(FileDownloadCheckPoint.eLegendaryModeCheckPoint);
        }
        else
        {
            HandleFileDownloadSuccess(FileDownloadCheckPoint.eLegendaryModeCheckPoint);
        }
    }

    void HandleFileDownloadSuccess(FileDownloadCheckPoint aCheckPoint)
    {
        if (aCheckPoint == FileDownloadCheckPoint.eLegendaryModeCheckPoint)
        {
            FileManager.Instance.UnRegisterFileEvents(HandleFileDownloadSuccess);
            mFileDownloadSuccess = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Marks the task done once the files are in place, and again on every frame after.
        if (mFileDownloadSuccess)
        {
            GetComponent<CheckStatus>()._Done = true;
        }
    }
}
