using UnityEngine;

// Class description
// Multiplayer PreMatch Processing
public class MultiplayerCreateGame : MonoBehaviour {
    public int index;
	public static MultiplayerCreateGame instance;

	// Use this for initialization
	void Awake () {
		// The last instance to wake becomes the static instance, with no check for an earlier one.
		instance = this;
	}

    public void SetData()
    {
        TP();
    }

    void TP()
    {
    }
    /// END
}
