using UnityEngine;

public class GameDataContentManager : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
	    
	}
	
	// Update is called once per frame
	void Update ()
    {
	    
	}

    /// <summary>
    /// Deletes every saved preference, not only debug ones.
    /// </summary>
    public void DeletePreference()
    {
        PlayerPrefs.DeleteAll();
    }

    public void DeleteCashe()
    {
        // Clears Unity's asset bundle cache, so cached bundles must be downloaded again.
        Caching.ClearCache();
    }
}
