/*
 * Each time the component is enabled, puts the material mapped to the current game mode on this
 * object's renderer, reading the mode from ProfileManager at that moment rather than waiting for a
 * state change.
 */
using UnityEngine;

public class ChangeMtrlForMode : MonoBehaviour
{
	[System.Serializable]
	public class Mapping
	{
		public GameMode _Mode;
		public Material _Material;
		public bool _Skinned;
	}

	public Mapping[] _List;

	void OnEnable()
	{
		for (int i = 0; i < _List.Length; i++)
		{
			if (_List[i]._Mode == ProfileManager.Instance.GetCurrGameMode())
			{
				if (_List[i]._Skinned)
				{
					GetComponent<SkinnedMeshRenderer>().material = _List[i]._Material;
				}
				else
				{
					// Plain renderers get sharedMaterial, which changes the asset reference that
					// every renderer using it sees, while skinned ones get material, a
					// per-renderer instance.
					GetComponent<Renderer>().sharedMaterial = _List[i]._Material;
				}
			}
		}

	}

	void OnDisable()
	{

	}

	void Update()
	{
	}

	void GameManagerStateChange(GameManagerStates aState)
	{
		if (aState == GameManagerStates.RUNNING)
		{
			for (int i = 0; i < _List.Length; i++)
			{
				if (_List[i]._Mode == ProfileManager.Instance.GetCurrGameMode())
				{
					if (_List[i]._Skinned)
					{
						GetComponent<SkinnedMeshRenderer>().material = _List[i]._Material;
					}
					else
					{
						GetComponent<Renderer>().sharedMaterial = _List[i]._Material;
					}
				}
			}
		}
	}
}
