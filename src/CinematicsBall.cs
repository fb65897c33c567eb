/*
 * When enabled, gives this object's renderer the configured material whose ball type equals the
 * static sBallType, then sets that material's shader to a no-shadow variant if the current match's
 * stadium scene name contains "_Night".
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CinematicsBall : MonoBehaviour
{
	[Serializable]
	public struct BallTexConfig
	{
		public BALL_TYPE _Type;
		public Material _Mat;
	}

	public enum BALL_TYPE
	{
		RED,
		WHITE
	}

	[SerializeField]
	private List<BallTexConfig> _ListTexConffigs;

	public static BALL_TYPE sBallType = BALL_TYPE.RED;

	/*********************** UNITY CALLBACKS ***************************/
	void OnEnable()
	{
		SetBall(sBallType);
	}

	private void SetBall(BALL_TYPE aType)
	{
		for (int i = 0; i < _ListTexConffigs.Count; i++)
		{
			if (_ListTexConffigs[i]._Type == aType)
			{
				Renderer rend = GetComponent<Renderer>();
				// sharedMaterial is the material asset itself, so the shader change below reaches
				// every renderer that uses it.
				rend.sharedMaterial = _ListTexConffigs[i]._Mat;

				if (ProfileManager.Instance.GetCurrPlayingMatchData()._StadiumSceneName.Contains("_Night"))
				{
					rend.sharedMaterial.shader = Shader.Find("Character/CharacterSurfaceShader_NoShadow");

				}
				else
				{
					rend.sharedMaterial.shader = Shader.Find("Character/CharacterSurfaceShader");
				}
			}
		}
	}
}
