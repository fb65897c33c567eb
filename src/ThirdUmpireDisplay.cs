/*
 * Runs the third-umpire screen sequence: PlayAnim shows the replay texture and starts the Show
 * coroutine, which moves through replay, decision-pending and OUT or NOT-OUT states, each held for
 * its inspector duration. It then hides everything, shows the logo and raises OnDone.
 * OnDecisionDone fires only when an Out or Notout result appears. Start must run first to cache
 * the animator state hashes, the Animator and the core engine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ThirdUmpireDisplay : MonoBehaviour
{
	public bool _Test;
	public DisplayType _DefaultState;
	#region Events
	public delegate void Done();
	public static event Done OnDone;
	public static event Done OnDecisionDone;
	#endregion

	#region Statetimes
	[Tooltip ("Duration of Decision pending state on screen")]
	public float _DecisionPendingStateDuration = 4;
	[Tooltip ("Duration of replay video on screen")]
	public float _ReplayStateDuration = 4;
	[Tooltip ("Duration for OUT/NOT-OUT state")]
	public float _DeicionStateDuration = 3;
	#endregion

	#region InspectorObjects
	public GameObject _OutObj;
	public GameObject _NoOutObj;
	public GameObject _AdvertOutObj;
	public GameObject _Waiting;
	public RawImage _Replay;
	public RawImage _Logo;
	#endregion
	Animator mAnimator;
	public Animator _Animator;
	CoreEngineInterfaceScript mCoreEngine;

	#region Animator State IDs
	int mStartStateID;
	int mReplayStateID;
	int mDecisionPrendingTimeStateID;
	int mOutStateID;
	int mNotOutStateID;
	#endregion



	void Start()
	{
		// Hashing the state names once lets each later Play call skip string lookup.
		mReplayStateID = Animator.StringToHash ("replay");
		mDecisionPrendingTimeStateID = Animator.StringToHash ("Waiting");
		mOutStateID = Animator.StringToHash ("OutState");
		mNotOutStateID = Animator.StringToHash ("NotOutState");
		_Waiting.SetActive (false);
		_OutObj.SetActive (false);
		_NoOutObj.SetActive (false);
		_AdvertOutObj.SetActive (false);
		_Replay.color = Color.black;
		mAnimator = GetComponent<Animator> ();
		mCoreEngine = FindObjectOfType<CoreEngineInterfaceScript> ();

	}



	void Update()
	{
	}

	void HideAll()
	{
		_OutObj.SetActive (false);
		_NoOutObj.SetActive (false);
		_AdvertOutObj.SetActive (false);
		_Waiting.SetActive (false);
		_Replay.gameObject.SetActive (false);
	}


	public void PlayAnim(DisplayType aType,float aWaitTime)
	{
		_Logo.gameObject.SetActive (false);
		_Replay.gameObject.SetActive (true);
		_Replay.color = Color.white;

		mAnimator.enabled = true;
		HideAll ();
		// HideAll just turned the replay image off, so it is switched back on here.
		_Replay.gameObject.SetActive (true);
		// With _Test set, the core engine camera is never read, so the display can play without
		// one.
		if (!_Test)
		{
			_Replay.texture = mCoreEngine.getCoreCamera ().pReplayTexture;
		}
		mAnimator.Play (mReplayStateID);
		StartCoroutine (Show (aType,aWaitTime));

	}

	/// <summary>
	/// With the default durations, OnDone fires 4 + 4 + 3 = 11 seconds after PlayAnim.
	/// </summary>
	IEnumerator Show(DisplayType aType,float decisionPrendingTime)
	{
		yield return new WaitForSeconds (_ReplayStateDuration);

		#region Pending For Decison
		HideAll ();
		_Waiting.SetActive (true);
		mAnimator.Play (mDecisionPrendingTimeStateID);
		yield return new WaitForSeconds (_DecisionPendingStateDuration);
		#endregion

		#region Show Decision
		HideAll ();
		if(aType == DisplayType.Out)
		{
			_OutObj.SetActive (true);
			mAnimator.Play (mOutStateID);
			if(OnDecisionDone != null)
				OnDecisionDone ();
		}
		else if(aType == DisplayType.Notout)
		{
			_NoOutObj.SetActive (true);
			mAnimator.Play(mNotOutStateID);
			if(OnDecisionDone != null)
				OnDecisionDone ();
		}
		yield return new WaitForSeconds (_DeicionStateDuration);
		// The animator stays off until the next PlayAnim enables it again.
		mAnimator.enabled = false;
		#endregion

		HideAll ();
		// Returns the replay image to the black idle look that Start also sets.
		_Replay.color = Color.black;
		_Logo.gameObject.SetActive (true);
		if(OnDone != null)
			OnDone ();
	}
	public enum DisplayType{Out,Notout,Advert};
}
