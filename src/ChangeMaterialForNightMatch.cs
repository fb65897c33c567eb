/*
 * On the switch to RUNNING, for a match whose stadium scene name contains "_Night", assigns each
 * listed material to this object's skinned or plain renderer; the listener lives only while the
 * component is enabled.
 */
using UnityEngine;

public class ChangeMaterialForNightMatch : MonoBehaviour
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
			for (int i = 0; i < _List.Length; i++)
			{
				// The night test doesn't depend on i, so it passes for every entry or for none.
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
