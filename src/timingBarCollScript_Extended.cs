/*
 * On Start, copies CoreBattingObj from the scene's CoreEngineInterfaceScript into the inherited
 * coreBattingObj field.
 */
using UnityEngine;

public class timingBarCollScript_Extended : timingBarCollScript
{
	// Use this for initialization
	public void Start ()
	{
		coreBattingObj = FindObjectOfType<CoreEngineInterfaceScript> ().CoreBattingObj;
	}
}
