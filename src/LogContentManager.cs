using UnityEngine;

/// <summary>
/// Placeholder for the logger tab panel.
/// </summary>
public class LogContentManager : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
	    
	}
	
	// Update is called once per frame
	void Update ()
    {
	    
	}
}
