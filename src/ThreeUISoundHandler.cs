using UnityEngine;

public class ThreeUISoundHandler : MonoBehaviour {

	// Inspector Assigned 

	[SerializeField]
	private 
	SoundManager.UISOUND  _MainSoundName; // Sound to be played on click

	/// <summary>
	/// Unity calls this only when the press and release land on the same collider.
	/// </summary>
	void OnMouseUpAsButton()
	{
		SoundManager.Instance.PlayUISound(_MainSoundName);
	}
}
