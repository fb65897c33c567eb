using UnityEngine;

public class antiAliasing : MonoBehaviour {
	void Awake()
	{
		// Applies 4x multisample anti-aliasing when this object wakes, before its first frame
		// renders.
		QualitySettings.antiAliasing = 4;
	}
}
