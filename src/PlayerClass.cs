using UnityEngine;
using UnityEngine.UI;

public class PlayerClass : MonoBehaviour
{
    private static PlayerClass mPlayerClassInstance;

    void Awake()
    {
        // The first instance survives scene loads; later copies are left alive and do not replace
        // it.
        if (null == mPlayerClassInstance)
        {
            mPlayerClassInstance = this;
            DontDestroyOnLoad(mPlayerClassInstance.gameObject);
        }
    }

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update ()
    {
    }
}
