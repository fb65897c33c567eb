using UnityEngine;

public class Billboard : MonoBehaviour 
{
	// Update is called once per frame
	void Update () {
        // The object turns toward the main camera each frame; this throws if no camera is tagged
        // MainCamera.
        transform.LookAt(Camera.main.transform);
    }
}
