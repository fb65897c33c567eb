using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace ss {
    /// <summary>
    /// Displays Season in TimelineMenu
    /// </summary>

    public partial class UiTimelineSetItem : MonoBehaviour {

        /// <summary>
        /// Holds ref to TimelineMenu
        /// </summary>
        UiLegendaryTimeline mTimelineMenuRef;

        /// <summary>
        /// Holds ref to Button
        /// </summary>
        Button mBtnRef;

        /// <summary>
        /// Batch image
        /// </summary>
        public UnityEngine.UI.Image _LineLeft;

        /// <summary>
        /// Batch image
        /// </summary>
        public UnityEngine.UI.Image _LineRight;

        /// <summary>
        /// Holds ref to Button Text
        /// </summary>
        public Text _ButtonText;

        /// <summary>
        /// Button text colours of the selected set and of the others.
        /// </summary>
        public Color _ActiveColor = Color.white;
        public Color _InactiveColor = new Color(0.5f, 0.5f, 0.5f, 1f);

        //-------To be set manually by checking in timeline---
        /// <summary>
        /// Set index
        /// </summary>
        public int mSetIndex;

        /// <summary>
        /// Global item index
        /// </summary>
        public int _GlobalItemIndex;
        //-------------------------------

        /// <summary>
        /// Awake this instance.
        /// </summary>
        void OnEnable() {
            // Both connector lines start hidden each time the item is enabled; the timeline turns
            // on the ones it needs after that.
            _LineLeft.gameObject.SetActive(false);
            _LineRight.gameObject.SetActive(false);
            if (null == mBtnRef) {
                mBtnRef = GetComponent<Button>();
            }
            // The listener is added on every enable and removed in OnDisable, so each
            // enable/disable cycle leaves exactly one click handler.
            mBtnRef.onClick.AddListener(() => {
                OnBtnClick();
            });


        }

        /// <summary>
        /// Raises the disable event.
        /// </summary>
        void OnDisable() {
            if (null != mBtnRef) {
                // RemoveAllListeners also drops any listener attached to this Button from
                // elsewhere, such as one set in the Inspector.
                mBtnRef.onClick.RemoveAllListeners();
            }
        }

        /// <summary>
        /// Setup the specified Index, RectTrans and DefaultPosition.
        /// </summary>
        /// <param name="aSetIndex">Index.</param>
        /// <param name="aTimelineRef">A match menu reference.</param>
        public void Setup(int aSetIndex, UiLegendaryTimeline aTimelineRef) {
            mSetIndex = aSetIndex;
            mTimelineMenuRef = aTimelineRef;
        }

        /// <summary>
        /// Active/Deactive Effects.
        /// </summary>
        /// <param name="active">set effect.</param>
        public void ActiveEffect(bool active) {
            if (true == active) {
                _ButtonText.color = _ActiveColor;
            } else {
                _ButtonText.color = _InactiveColor;
            }
        }


        /// <summary>
        /// To control buttonclick.
        /// </summary>
        public void OnBtnClick() {
            Debug.Log("<color=magenta> OnBtnClick </color>");

            // If Already scrolling, return
            if (mTimelineMenuRef._IsScrollingItem) {
                return;
            }

            // Check if we want scroll view pooling disabled
            if (!mTimelineMenuRef._ScrollSnap._DisablePooling) {
                // If Already scrolling, return
                if (mTimelineMenuRef._IsScrollingItem) {
                    return;
                }
            }

            // Setup must run before the first click, otherwise mTimelineMenuRef is null and the
            // click throws.
            mTimelineMenuRef._SetViewScrollSnap.GoToScreen(mSetIndex);
            // OnSetChange runs after GoToScreen, so it sees the scroll already aimed at mSetIndex.
            mTimelineMenuRef.OnSetChange();
        }
    }
}
