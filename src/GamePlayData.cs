/*
 * Scene-persistent singleton holding the gameplay parameter asset. Start parses both field preset
 * assets, and GetShotData picks the Telrelia shot data in LEGEND mode and the other shot data
 * otherwise.
 */
using UnityEngine;

public class GamePlayData : MonoBehaviour
{
	public static GamePlayData Instance;

	public GamePlayParams _GamePlayParams;

	void Awake()
	{
		if (null == Instance)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	void Start()
	{
		_GamePlayParams._FieldPresets.Init();
		_GamePlayParams._LegendaryFieldPresets.Init();
	}

	public ShotSelectionData GetShotData()
	{
		if(ProfileManager.Instance.GetCurrGameMode() == GameMode.LEGEND)
		{
			return _GamePlayParams._TelreliaShotData;
		}

		return _GamePlayParams._OtherShotData;
	}
}
