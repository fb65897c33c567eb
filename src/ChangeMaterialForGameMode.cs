/*
 * While enabled, listens for game manager state changes; when the state is RUNNING, it puts the
 * material mapped to the current game mode on this object's skinned or plain renderer.
 */
using UnityEngine;

public class ChangeMaterialForGameMode : MonoBehaviour
{
	[System.Serializable]
	public class Mapping
	{
		public GameMode _Mode;

		public Material _Material;
		public bool _Skinned;
	}

	public Mapping[] _List;

	private void OnEnable()
	{
		GameManager.RegisterGameManagerStateChangeCallBack(GameManagerStateChange);
	}

	private void OnDisable()
	{
		GameManager.UnRegisterGameManagerStateChangeCallBack(GameManagerStateChange);
	}

	void GameManagerStateChange(GameManagerStates aState)
	{
		if (aState == GameManagerStates.RUNNING)
		{
			for (int i = 0; i < _List.Length; i++)
			{
				// Entries for other modes are skipped; with two entries for the current mode, the
				// later one wins.
				if (_List[i]._Mode == ProfileManager.Instance.GetCurrGameMode())
				{
					if (_List[i]._Skinned)
					{
						GetComponent<SkinnedMeshRenderer>().material = _List[i]._Material;
					}
					else
					{
						GetComponent<Renderer>().material = _List[i]._Material;
					}
				}
			}
		}
	}
}
