using UnityEngine;
using UnityEngine.UI;

public class timingBarCollScript : MonoBehaviour {
    public GameObject coreBattingObj;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Triggers that arrive while the needle is not moving are ignored, so only a running
        // timing bar can register a hit.
        if (!coreBattingObj.GetComponent<CoreBattingScript>().getNeedleMoveStatus()) {
            return;
        }
        if (other.name == "perfect")
        {

                        
        }
    }
}   
