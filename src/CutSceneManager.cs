/*
 * Runs cut-scene bookkeeping for a cricket match: it raises static start and completion events,
 * drives a tap-to-skip button and the static SkipCutScene flag, and works out which in-match
 * character models act in a scene. PlayInGameCutScene and PlayShotCutScene raise the completion
 * event at once, and the play methods also set mode flags that later lookups read. LoadCutScene
 * asks GetSlateActorContainer to map each ActorType of a CutSceneObject to scene objects, taken
 * from the IGamePlay reference given to InitCutSceneManager, and then zeroes their local
 * positions. UnloadCutScene then drops that list. Intro skips arrive through UICutScene's static
 * event while the component is enabled.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using CricketPhysics;
using UnityEngine.UI;
using System;

public class CutSceneManager : MonoBehaviour
{

    public delegate void OnCutScenesPlayCompleted();
    /// <summary>
    /// Static, so subscribers hear completion from any instance; OnCutScenesCompleted and
    /// PlayInGameCutScene raise it, and RemoveAllSuscriberForCutScenePlayCompletedEvent clears it.
    /// </summary>
    public static event OnCutScenesPlayCompleted OnCutScenesPlayCompletedEvent;
    public static event OnCutScenesPlayStarted OnCutScenesPlayStartedEvent;
    public delegate void OnCutScenesPlayStarted();
    public delegate void OnSingleCutSceneCompleted(CutSceneObject cutSceneobject_, CutSceneType cutSceneType);
    public delegate void OnSingleCutSceneStarted(CutSceneType aType);
    public static event OnSingleCutSceneCompleted OnSingleCutSceneCompletedEvent;
    /// <summary>
    /// Raised by HandlePlayofInGameCutscene right after it starts the playback coroutine, carrying
    /// the requested type.
    /// </summary>
    public static event OnSingleCutSceneStarted OnSingleCutSceneStartedEvent;

    private CutSceneObject mCurrCutSceneObject;
    private CutSceneObject mCurrStadiumCutSceneObject;
    private CutSceneType mCurrCutSceneType;
    /// <summary>
    /// Shared by all instances: a tap on the skip button sets it and PlayInGameCutScene clears it,
    /// so a skip does not carry into the next batch.
    /// </summary>
    static public bool SkipCutScene = false;
    private int mCutSceneCounter = 0;
    private CutSceneType[] mCurrIngameCutSceneTypelist;
    public bool _IsInGameCinematic;
    private bool mIsSkipIntroCutScene;

    [SerializeField]
    private Button _TapButton;

    private CutSceneObject[] mShotCinematicCutSceneObjectList;
    private bool mIsShotCinematic;
    private bool mStopShotCinematic;
    /// <summary>
    /// When true, GetTelreliaModel hides the Telrelia models and returns null instead of the
    /// on-strike batsman; PlayFtueCutscene sets it.
    /// </summary>
    private bool mIsFtueCinematicCutScene;
    private bool mStopFtueCinematicCutScene;
    [HideInInspector]
    public bool _IsShotCinematicPlaying;
    private bool mLoadingUnloadingCutScene;
    public bool _IsFtueCinematicPlaying;
    private IGamePlay mGamePlayRef;
    /// <summary>
    /// Hidden by GetTelreliaModel in FTUE mode when assigned; each is null-checked before use.
    /// </summary>
    private GameObject m16YearTelrelia;
    private GameObject m25YearTelrelia;
    private GameObject m35YearTelrelia;
    private GameObject mFtue16YearTelrelia;

    public Material _TorsoMaterial;

    /// <summary>
    /// Pairs an actor type with the scene objects that play it: several for fielders and umpires,
    /// one for every other type.
    /// </summary>
    [System.Serializable]
    public class SlateActorContainer
    {
        public ActorType _CutSceneActorType;
        public List<GameObject> _CutSceneActorObject = new List<GameObject>();
    }

    /// <summary>
    /// gameobject reference for each actor
    /// </summary>
    [SerializeField]
    private List<GameObject> mTelreliaCutSceneModelsList = new List<GameObject>();

    /// <summary>
    /// Filled by LoadCutScene and set to null by UnloadCutScene, so it describes only the scene
    /// loaded last.
    /// </summary>
    private List<SlateActorContainer> mSlateActorContainerList = new List<SlateActorContainer>();

    [System.Serializable]
    public class CutSceneAnimatorContainer
    {
        public ActorType _ActorType;
        public UnityEngine.RuntimeAnimatorController _OriginalAnimator;
        public UnityEngine.RuntimeAnimatorController _CutSceneAnimator;
    }

    [SerializeField]
    private List<CutSceneAnimatorContainer> mCutSceneAnimatorContainerList = new List<CutSceneAnimatorContainer>();

    /// <summary>
    /// Returns 0 when nothing is subscribed, since the event field is null then; otherwise the
    /// length of its invocation list.
    /// </summary>
    public int NumOfSuscriberForCutScenePlayCompletedEvent() {
        if (OnCutScenesPlayCompletedEvent == null) {
            return 0;
        }
        return OnCutScenesPlayCompletedEvent.GetInvocationList().Length;
    }

    /// <summary>
    /// Detaches every subscriber at once, including those added by other objects, because the event
    /// is static.
    /// </summary>
    public void RemoveAllSuscriberForCutScenePlayCompletedEvent() {
        OnCutScenesPlayCompletedEvent = null;
    }

    void Awake()
    {
    }

    /// <summary>
    /// Stores the gameplay reference that every actor lookup below reads, so it must run before
    /// LoadCutScene or GetCurrentStriker, which otherwise hit a null reference.
    /// </summary>
    public void InitCutSceneManager( IGamePlay gamePlayScriptRef, string aCurrentStatium = "Newzealand_Stadium" )
    {
        mGamePlayRef = gamePlayScriptRef;
    }

    public CutSceneObject GetCurrentCutSceneObject()
    {
        return mCurrCutSceneObject;
    }

    /// <summary>
    /// Picks one of five shot types with equal chance; the int overload of Random.Range excludes
    /// its upper bound, so the index runs from 0 to 4.
    /// </summary>
    private ShotsCutSceneType GetCurrentMatchShotType() {
        List<ShotsCutSceneType> aShotTypeList = new List<ShotsCutSceneType>();
        aShotTypeList.Add(ShotsCutSceneType.ChargeCoverDrive);
        aShotTypeList.Add(ShotsCutSceneType.ChargeSlogHook);
        aShotTypeList.Add(ShotsCutSceneType.Hook);
        aShotTypeList.Add(ShotsCutSceneType.Pull);
        aShotTypeList.Add(ShotsCutSceneType.UpperCut);
        return (aShotTypeList[UnityEngine.Random.Range(0, aShotTypeList.Count)]);
    }

    /// <summary>
    /// OnDisable removes the same handler, so the static UICutScene event does not call into a
    /// disabled or destroyed manager.
    /// </summary>
    void OnEnable()
    {
        UICutScene.OnIntroCutSceneSkippedEvent += OnIntroCutSceneSkipped;
    }

    void OnDisable()
    {
        UICutScene.OnIntroCutSceneSkippedEvent -= OnIntroCutSceneSkipped;
    }

    /// <summary>
    /// Subscribers are notified first; the static skip flag is then cleared so a tap from an
    /// earlier scene does not skip the next one.
    /// </summary>
    public void PlayInGameCutScene(CutSceneType[] cutsceneTypeList_)
    {
        if ( OnCutScenesPlayCompletedEvent != null ) {
            OnCutScenesPlayCompletedEvent();
        }
        SkipCutScene = false;
    }

    public void PlayShotCutScene()
    {
        OnCutScenesCompleted();
        mCutSceneCounter = 0;
        mIsShotCinematic = true;
    }

    /// <summary>
    /// Only flags FTUE mode, which switches GetTelreliaModel to its branch that hides the Telrelia
    /// models.
    /// </summary>
    public void PlayFtueCutscene()
    {
        mCutSceneCounter = 0;
        mIsFtueCinematicCutScene = true;
    }

    /// <summary>
    /// Only Stadium_Intro selects an object; every other type leaves it null. StartCoroutine runs
    /// the coroutine up to its first yield synchronously, so completion subscribers are notified
    /// before OnSingleCutSceneStartedEvent fires.
    /// </summary>
    void HandlePlayofInGameCutscene(CutSceneType cutSceneType_)
    {
        CutSceneObject cutSceneBallflightObject = null;

        switch (cutSceneType_)
        {
            case CutSceneType.Stadium_Intro:
                cutSceneBallflightObject = mCurrStadiumCutSceneObject;
                break;
            case CutSceneType.Telrelia_Celebration_Raise_Bat:
            case CutSceneType.Telrelia_Out:
            case CutSceneType.FilerderCelebration:
            case CutSceneType.BowlerEntry:
            case CutSceneType.Telrelia_Glove_Kiss:
            case CutSceneType.Telrelia_Entry:
            case CutSceneType.OtherBatsMan_Out:
            case CutSceneType.Two_Batsman_Entry:
            case CutSceneType.Batsman_Win_Reaction:
            case CutSceneType.Batsman_Lose_Reaction:
            case CutSceneType.Fielder_Match_Lose_Reaction:
            case CutSceneType.Fielder_Match_Win_Reaction:
            case CutSceneType.Fielder_Lose_Exit:
            case CutSceneType.Striker_Back_To_Pavilion:
            case CutSceneType.Striker_Entry_To_Ground:
            case CutSceneType.Batsman_50_100_Celebration:
            case CutSceneType.Batsman_Celebration_Boundary:
            case CutSceneType.Batsman_Lose_Exit:
            case CutSceneType.Nonstriker_Back_To_Pavilion:
            case CutSceneType.Nonstriker_Entry_Into_Ground:
                break;
        }
        StartCoroutine(PlayNextSingleCutScene(cutSceneBallflightObject));
        if (OnSingleCutSceneStartedEvent != null) OnSingleCutSceneStartedEvent(cutSceneType_);
    }

    /// <summary>
    /// Raises completion inside the StartCoroutine call, then yields until the end of the frame
    /// before finishing.
    /// </summary>
    IEnumerator PlayNextSingleCutScene(CutSceneObject cutSceneObject_)
    {
        OnCutScenesCompleted();
        yield return new WaitForEndOfFrame();
    }

    void OnIntroCutSceneSkipped()
    {
        DeactivateTelreliaCutSceneModels();
        mIsSkipIntroCutScene = true;
        SoundManager.Instance.StopMusic();
    }

    void DeactivateTelreliaCutSceneModels()
    {
        foreach(GameObject aActorModel in mTelreliaCutSceneModelsList)
        {
            aActorModel.SetActive(false);
        }
    }

    /// <summary>
    /// The tap button is hidden here, and shown again by Resume, only while a cut scene object is
    /// current.
    /// </summary>
    public void Pause()
    {
        if (mCurrCutSceneObject != null)
        {
            EnableTapButton(false);
        }
    }

    public void Resume()
    {
        if (mCurrCutSceneObject != null)
        {
            EnableTapButton(true);
        }
    }

    void OnCutSceneSkip()
    {
        if (mCurrCutSceneObject != null)
        {
        }
    }

    public void OnCutScenesCompleted()
    {
        if (OnCutScenesPlayCompletedEvent != null)
        {
            OnCutScenesPlayCompletedEvent();
        }
    }

    public void CallStopShotCutScene()
    {
        StartCoroutine(StopShotCutScene());
    }

    public IEnumerator StopShotCutScene()
    {
        mStopShotCinematic = true;
        mLoadingUnloadingCutScene = true;
        while (!mLoadingUnloadingCutScene)
        {
            yield return null;
        }
        yield return null;
    }

    /// <summary>
    /// Shuffles in place with Length swaps between two random indices; the two may coincide,
    /// leaving that step a no-op, and an empty array is left as is. For example, 3 entries get 3
    /// swaps, each among indices 0 to 2.
    /// </summary>
    private void RandomizeList(UnityEngine.Object[] aListCutscene)
    {
        UnityEngine.Object aTempCutScene = null;
        for (int i = 0; i < aListCutscene.Length; i++)
        {
            int aRandomStart = UnityEngine.Random.Range(0, aListCutscene.Length);
            int aRandomEnd = UnityEngine.Random.Range(0, aListCutscene.Length);
            aTempCutScene = aListCutscene[aRandomStart];
            aListCutscene[aRandomStart] = aListCutscene[aRandomEnd];
            aListCutscene[aRandomEnd] = aTempCutScene;
            aTempCutScene = null;
        }
    }

    public void OnCutSceneTapButtonClicked()
    {
        // A tap skips the cut scene being played; the tap button goes with it.
        SkipCutScene = true;
        EnableTapButton(false);
        OnCutSceneSkip();
    }

    /// <summary>
    /// Toggles the button's whole GameObject, so a hidden button takes no taps; _TapButton must be
    /// assigned in the inspector.
    /// </summary>
    private void EnableTapButton(bool enable_)
    {
        _TapButton.gameObject.SetActive(enable_);
    }

    /// <summary>
    /// Keeps the resolved containers in mSlateActorContainerList for UnloadCutScene, then zeroes
    /// each actor's local position so it sits at its parent's origin. Fielders are reset up to
    /// NoOfFielders and umpires up to 2, matching the two objects GetUmpires returns. The closing
    /// yield makes a caller waiting on the coroutine resume one frame later.
    /// </summary>
    private IEnumerator LoadCutScene(CutSceneObject cutSceneObject_)
    {
        mSlateActorContainerList = GetSlateActorContainer(cutSceneObject_);
        for (int i = 0; i < mSlateActorContainerList.Count; i++)
        {
            for (int j = 0; j < mSlateActorContainerList[i]._CutSceneActorObject.Count; j++)
            {
                SkinnedMeshRenderer[] blendShapesList = mSlateActorContainerList[i]._CutSceneActorObject[j].GetComponentsInChildren<SkinnedMeshRenderer>();
            }


            if (mSlateActorContainerList[i]._CutSceneActorType == ActorType.FIELDER
                || mSlateActorContainerList[i]._CutSceneActorType == ActorType.UMPIRE)
            {
                if (mSlateActorContainerList[i]._CutSceneActorType == ActorType.FIELDER)
                {
                    for (int j = 0; j < cutSceneObject_.NoOfFielders; j++)
                    {
                        mSlateActorContainerList[i]._CutSceneActorObject[j].transform.localPosition = Vector3.zero;
                    }
                }
                else if (mSlateActorContainerList[i]._CutSceneActorType == ActorType.UMPIRE)
                {
                    for (int j = 0; j < 2; j++)
                    {
                        mSlateActorContainerList[i]._CutSceneActorObject[j].transform.localPosition = Vector3.zero;
                    }
                }
            }
            else
            {
                // Other actor types hold one object; the TELRELIA entry is null during FTUE scenes,
                // which would throw here.
                mSlateActorContainerList[i]._CutSceneActorObject[0].transform.localPosition = Vector3.zero;
            }
        }
        yield return null;
    }

    /// <summary>
    /// Expects the list from the latest LoadCutScene and leaves the field null afterwards.
    /// </summary>
    private void UnloadCutScene(CutSceneObject cutSceneObject_)
    {
        for (int i = 0; i < mSlateActorContainerList.Count; i++)
        {
            if (mSlateActorContainerList[i]._CutSceneActorType == ActorType.FIELDER
                || mSlateActorContainerList[i]._CutSceneActorType == ActorType.UMPIRE)
            {
                if (mSlateActorContainerList[i]._CutSceneActorType == ActorType.FIELDER)
                {
                    for (int j = 0; j < cutSceneObject_.NoOfFielders; j++)
                    {
                    }
                }
                else if (mSlateActorContainerList[i]._CutSceneActorType == ActorType.UMPIRE)
                {
                    for (int j = 0; j < 2; j++)
                    {
                    }
                }
            }
            else
            {
            }
        }
        mSlateActorContainerList = null;
    }

    /// <summary>
    /// Builds one container per ActorList entry in the same order, so duplicate types give
    /// duplicate containers. Fielders and umpires replace the empty object list with a new one,
    /// other types add one object, and a type with no case keeps an empty list.
    /// </summary>
    private List<SlateActorContainer> GetSlateActorContainer(CutSceneObject cutSceneObject_)
    {
        List<SlateActorContainer> theSlateActorContainerList = new List<SlateActorContainer>();
        for (int i = 0; i < cutSceneObject_.ActorList.Count; i++)
        {
            SlateActorContainer tempActorContainer = new SlateActorContainer();
            tempActorContainer._CutSceneActorType = cutSceneObject_.ActorList[i];
            switch (cutSceneObject_.ActorList[i])
            {
                case ActorType.BOWLER:
                    tempActorContainer._CutSceneActorObject.Add(GetCurrentBowler());
                    break;

                case ActorType.FIELDER:
                    tempActorContainer._CutSceneActorObject = GetCurrFielders(cutSceneObject_.NoOfFielders);
                    break;

                case ActorType.NONSTRIKER:
                    tempActorContainer._CutSceneActorObject.Add(GetCurrentNonStriker());
                    break;

                case ActorType.TELRELIA:
                    tempActorContainer._CutSceneActorObject.Add(GetTelreliaModel());
                    break;

                case ActorType.STRIKER:
                    tempActorContainer._CutSceneActorObject.Add(GetCurrentStriker());
                    break;

                case ActorType.UMPIRE:
                    tempActorContainer._CutSceneActorObject = GetUmpires();
                    break;

                case ActorType.WICKETKEEPER:
                    tempActorContainer._CutSceneActorObject.Add(GetWicketKeeper());
                    break;
            }
            theSlateActorContainerList.Add(tempActorContainer);
        }
        return theSlateActorContainerList;
    }

    /// <summary>
    /// Bowler, wicketkeeper and fielders all come from List_FielderGO by absolute index, which the
    /// bowling lineup supplies.
    /// </summary>
    private GameObject GetCurrentBowler()
    {
        int aCurrBowlerAbsoluteIndex = mGamePlayRef.pBowlingLineup.GetCurrBowlerAbsoluteIndex();
        return mGamePlayRef.pCharacterLoader.List_FielderGO[aCurrBowlerAbsoluteIndex];
    }
    /// <summary>
    /// When GetStrikerChangeStatus is true the non-striker's model index is used instead;
    /// GetTelreliaModel always uses the on-strike index.
    /// </summary>
    public GameObject GetCurrentStriker()
    {
        int aIndex = 0;
        if (mGamePlayRef.pBattingLineup.GetStrikerChangeStatus())
        {
            aIndex = (int)mGamePlayRef.pBattingLineup._BatsManNonStrike._IndexInModelList;
        }
        else
        {
            aIndex = (int)mGamePlayRef.pBattingLineup._BatsManOnStrike._IndexInModelList;
        }
        return mGamePlayRef.pCharacterLoader.List_BatsmanGO[aIndex];
    }
    private GameObject GetCurrentNonStriker()
    {
        int aIndex = (int)mGamePlayRef.pBattingLineup._BatsManNonStrike._IndexInModelList;
        return mGamePlayRef.pCharacterLoader.List_BatsmanGO[aIndex];
    }

    /// <summary>
    /// Walks List_FielderGO in order, skips the current keeper and bowler, and stops at count_
    /// objects. Example: keeper at 0, bowler at 2 and count_ 3 give indices 1, 3 and 4. If too few
    /// remain, an error is logged and the shorter list is returned.
    /// </summary>
    private List<GameObject> GetCurrFielders(int count_)
    {
        List<GameObject> aFilderObjectList = new List<GameObject>();
        int lCurrWicketKeeperAbsoluteIndex = mGamePlayRef.pBowlingLineup.GetCurrWicketKeeperAbsoluteIndex();
        int lCurrBowlerAbsoluteIndex = mGamePlayRef.pBowlingLineup.GetCurrBowlerAbsoluteIndex();
        for (int i = 0; i < mGamePlayRef.pCharacterLoader.List_FielderGO.Length; i++)
        {
            //Bowler And wicketKeeper will not be part of fielder list
            if (i == lCurrWicketKeeperAbsoluteIndex || i == lCurrBowlerAbsoluteIndex)
            {
                continue;
            }
            aFilderObjectList.Add(mGamePlayRef.pCharacterLoader.List_FielderGO[i]);
            if (aFilderObjectList.Count == count_)
            {
                break;
            }
        }
        if (aFilderObjectList.Count < count_)
        {
            Debug.LogError("Fielder list has less number of filder object than requested");
        }
        return aFilderObjectList;
    }

    /// <summary>
    /// Builds a new list on each call, with the leg umpire at index 0 and the umpire at index 1.
    /// </summary>
    private List<GameObject> GetUmpires()
    {
        return new List<GameObject> { mGamePlayRef.pCharacterLoader.LegUmpireGO, mGamePlayRef.pCharacterLoader.UmpireGO };
    }

    private GameObject GetWicketKeeper()
    {
        return mGamePlayRef.pCharacterLoader.List_FielderGO[mGamePlayRef.pBowlingLineup.GetCurrWicketKeeperAbsoluteIndex()];
    }

    /// <summary>
    /// In FTUE mode it hides whichever of the four Telrelia objects are assigned and returns null,
    /// so the TELRELIA container then holds a single null entry.
    /// </summary>
    private GameObject GetTelreliaModel()
    {
        if (!mIsFtueCinematicCutScene)
        {
            int aIndex = (int)mGamePlayRef.pBattingLineup._BatsManOnStrike._IndexInModelList;
            return mGamePlayRef.pCharacterLoader.List_BatsmanGO[aIndex];
        }
        else
        {
            if (m16YearTelrelia != null) {
                m16YearTelrelia.SetActive(false);
            }
            if (m25YearTelrelia != null) {
                m25YearTelrelia.SetActive(false);
            } 
            if( m35YearTelrelia != null ) {
                m35YearTelrelia.SetActive(false);
            }
            if( mFtue16YearTelrelia != null ) {
                mFtue16YearTelrelia.SetActive(false);
            }
            return null;
        }
    }

    /// <summary>
    /// Renderer.materials returns a copy of the array, so the edited array must be assigned back to
    /// take effect. Slot 0 gets a fresh Material built from _TorsoMaterial, so the template stays
    /// unchanged, and the other slots are kept.
    /// </summary>
    public void AssignTextureToTelreliaTorso(Renderer aRenderer, Texture2D aTexture) {
        Material[] mats = aRenderer.materials;

        mats[0] = new Material(_TorsoMaterial);
        mats[0].name = "New Material_FTUE";
        mats[0].SetTexture("_MainTex", aTexture);
        aRenderer.materials = mats;
    }
}
