/*
 * After _WaitTime seconds from Start, marks this GameObject's CheckStatus done if one exists.
 */
using UnityEngine;

public class MakeWait : MonoBehaviour
{

	public float _WaitTime;
	// Use this for initialization
	void Start ()
	{
		Invoke("Set",_WaitTime);
	}

	void Set()
	{
		CheckStatus aCheckStatus = GetComponent<CheckStatus>();
		if(null != aCheckStatus)
		{
			aCheckStatus.SetDoneStatus();
		}
	}
}
