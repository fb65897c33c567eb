/*
 * Keeps the first VR camera alive across scene loads as a static instance and caches its Camera
 * component. A later copy only logs an error and is left in place.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class VRMainCamera : MonoBehaviour
{
    public Camera mVRCameraComponent;
    public static VRMainCamera mVRInstance;
    public GameObject restartQuickPlayCanvas;
    public GvrPointerInputModule gvrEventSystem;

    void OnEnable ()
    {
    }

    void Awake()
    {
        if (null == mVRInstance)
        {
            mVRInstance = this;
            mVRCameraComponent = GetComponent<Camera>();
            DontDestroyOnLoad(mVRInstance.gameObject);
        }
        else
        {
            Debug.LogError("There can't be two VR-Camera");
        }
    }

    void Start()
    {
    }
}
