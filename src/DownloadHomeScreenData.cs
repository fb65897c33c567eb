using UnityEngine;

public class DownloadHomeScreenData : MonoBehaviour
{

        void Awake()
        {
    }

    // Update is called once per frame
    void Update()
    {
        // Marks the task done on the first frame, and again on every frame after.
        GetComponent<CheckStatus>()._Done  = true; 
    }
}
