/*
 * Caps the frame rate at 35 on each Awake and, when _dontDestroyOnLoad is set, keeps the first
 * instance across scene loads and destroys later duplicates.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour
{
	static DontDestroyOnLoad sInstance = null;
	[SerializeField]
	private bool _PrintFps = false;

	[SerializeField]
	bool _dontDestroyOnLoad = true;

	private void Awake()
	{
		Application.targetFrameRate = 35;
		if (_dontDestroyOnLoad)
		{
			if (sInstance)
			{
				GameObject.Destroy(gameObject);
			}
			else
			{
				sInstance = this;
				gameObject.DontDestroyOnLoad();
			}
		}
	}
}
