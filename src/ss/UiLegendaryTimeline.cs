/*
 * Builds and drives the legendary-mode timeline screen. The first Show runs LoadTiles, which turns
 * the static set data into one flat list. Each set contributes its match and event entries
 * followed by a reward entry, and the list remembers where each set starts. LoadTiles adds one set
 * button per set, then SetDataForItems creates one timeline item per entry and focuses the chosen
 * one. Two scroll snaps are kept in step. Moving the item strip highlights the owning set button,
 * and picking a set scrolls the strip to that set's first entry. _IsScrollingItem and
 * mFromSetChange keep the two directions from undoing each other.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI.Extensions;

namespace ss
{
    /// <summary>
    /// Class which is responsible for following :
    /// 1. Initialization of number of sets and respective timelime menu items in each set.
    /// 2. Showing and Hiding of sets.
    /// 3. Smooth transition of set menu items based in last played or last unlocked profile data.
    /// 4. Change of selected item when scrolled, or via set left and right buttons.
    /// </summary>
    public class UiLegendaryTimeline : UiOverlayScreen
    {
        #region PUBLIC_MEMBERS
        /// <summary>
        /// Set to the selected flat entry index when the items are built in SetDataForItems.
        /// </summary>
        public int _CurrentItemActiveIndex;
        public GameObject _MenuItem;
        public GameObject _MatchMenuItem;
        public GameObject _EventMenuItem;
        public GameObject _RewardMenuItem;
        public GameObject _SetButtons;
        public bool _isVertical;

        public bool _isHorizontal = true;
        public bool _AllUnlocked;

        [SerializeField]
        public PooledHorizontalScrollSnap _ScrollSnap;
        [SerializeField]
        public HorizontalScrollSnap _SetViewScrollSnap;

        [HideInInspector]
        public bool _InitDone;
        public UiHome _RefUiHome;

        public GameObject _PanelLoading;
        public GameObject _LoadingAnimation;
        #endregion PUBLIC_MEMBERS

        #region PRIVATE_MEMBERS
        /// <summary>
        /// Flat entry list covering every set in order. For sets of 3 and 2 items, entries 0-2 are
        /// set 0's items and 3 is its reward. Entries 4-5 are set 1's items and 6 is its reward,
        /// giving 7 in total. Indices into this list are the page indices of _ScrollSnap.
        /// </summary>
        private List<LegendaryDetails> mSetData = new List<LegendaryDetails>();
        /// <summary>
        /// Flat index of each set's first entry. For the example above this is [0, 4].
        /// </summary>
        private List<int> mSetStartIndices = new List<int>();
        /// <summary>
        /// Every created UiTimelineItem. Update ticks each of them, and SetPlayButtonOnMatchItem
        /// and SetUnlockCallBack search them.
        /// </summary>
        private List<UiTimelineItem> mItems = new List<UiTimelineItem>();

        private int mTotalSets;
        private int SelectedItemIndex;
        private int SelectedSetIndex;
        /// <summary>
        /// -1 means no set button is highlighted yet; every use checks for &gt;= 0 before indexing.
        /// </summary>
        private int mLastSelectedSet = -1;
        /// <summary>
        /// Starts at -1 so the first real item selection is never treated as a repeat.
        /// </summary>
        private int mLastSelectedItemIndex = -1;

        /// <summary>
        /// Show can arrive before Start. These two flags let Start replay a pending Show, and let
        /// Update stay idle until Show has been requested.
        /// </summary>
        private bool mIsShowCalled;
        private bool mIsStartCalled;
        private UiTimelineItem mCurrentPlayingMatchitem;
        #endregion PRIVATE_MEMBERS

        #region BIND_EVENTS
        /// <summary>
        /// Gets the bool value of Start function is called.
        /// </summary>
        public bool pIsStartCalled
        {
            get
            {
                return mIsStartCalled;
            }
        }
        /// <summary>
        /// Awake.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            mID = 2;
            _RefUiHome = GetComponentInParent<UiHome>();
            // Registers this screen on the VR manager instance so it can be reached through
            // pUiLegendaryTimeline.
            VRManager.pVRManagerInstance.pUiLegendaryTimeline = this;
        }
        private void OnEnable()
        {
            // Handlers are attached in OnEnable and removed in OnDisable, so they only run while
            // this component is enabled.
            _ScrollSnap.OnItemLoaded += _Scroll_OnItemLoaded;
            ProfileManager.RegisterOnSetUnlockCallback(SetUnlockCallBack);
        }

        private void OnDisable()
        {
            _ScrollSnap.OnItemLoaded -= _Scroll_OnItemLoaded;
            ProfileManager.UnRegisterOnSetUnlockCallback(SetUnlockCallBack);
        }
        /// <summary>
        /// Start.
        /// </summary>
        protected override void Start()
        {
            base.Start();
            mIsStartCalled = true;

            // Replays a Show that was requested before Start had run.
            if (mIsShowCalled)
            {
                Show();
            }
        }
        /// <summary>
        /// Shows the screen by calling the base method.
        /// 
        /// 1. Shows the loading panel and saves the linear progression.
        /// 2. Shows the level up popup and last match played data when online.
        /// 3. Loads the timeline tiles on the first show.
        /// </summary>
        public override void Show()
        {
            // Recorded even when Start has not run yet, so Start can call Show again later.
            mIsShowCalled = true;

            if (mIsStartCalled)
            {
                Hide();
                base.Show();
                // The loading panel stays up until SetDataForItems finishes. When tiles were
                // already built, it is cleared at once.
                SetLoadingStatus(true);
                if (VRManager.pVRManagerInstance.UnlockAll == true)
                    ProfileManager.Instance.UnlockAll();
                ProfileManager.Instance.SaveLinearProgression(-1);
                // The level-up popup and last-match handling only run when the profile is
                // initialised and the game is online. mParent is used as the home screen here.
                if (ProfileManager.Instance.IsInitizlized() && !ProfileManager.Instance.IsGameOffline)
                {
                    (mParent as UiHome).ShowLevelUpPopup();
                    (mParent as UiHome).OnLastMatchPlayed();
                }
                if (_InitDone == false)
                {
                    // Runs as a coroutine that yields once per set, spreading instantiation over
                    // several frames while the loading panel is shown.
                    StartCoroutine(LoadTiles());
                }
                else
                {
                    SetLoadingStatus(false);
                }
                StartCoroutine(ShowRateUSPopup());
            }
        }
        /// <summary>
        /// 1. Reads the last saved match id from Prefs, if any.
        /// 2. Builds the item data for every set and its items,
        ///     and finds the item to select by default.
        /// 3. Instantiates the set buttons and the timeline menu items.
        /// </summary>
        IEnumerator LoadTiles()
        {
            // Becomes true once the saved match is reached. From then on, the profile-based rules
            // can no longer move the selection.
            bool foundSaved = false;
            mTotalSets = StaticGameData.Instance.GetLegendarySetOfMatchesCount();
            int temp = 0;
            int counter = 0;

            //Loading Saved data
            int savedSetIdx = -1;
            int savedMatchIdx = -1;

            // The saved value is split on '_' into a set index and a match index, so "2_5" gives
            // set 2, match 5. Int32.Parse throws on a part that is not an integer, and a value
            // without '_' has no ids[1].
            if (PlayerPrefsPlus.HasKey("KEY_LAST_SAVED_LEGEND_MATCH_ID"))
            {
                string savedId = PlayerPrefsPlus.GetString("KEY_LAST_SAVED_LEGEND_MATCH_ID", string.Empty);
                string[] ids = savedId.Split('_');
                savedSetIdx = Int32.Parse(ids[0]);
                savedMatchIdx = Int32.Parse(ids[1]);
            }
            //Loading Saved data Done

            for (int i = 0; i < mTotalSets; i++)
            {
                LegendaryModeSetOfMatchData setData = StaticGameData.Instance.GetLegendarySetOfMatchesInfo(i);
                List<LegendaryModeSetOfMatchData.Item> items = setData.GetContentIdArray();
                // counter is the flat index of the next entry, so recording it before the items
                // gives the set's first entry.
                mSetStartIndices.Add(counter);
                
                for (int j = 0; j < items.Count; j++)
                {
                    // Only 'M' items look up match data and only 'E' items look up event data. The
                    // item id minus 1 is used as the lookup index.
                    LegendaryModeMatchData _LegendaryModeMatchData = items[j]._Prefix == 'M' ? StaticGameData.Instance.GetLegendaryMatchInfo(items[j]._Id - 1) : null;
                    LegendaryModeEventData _LegendaryModeEventData = items[j]._Prefix == 'E' ? StaticGameData.Instance.GetLegendaryEventInfo(items[j]._Id - 1) : null;
                    LegendaryDetails details = new LegendaryDetails();
                    details.type = items[j]._Prefix;
                    details._Data = _LegendaryModeMatchData != null ? _LegendaryModeMatchData : null;
                    details._EData = _LegendaryModeEventData != null ? _LegendaryModeEventData : null;
                    details._SetIndex = i;
                    details._SetItemIndex = j;
                    details._SetItemCount = items.Count;
                    mSetData.Add(details);
                    temp = j + 1;
                    // Selection rule: for a match entry after the journey is completed, the
                    // profile's current set and item are the target. Otherwise the last unlocked
                    // set and item are the target. Event entries fall into the else branch, but
                    // the inner 'M' check keeps them from being selected.
                    if (_LegendaryModeMatchData != null && ProfileManager.Instance.IsLegenaryJourneyCompleted())
                    {
                        if (i == ProfileManager.Instance.pUserData.pIndexOf_CurrentLegendaryModeSet)
                        {
                            if (j == ProfileManager.Instance.pUserData.pIndexOf_CurrentLegendaryModeSetItem)
                            {
                                if (items[j]._Prefix == 'M' && foundSaved == false)
                                {
                                    SelectedItemIndex = counter;
                                    SelectedSetIndex = i;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (i == ProfileManager.Instance.pUserData.pIndexOf_LastUnlockedLegendaryModeSet)
                        {
                            if (j == ProfileManager.Instance.pUserData.pIndexOf_LastUnlockedLegendaryModeSetItem)
                            {
                                if (items[j]._Prefix == 'M' && foundSaved == false)
                                {
                                    SelectedItemIndex = counter;
                                    SelectedSetIndex = i;
                                }
                            }
                        }
                    }

                    // The saved match always wins. It overwrites any earlier profile-based pick,
                    // and foundSaved blocks any later one.
                    if (savedSetIdx > -1)
                    {
                        if (items[j]._Prefix == 'M')
                        {
                            if (savedSetIdx == i && j == savedMatchIdx)
                            {
                                SelectedItemIndex = counter;
                                SelectedSetIndex = i;
                                foundSaved = true;
                            }
                        }
                    }

                    counter++;
                }
                // The set ends with its reward tile ('R'), which is no item of the set (-1).
                LegendaryDetails reward = new LegendaryDetails();
                reward.type = 'R';
                reward._SetIndex = i;
                reward._SetItemIndex = -1;
                reward._SetItemCount = items.Count;
                mSetData.Add(reward);
                // The reward entry also takes a flat index, so after a set counter equals the next
                // set's start index.
                counter++;
                // Passes the 1-based set number used for the button label.
                InstantiateSetButtons(i + 1, counter);
                // Yields after each set so loading spreads over frames.
                yield return null;
            }
            Debug.Log("COUNTER = " + counter);
            // If no entry matched any rule, SelectedItemIndex keeps its field default of 0, which
            // is the first entry of set 0.
            SetDataForItems(SelectedItemIndex, mSetData);
            // Clearing the flag lets the next item selection change be handled in full.
            mFromSetChange = false;
            _InitDone = true;
            yield return null;
        }

        /// <summary>
        /// Holds the item reported as currently playing; this class only stores and returns it.
        /// </summary>
        public void SetCurrentPlayingItem(UiTimelineItem aItem)
        {
            mCurrentPlayingMatchitem = aItem;
        }

        public UiTimelineItem GetCurrentPlayingItem()
        {
            return mCurrentPlayingMatchitem;
        }

        /// <summary>
        /// Function to set the data and interaction and locking and unlooking state.
        /// </summary>
        /// <param name="currentSelectedIndex"></param>
        /// <param name="setDetails"></param>
        void SetDataForItems(int currentSelectedIndex, List<LegendaryDetails> setDetails)
        {
            _CurrentItemActiveIndex = currentSelectedIndex;
            int toFocus = -1;

            UnityEngine.GameObject obj;
            UiTimelineItem timelineItem;

            // Centres the window of visible items on the selection. With SelectedItemIndex 10 and
            // _VisibleItemCount 5 this gives 10 - 2 = 8; a selection of 1 gives -1, which is
            // clamped to 0. It reads the field SelectedItemIndex, which LoadTiles also passes as
            // currentSelectedIndex.
            int firstVisibleItemIndex = (SelectedItemIndex - (_ScrollSnap._VisibleItemCount / 2));
            firstVisibleItemIndex = Mathf.Clamp(firstVisibleItemIndex, 0, _ScrollSnap.TotalPageCount - 1);

            Vector3 mDefaultStartPos = Vector3.zero;
            Debug.Log("minIndex = " + firstVisibleItemIndex);
            Debug.Log("_ScrollSnap.TotalPageCount = " + _ScrollSnap.TotalPageCount);

            Transform lastSelXform = null;

            // Creates one item per entry, reward entries included, so item i matches mSetData[i].
            for (int i = 0; i < setDetails.Count; i++)
            {
                obj = null;
                obj = Instantiate(_MenuItem);
                timelineItem = obj.GetComponent<UiTimelineItem>();
                mItems.Add(timelineItem);
                // Without pooling, Setup's return value marks the item to focus. With pooling,
                // items are added relative to the first visible index, and the selected item's
                // transform and set are remembered for the highlight below.
                if (_ScrollSnap._DisablePooling)
                {
                    if (timelineItem.Setup(i, setDetails, this) == true)
                        toFocus = i;

                    _ScrollSnap.AddChild(obj);
                }
                else
                {
                    timelineItem.Setup(i, setDetails, this);
                    _ScrollSnap.AddChildEx(firstVisibleItemIndex, obj, false);
                    if (i == SelectedItemIndex)
                    {
                        lastSelXform = timelineItem.transform;
                        mLastSelectedSet = timelineItem.pSetIndex;

                    }
                }
            }

            // Both snaps re-read their children and redo layout only after all children exist.
            // This comes before the start page is set or any ChildObjects entry is indexed.
            _ScrollSnap.InitialiseChildObjectsFromScene();
            _SetViewScrollSnap.InitialiseChildObjectsFromScene();
            _ScrollSnap.UpdateLayout();
            _SetViewScrollSnap.UpdateLayout();

            if (_ScrollSnap._DisablePooling == false)
            {
                Debug.Log("toFocus = " + SelectedItemIndex);
                _ScrollSnap.SetStartPage(SelectedItemIndex);

                if (lastSelXform != null)
                {
                    // Uses the same 1.5 scale that ScaleUp animates towards, so the initial
                    // selection looks like a focused item.
                    lastSelXform.Find("Item").GetComponent<RectTransform>().localScale = new Vector3(1.5f, 1.5f, 1f);
                    mLastSelectedXform = lastSelXform;

                    if (mLastSelectedSet >= 0)
                    {
                        // Highlights the set button of the initially selected item. This works
                        // because set buttons are indexed by set.
                        var setItem = _SetViewScrollSnap.ChildObjects[mLastSelectedSet].GetComponent<UiTimelineSetItem>();
                        setItem.ActiveEffect(true);
                    }
                }
            }
            else
            {
                _ScrollSnap.GoToScreen(SelectedItemIndex);
            }

            // Clears the loading panel once the items are placed.
            SetLoadingStatus(false);
        }

        /// <summary>
        /// The pooled strip reuses GameObjects. OnRecycle clears the old state, and Setup rebinds
        /// the object to the entry at the new index in mSetData.
        /// </summary>
        void _Scroll_OnItemLoaded(GameObject itemGO, int index)
        {
            itemGO.GetComponent<UiTimelineItem>().OnRecycle();

            itemGO.GetComponent<UiTimelineItem>().Setup(index, mSetData, this);
        }

        /// <summary>
        /// Pop up Animation on Legendary Mode Timeline
        /// </summary>
        /// <param name="aUiTimelineItem"></param>
        /// <param name="aRewardPanel"></param>
        public void CallAnimation(UiTimelineItem aUiTimelineItem, GameObject aRewardPanel)
        {
            // Reads the home screen from mParent here, replacing the reference found in Awake.
            _RefUiHome = mParent as UiHome;
            // The interaction-blocking image clone is created once and cached on the top bar's
            // animation component. It is shown for the animation and hidden when the coroutine
            // ends.
            if (_RefUiHome._RefUiTopBar._RefUiAnimation._ImageIntractableClone == null)
                _RefUiHome._RefUiTopBar._RefUiAnimation._ImageIntractableClone = Instantiate(_RefUiHome._RefUiTopBar._RefUiAnimation._ImageIntractable, this.transform.parent);
            _RefUiHome._RefUiTopBar._RefUiAnimation._ImageIntractableClone.SetActive(true);
            StartCoroutine(CoroutineAnimation(aUiTimelineItem, aRewardPanel));
        }

        /// <summary>
        /// Waits for the end of the frame, then until no level-up is in progress, and then one more
        /// frame. Only after that does it enable the reward panel's Animator and play the unlock
        /// sound. About 1.6 seconds later it updates the item's claim status and hides the clone
        /// again.
        /// </summary>
        IEnumerator CoroutineAnimation(UiTimelineItem aUiTimelineItem, GameObject aRewardPanel)
        {
            yield return new WaitForEndOfFrame();
            yield return new WaitUntil(() => _RefUiHome.pIsLevelUpInProgress == false);
            yield return new WaitForEndOfFrame();
            aRewardPanel.GetComponent<Animator>().enabled = true;
            SoundManager.Instance.PlayUISound(SoundManager.UISOUND.REWARD_UNLOCKED);
            yield return new WaitForSeconds(1.6f);
            aUiTimelineItem.RewardPanelClaimStatus();
            // Falls back to a scene search if the home screen reference has been lost during the
            // wait.
            if (_RefUiHome == null)
            {
                _RefUiHome = FindObjectOfType<UiHome>();
            }
            _RefUiHome._RefUiTopBar._RefUiAnimation._ImageIntractableClone.SetActive(false);
        }

        #region SET_OPERATIONS

        /// <summary>
        /// Adds one button to the set strip. setNo 3 is labelled "Set - 03" by the "00" format, and
        /// Setup receives the zero-based set index.
        /// </summary>
        private void InstantiateSetButtons(int setNo, int aIndex)
        {
            GameObject newObj = Instantiate(_SetButtons);
            _SetViewScrollSnap.AddChild(newObj);
            var setItem = newObj.GetOrAddComponent<UiTimelineSetItem>();
            setItem._ButtonText.text = "Set - " + setNo.ToString("00");
            setItem.Setup(setNo - 1, this);
        }

        /// <summary>
        /// Back asks the home screen for exit confirmation. The screen is deactivated rather than
        /// destroyed, so its built items survive.
        /// </summary>
        public override void OnBack()
        {
            base.OnBack();
            (mParent as UiHome).ShowExitConfirmation();
        }

        public override bool DestroyOnBack()
        {
            return false;
        }

        public override bool DeActivateOnBack()
        {
            return true;
        }

        // not used
        public void OnSetSelectionChanged(int index)
        {

        }

        bool mInTransition;
        /// <summary>
        /// With pooling, a set change is ignored while the item strip is scrolling. Otherwise the
        /// set strip advances one page and OnSetChange scrolls the items to match.
        /// </summary>
        public void NextSet()
        {
            if (_ScrollSnap._DisablePooling == false)
            {
                if (_IsScrollingItem)
                {
                    return;
                }
            }
            Debug.Log("1 current set = " + _SetViewScrollSnap.CurrentPage);
            _SetViewScrollSnap.NextScreen();
            OnSetChange();
        }

        /// <summary>
        /// Reaches the destination by driving the scroll rect with a large velocity rather than
        /// snapping. From page 2 to page 7 the difference is -5, so the velocity is (-10000, 0).
        /// ScrollToDest keeps re-applying the velocity each frame.
        /// </summary>
        public void GoToScreenX(int index)
        {
            mDestination = index;
            mInTransition = true;
            if (_ScrollSnap.CurrentPage - mDestination < 0)
            {
                _ScrollSnap._scroll_rect.velocity = Vector2.right * -10000;
            }
            else
            {
                _ScrollSnap._scroll_rect.velocity = Vector2.right * 10000;
            }
            StartCoroutine(ScrollToDest());
        }

        IEnumerator ScrollToDest()
        {
            // Re-applies the velocity every frame until the current page equals mDestination, then
            // replaces it with a small one and clears mInTransition.
            while (_ScrollSnap.CurrentPage != mDestination)
            {
                if (_ScrollSnap.CurrentPage - mDestination < 0)
                {
                    _ScrollSnap._scroll_rect.velocity = Vector2.right * -10000;
                }
                else
                {
                    _ScrollSnap._scroll_rect.velocity = Vector2.right * 10000;
                }
                yield return new WaitForEndOfFrame();
            }
            _ScrollSnap._scroll_rect.velocity = Vector2.one;
            mInTransition = false;
            yield return null;
        }

        /// <summary>
        /// With pooling, _IsScrollingItem acts as a lock taken here and released by
        /// ItemSelectionChangeEnded. mFromSetChange tells the next OnItemSelectionChanged to only
        /// rescale items, because the set highlight is already updated here. For sets of 3 and 2
        /// items, selecting set 1 scrolls to entry 4.
        /// </summary>
        public void OnSetChange()
        {
            if (_ScrollSnap._DisablePooling == false)
            {
                if (_IsScrollingItem)
                {
                    return;
                }
                _IsScrollingItem = true;
            }
            int sel = _SetViewScrollSnap.CurrentPage;
            Debug.Log("2 current set = " + sel);
            mFromSetChange = true;
            if (_ScrollSnap._DisablePooling == false)
            {
                GoToScreenX(mSetStartIndices[sel]);
            }
            else
            {
                _ScrollSnap.GoToScreen(mSetStartIndices[sel]);
            }

            // Moves the highlight from the previous set button to the newly selected one.
            if (mLastSelectedSet >= 0)
            {
                var setItem = _SetViewScrollSnap.ChildObjects[mLastSelectedSet].GetComponent<UiTimelineSetItem>();
                setItem.ActiveEffect(false);
            }

            var setItem1 = _SetViewScrollSnap.ChildObjects[sel].GetComponent<UiTimelineSetItem>();
            setItem1.ActiveEffect(true);
            mLastSelectedSet = sel;
        }

        /// <summary>
        /// Mirror of NextSet, stepping the set strip back one page.
        /// </summary>
        public void PrevSet()
        {
            if (_ScrollSnap._DisablePooling == false)
            {
                if (_IsScrollingItem)
                {
                    return;
                }
            }
            _SetViewScrollSnap.PreviousScreen();

            OnSetChange();
        }

        /// <summary>
        /// Every call starts the scale animation: the previous page resets to 1 and the current
        /// page grows towards 1.5. A change caused by a set change stops after that and consumes
        /// the flag. Repeats of the same index and an empty strip are also ignored. Otherwise the
        /// play effect moves to the new item. If the item's set differs from the highlighted one,
        /// the set strip follows it and the highlights swap.
        /// </summary>
        public void OnItemSelectionChanged(int index)
        {
            print("<color=blue><b> OnItemSelectionChanged </b></color>");
            IndexToScaleUp = _ScrollSnap._currentPage;
            IndexToScaleDown = _ScrollSnap._previousPage;
            mScaleTimer = 0;

            StartCoroutine(ScaleUp());

            if (mFromSetChange == true)
            {
                mFromSetChange = false;
                return;
            }

            Debug.LogError("ITEM SELECTION CHANGED......." + mLastSelectedItemIndex);
            if (index == mLastSelectedItemIndex)
                return;

            if (_ScrollSnap.ChildObjects.Length <= 0)
                return;

            mLastSelectedItemIndex = index;
            UiTimelineItem lastSelectedSetItem = mSelectedItem;
            Debug.LogError("mLastSelectedItemIndex =" + mLastSelectedItemIndex);
            // With pooling, a valid index here must still fall inside ChildObjects.
            mSelectedItem = _ScrollSnap.ChildObjects[index].GetComponent<UiTimelineItem>();
            PlayEffectAnimation(lastSelectedSetItem);

            int targetSetIndex = mSelectedItem.pSetIndex;
            Debug.LogError(">>> LS:: " + mLastSelectedSet);

            if (targetSetIndex == mLastSelectedSet)
            {
                return;
            }
            mSkip = true;
            // The set strip is moved at the end of the frame rather than inside this callback.
            StartCoroutine(GoToScreenAfterOneFrame(targetSetIndex));


            var setItem = _SetViewScrollSnap.ChildObjects[targetSetIndex].GetComponent<UiTimelineSetItem>();
            setItem.ActiveEffect(true);

            if (mLastSelectedSet >= 0)
            {
                var lastSetItem = _SetViewScrollSnap.ChildObjects[mLastSelectedSet].GetComponent<UiTimelineSetItem>();
                lastSetItem.ActiveEffect(false);
            }

            mLastSelectedSet = targetSetIndex;
            Debug.Log("last sel set = " + mLastSelectedSet);
        }

        IEnumerator GoToScreenAfterOneFrame(int aIndex)
        {
            yield return new WaitForEndOfFrame();
            _SetViewScrollSnap.GoToScreen(aIndex);
            yield return null;
        }


        /// <summary>
        /// Set by ItemSelectionChangeStarted and cleared by ItemSelectionChangeEnded. With pooling
        /// enabled, NextSet, PrevSet and OnSetChange do nothing while it is true.
        /// </summary>
        public bool _IsScrollingItem;

        public void ItemSelectionChangeStarted()
        {
            print("<color=blue><b> ItemSelectionChange Started </b></color>");
            _IsScrollingItem = true;
        }

        public void ItemSelectionChangeEnded(int index)
        {
            _IsScrollingItem = false;
            print("<color=blue><b> ItemSelectionChangeEnded </b></color>");
            Debug.Log("IndexToScaleUp = " + _ScrollSnap._currentPage);
            Debug.Log("IndexToScaleDown = " + _ScrollSnap._previousPage);
        }
        /// <summary>
        /// Each frame moves the scale a fraction of the remaining gap to 1.5, and that fraction is
        /// the time accumulated in mScaleTimer. The step therefore grows as time passes, and the
        /// loop ends after about one second. On the first frame the fraction is 0, so nothing
        /// changes; at 0.5 seconds half the remaining gap is covered in that frame.
        /// </summary>
        IEnumerator ScaleUp()
        {
            _ScrollSnap.ChildObjects[IndexToScaleDown].transform.Find("Item").GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            do
            {

                _ScrollSnap.ChildObjects[IndexToScaleUp].transform.Find("Item").GetComponent<RectTransform>().localScale =
                    Vector3.Lerp(_ScrollSnap.ChildObjects[IndexToScaleUp].transform.Find("Item").GetComponent<RectTransform>().localScale,
                    new Vector3(1.5f, 1.5f, 1f),
                    mScaleTimer
                    );
                mScaleTimer += Time.deltaTime;
                yield return null;
            } while (mScaleTimer < 1f);

        }
        #endregion

        private Transform mSelectedXform;
        private Transform mLastSelectedXform;

        int IndexToScaleUp;
        int IndexToScaleDown;
        float mScaleTimer;

        private UiTimelineItem mSelectedItem;
        private UiTimelineItem mLastSelectedItem;
        /// <summary>
        /// Does nothing until Show has been requested. After that it lets every created item update
        /// itself each frame.
        /// </summary>
        protected override void Update()
        {
            if (mIsShowCalled)
            {
                base.Update();
                for (int i = 0; i < mItems.Count; i++)
                {
                    mItems[i].UpdateItem();
                }
            }
        }

        bool mSkip = false;
        /// <summary>
        /// Set by OnSetChange and consumed by the next OnItemSelectionChanged.
        /// </summary>
        bool mFromSetChange = false;
        /// <summary>
        /// Target page for GoToScreenX and ScrollToDest.
        /// </summary>
        int mDestination = 0;
        /// <summary>
        /// Linear search of mSetData; the first entry with both indices matching is focused. Reward
        /// entries have item index -1, so passing -1 targets a set's reward tile. If nothing
        /// matches, nothing happens.
        /// </summary>
        public void SetSelectedItem(int aSetindex, int aSetItemIndex)
        {
            for (int i = 0; i < mSetData.Count; i++)
            {
                if (mSetData[i]._SetIndex == aSetindex)
                {
                    if (mSetData[i]._SetItemIndex == aSetItemIndex)
                    {
                        if (_ScrollSnap._DisablePooling == false)
                        {
                            GoToScreenX(i);
                        }
                        else
                        {
                            _ScrollSnap.GoToScreen(i);
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Searches the created items by their own set and item indices, and gives the first match
        /// its play button.
        /// </summary>
        public void SetPlayButtonOnMatchItem(int aSetindex, int aSetItemIndex)
        {
            for (int i = 0; i < mItems.Count; i++)
            {
                if (mItems[i]._SetIndex == aSetindex)
                {
                    if (mItems[i]._SetItemIndex == aSetItemIndex)
                    {
                        mItems[i].SetPlayButton(aSetindex, aSetItemIndex);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Turns off the previous item's play effect and starts the new one. mSelectedItem is
        /// assigned just before the only call, in OnItemSelectionChanged.
        /// </summary>
        void PlayEffectAnimation(UiTimelineItem aLastSelectedItem)
        {
            if (aLastSelectedItem != null)
            {
                if (aLastSelectedItem._EffectPlay != null)
                    aLastSelectedItem._EffectPlay.SetActive(false);
            }

            if (mSelectedItem._EffectPlay != null)
            {
                mSelectedItem._EffectPlay.SetActive(true);
                mSelectedItem.StartPlayEffect();
            }
        }

        /// <summary>
        /// Runs when the profile reports an unlocked set. Each locked item gets SetPlayButton with
        /// the last unlocked set and item. The loop stops at the first item in a needs-level state,
        /// after that item's lock has been handled.
        /// </summary>
        private void SetUnlockCallBack()
        {
            for (int i = 0; i < mItems.Count; i++)
            {
                if (mItems[i]._IsLock == true)
                {
                    mItems[i].SetPlayButton(ProfileManager.Instance.pUserData.pIndexOf_LastUnlockedLegendaryModeSet, ProfileManager.Instance.pUserData.pIndexOf_LastUnlockedLegendaryModeSetItem);
                }

                if (mItems[i]._IsNeedsLevelState == true)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Show Rate Us Popup
        /// </summary>
        /// <returns></returns>
        IEnumerator ShowRateUSPopup()
        {
            if (ProfileManager.Instance.pUserData.pLegendaryModeProgressionDataWin[StaticGameData.Instance.pGlobalDataInstance._RateUSMatchId] == 1)
            {
                if (ProfileManager.Instance.pUserData.pRateUS == 0)
                {
                }
            }
            yield return new WaitForEndOfFrame();
        }

        #endregion BIND_EVENTS

        /// <summary>
        /// Spins the loading icon in two chained tweens, to angle and then to twice the angle, each
        /// taking speed seconds. The cycle restarts only while the loading panel is active, so it
        /// stops after the cycle in which the panel is hidden.
        /// </summary>
        private void LoadingAnimation()
        {
            LeanTween.rotateZ(_LoadingAnimation, angle, speed).setOnComplete(() => {
                LeanTween.rotateZ(_LoadingAnimation, angle * 2, speed).setOnComplete(() =>
                {
                    if (_PanelLoading.activeSelf)
                        LoadingAnimation();
                });
            });
        }

        /// <summary>
        /// The set strip's parent and the loading panel are shown in turn, never together. Turning
        /// loading on also starts the spinner.
        /// </summary>
        private void SetLoadingStatus(bool aStatus)
        {
            _SetViewScrollSnap.transform.parent.gameObject.SetActive(!aStatus);
            _PanelLoading.SetActive(aStatus);
            if (aStatus)
                LoadingAnimation();
        }
        /// <summary>
        /// Seconds per tween step and its rotation in degrees, used by LoadingAnimation.
        /// </summary>
        private float speed = 0.5f;
        private float angle = 180;
    }

}
