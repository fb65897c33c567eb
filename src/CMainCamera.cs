/*
 * Keeps the first CMainCamera as a static instance that survives scene loads and caches its Camera
 * component, so other code can reach or toggle the main camera statically; later instances only
 * log an error.
 */
using UnityEngine;

public class CMainCamera : MonoBehaviour
{
    private Camera mCameraComponent;

    private static CMainCamera mInstance;

	public static CMainCamera pInstance
    {
        get
        {
            return mInstance;
        }
    }

    public static Camera Cam
    {
        get
        {
            // Throws if read before any instance has run Awake.
            return mInstance.mCameraComponent;
        }
    }

    public void DeActivate()
    {
        mCameraComponent.enabled = false;
    }	

    public void Activate()
    {
        mCameraComponent.enabled = true;
    }	

    void Awake()
    {
        if (null == mInstance)
        {
            mInstance = this;
            mCameraComponent = GetComponent<Camera>();
            DontDestroyOnLoad(mInstance.gameObject);
        }
        else
        {
            Debug.LogError("There can't be two CMainCamera");
        }
    }		
	
}
