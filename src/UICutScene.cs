/*
 * Runs the bowler entry cut scene on a canvas drawn by the VR main camera. PlayerEntryCard
 * announces a named bowler's entry with the camera list and stores the name. PlayerCardExit
 * announces the exit only while that name is stored, then clears it. The skip button notifies its
 * own listeners.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Lean;
using System;

public class UICutScene : MonoBehaviour
{
	public Camera _CutscenCamera;
	public GameObject _ParentCard1;
	public GameObject _ParentCard2;
	public UIBowlerEntryDisplay _Dropdown;
	public GameObject _SkipIntroButton;
	public LeanTweenType _EntryType;
	public LeanTweenType _ExitType;

	private float mPosX = 80f;
	private string mBowlerName;

	public static UnityAction<List<Camera>> OnBowlerEntry;
	public static UnityAction OnBowlerExit;

	private UIBowlerEntryDisplay dropdownDisplay;
	List<Camera> cams = new List<Camera>();

	// Use this for initialization
	void Awake()
	{
		GetCams();
	}

	void GetCams()
	{
		cams = new List<Camera>();
		// Needs the VRManager instance and its camera handler to exist by Awake.
		GetComponent<Canvas>().worldCamera = VRManager.pVRManagerInstance.pCameraHandlerInstance.vrMainCamera;
		cams.Add(VRManager.pVRManagerInstance.pCameraHandlerInstance.vrMainCamera);
		// The list holds the main camera first, then the cut-scene camera when one is set.
		if (null != _CutscenCamera)
		{
			cams.Add(_CutscenCamera);
		}
	}

	void Start()
	{
	}


    public static Action OnEventModeCutSceneOverEvent { get; internal set; }

	public void PlayerEntryCard(List<int> cardIds, bool showDropdown, string header = null, string bowlerName = null, string bowlerType = null)
	{
		DestroyCards();
		mBowlerName = null;

		// Entry is announced only for a non-empty bowler name.
		if (!string.IsNullOrEmpty(bowlerName))
		{
			GetCams();
			if (OnBowlerEntry != null)
				OnBowlerEntry(cams);
		}

		// With three or more card ids the method returns at i = 2, so no name is stored and no
		// exit will be announced.
		for (int i = 0; i < cardIds.Count; i++)
		{
			if (i > 1)
				return;
		}
		mBowlerName = bowlerName;
	}

	public void PlayerCardExit()
	{
		// The cards leave with their entry cut scene: the bowler's exit is told once, and his dropdown goes.
		OnIntroCutSceneCompleted();
		if (dropdownDisplay != null)
			Destroy(dropdownDisplay.gameObject);
	}

	void DestroyCards()
	{
		// Cancels every LeanTween tween, not only this object's.
		LeanTween.cancelAll();
		if (dropdownDisplay != null)
			Destroy(dropdownDisplay.gameObject);
	}

    public delegate void OnIntroCutSceneSkipped();
    public static event OnIntroCutSceneSkipped OnIntroCutSceneSkippedEvent;

    public void OnSkipIntroClicked()
	{
		// Hides the button before notifying skip listeners.
		_SkipIntroButton.SetActive(false);
        if (OnIntroCutSceneSkippedEvent != null)
        {
            OnIntroCutSceneSkippedEvent();
        }
    }

    void OnIntroCutSceneCompleted()
    {
        // Clearing the name below makes a second call send nothing.
        if (OnBowlerExit != null && !string.IsNullOrEmpty(mBowlerName))
        {
            OnBowlerExit();
            mBowlerName = null;
        }
        _SkipIntroButton.SetActive(false);
    }
    void OnEnable()
    {
	}

	void OnDisable()
    {
	}

    



}
