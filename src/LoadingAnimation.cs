using UnityEngine;

public class LoadingAnimation : MonoBehaviour {

    private RectTransform rectTrans;
	// Use this for initialization
	void Start ()
    {
        rectTrans = GetComponent<RectTransform>();
	}
	
	// Update is called once per frame
	void Update () {
        // Spins the element clockwise at 125 degrees per second, independent of frame rate.
        Vector3 temp_Vec = rectTrans.eulerAngles;
        temp_Vec.z = temp_Vec.z - Time.deltaTime * 125f;
        rectTrans.eulerAngles = temp_Vec;
    }
}
