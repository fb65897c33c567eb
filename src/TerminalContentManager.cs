using UnityEngine;

/// <summary>
/// Placeholder for the terminal tab panel.
/// </summary>
public class TerminalContentManager : MonoBehaviour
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
