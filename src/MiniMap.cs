/*
 * Places coloured icons on a UI mini-map for a set of fielders and the ball, scaling each world
 * position's x and z by ratios computed in Start. InitiateIcon fills PlayerList and then spawns
 * one prefab icon per entry in the same order, so index i links PlayerList, rectImageIconList and
 * MiniMapIconList. Each MiniMapIcon claims the next CountIcon value in its Start and then follows
 * PlayerList at that index every frame. Gameplay events show or hide the ball icon.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;		

public class MiniMap : MonoBehaviour
{
	public float _GroundHeight;
	public float _GroundWidth;
	public float _MiniMapHeight;
	public float _MiniMapWidth;
	public GameObject _PfMinimapIcon;
	public float ratioX;
	public float ratioY;
	public int CountIcon;
	List<RectTransform> rectImageIconList = new List<RectTransform>();
	List<MiniMapIcon> MiniMapIconList = new List<MiniMapIcon>();
	public List<Players> PlayerList = new List<Players>();
	GameObject BallIcon;


	[System.Serializable]
	public class Players
	{
		public Transform _Trans;
		public PlayerType _Type;
		public Vector3 GetPosition() { return _Trans.position; } 

	}
	public enum PlayerType
	{
		Bowler,
		Batsman,
		Ball
	}
	
	private static MiniMap sMiniMap;

	/// <summary>
	/// Looked up with FindObjectOfType on first access and cached, so later calls reuse the same
	/// object.
	/// </summary>
	public static MiniMap Instance
	{
		get
		{
			if (sMiniMap == null)
			{
				sMiniMap = FindObjectOfType<MiniMap>();
			}
			return sMiniMap;
		}
	}
	ss.UiGame mRefUiGame;
	// Use this for initialization
	void Start()
	{
		mRefUiGame = GetComponentInParent<ss.UiGame>();
		Ratio();
	}

	/// <summary>
	/// Every object in aListPlayer is tagged Bowler and followed through its spine bone object. The
	/// ball is appended after them, so it is the last entry this call adds. PlayerList is not
	/// cleared first.
	/// </summary>
	public void InitiateIcon(GameObject[] aListPlayer, Transform aBallTrans)
	{
		int  i = 0;
		foreach (GameObject ii in aListPlayer)
		{
			PlayerList.Add(new Players());
			PlayerList[i]._Trans = ii.transform.GetComponent<GetFielderHandBone>().GetSpineBonePositionObject().transform;
			PlayerList[i]._Type = PlayerType.Bowler;
			i++;
		}
		PlayerList.Add(new Players());
		PlayerList[i]._Trans = aBallTrans;
		PlayerList[i]._Type = PlayerType.Ball;
		i++;
		InitiateIcon();
	}

	void InitiateIcon()
	{
		int i = 0;
		foreach (Players ii in PlayerList)
		{
			// World x maps to icon x and world z to icon y. With ratioX 2, a player at x 10 lands
			// at anchored x 20.
			float X = ii._Trans.position.x * ratioX;
			float Y = ii._Trans.position.z * ratioY;
			GameObject GI = (GameObject)Instantiate(_PfMinimapIcon, this.transform);
			MiniMapIconList.Add(GI.GetComponent<MiniMapIcon>());
			RectTransform RtImage = GI.GetComponent<RectTransform>();
			rectImageIconList.Add(RtImage);
			rectImageIconList[i].anchoredPosition = new Vector2(X, Y);
			iconColor(i);
			i++;
		}
	}

	/// <summary>
	/// Bowler icons turn green and the ball icon red, and the ball icon is kept for
	/// GamePlayEventReceiver. Batsman entries match no case and keep the prefab colour.
	/// </summary>
	void iconColor(int i)
	{
		switch (PlayerList[i]._Type)
		{
			case PlayerType.Bowler:
				Image T = rectImageIconList[i].GetComponent<Image>();
				T.color = Color.green;
				break;
			case PlayerType.Ball:
				Image image = rectImageIconList[i].GetComponent<Image>();
				image.color = Color.red;
				BallIcon = rectImageIconList[i].gameObject;
				break;
		}
	}
		/// <summary>
		/// Each ratio is the map dimension over the ground dimension. Ground 100
		/// with map 200 gives 2, and ground 200 with map 100 gives 0.5. A zero dimension in the
		/// divisor yields infinity.
		/// </summary>
		void Ratio()
	{
		if (_GroundHeight < _MiniMapHeight)
		{
			ratioX = _MiniMapHeight / _GroundHeight;
		}
		else
		{
			ratioX = _MiniMapHeight / _GroundHeight;
		}

		if (_GroundWidth < _MiniMapWidth)
		{
			ratioY = _MiniMapWidth / _GroundWidth;
		}
		else
		{
			ratioY = _MiniMapWidth / _GroundWidth;
		}
	}
	/// <summary>
	/// Paired with OnDisable, so events arrive only while the component is enabled.
	/// </summary>
	public void OnEnable()
	{
		GamePlayEventBroadcasting.RegisterGamePlayEventCallback(GamePlayEventReceiver);
	}

	public void OnDisable()
	{
		GamePlayEventBroadcasting.UnRegisterGamePlayEventCallback(GamePlayEventReceiver);
	}

	/// <summary>
	/// BOWLER_READYTO_BOWL hides the ball icon, and every other event shows it again.
	/// </summary>
	public void GamePlayEventReceiver(GamePlayEventBroadcasting.Event aEvent)
	{
		switch(aEvent) 
		{
			case GamePlayEventBroadcasting.Event.BOWLER_READYTO_BOWL:
				BallIcon.SetActive(false);
				break;
			default:
				BallIcon.SetActive(true);
				break;
		}
	}
}
