using UnityEngine;

/// <summary>
/// Has no behaviour yet; attaching it has no effect.
/// </summary>
public class CoreReplayScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
