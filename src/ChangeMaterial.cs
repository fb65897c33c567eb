/*
 * While enabled, listens for game manager state changes; once the state is RUNNING in a match
 * whose stadium scene name contains "_Night", it puts the listed materials on this object's
 * renderer.
 */
using UnityEngine;

public class ChangeMaterial : MonoBehaviour
{
	[System.Serializable]
	public class Mapping
	{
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
			// Entries apply in order, so a later one replaces an earlier one on the same renderer.
			for (int i = 0; i < _List.Length; i++)
			{
				if (ProfileManager.Instance.GetCurrPlayingMatchData()._StadiumSceneName.Contains("_Night"))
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
