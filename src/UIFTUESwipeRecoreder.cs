/*
 * Waits for one shot selection and reports whether its zone name equals the requested region. It
 * then stops listening and deactivates its own GameObject.
 */
using UnityEngine;

public class UIFTUESwipeRecoreder : MonoBehaviour {
  #region Public Member Functions
  // Use this for initialization
  public void Start() {
  }

  /// <summary>
  /// /////////////////////////////////////To be called externally /////////////
  /// </summary>
  /// <param name="aRegion">A region.</param>
  /// <param name="aCallBack">A call back.</param>
  public void RecordForRegion(string aRegion, OnSwipeCallBack aCallBack) {
    // RecordForRegion must run first, because OnShotSelection invokes the stored callback without
    // a null check.
    mTargetRegion = aRegion;
    mOnSwipeCallBack = aCallBack;
    ShotSelectionData.RegisterShotSelctedCallBack (OnShotSelection);
  }

  public void OnShotSelection(ShotSelectionData.Zone aZone) {
    // The comparison is ordinal, so names must match exactly, case included; e.g. target "Left"
    // against zone "left" reports false.
    mOnSwipeCallBack (string.CompareOrdinal (mTargetRegion, aZone._Name) == 0);
    mOnSwipeCallBack = null;
    ShotSelectionData.UnRegisterShotSelctedCallBack (OnShotSelection);
    gameObject.SetActive (false);
  }
  #endregion

  #region Private Member Fields
  private OnSwipeCallBack mOnSwipeCallBack;
  [SerializeField]private GameObject _SwipeDirectionGO;
  private string mTargetRegion;
  #endregion

  #region delegate
  public delegate void OnSwipeCallBack(bool aIsSuccss);
  #endregion
}
