/*
 * Shows the reward amounts from the global static game data. On Continue it grants those same XP,
 * reputation and premium-currency amounts through ProfileManager and saves the FTUE mode as
 * LEGENDARY, passing sync tags. OnSyncCompleted then loads the Home scene as a single scene
 * whatever aSuccess is.
 */
using UnityEngine;
using ss;

public class UIFTUEInGameFinished : MonoBehaviour {
  #region Private Member Fields
  [SerializeField]private UnityEngine.UI.Text
    _RewardXPText;
	
  [SerializeField]private UnityEngine.UI.Text
    _RewardRPText;
	
  [SerializeField]private UnityEngine.UI.Text
    _RewardCurrencyText;

  /// <summary>
  /// This is the guard for ContinueClicked. It starts false and is never reset, so one instance
  /// grants rewards once.
  /// </summary>
  private bool mRewardsGranted;
  #endregion

  #region Public Member Functions
  public void Start() 
  {
    _RewardXPText.text = StaticGameData.Instance.pGlobalDataInstance._FtueRewardXP.ToString ();
    _RewardRPText.text = StaticGameData.Instance.pGlobalDataInstance._FtueRewardRP.ToString ();
    _RewardCurrencyText.text = StaticGameData.Instance.pGlobalDataInstance._FtueRewardPremiumCurrency.ToString ();
}

  public void ContinueClicked() {
    // Rewards are granted only on the first call; a repeated tap does nothing.
    if (mRewardsGranted) {
      return;
    }
    mRewardsGranted = true;
    // The displayed text and the grant both read the same global fields, so the amounts shown
    // match what is added.
    ProfileManager.Instance.AddXp (StaticGameData.Instance.pGlobalDataInstance._FtueRewardXP, null, false, null);
    ProfileManager.Instance.AddReputationPoint (StaticGameData.Instance.pGlobalDataInstance._FtueRewardRP, null, true, "TAG_SYNC_POINT_PROFILE_SCORE_SYNC");
    ProfileManager.Instance.AddPremiumCurrency (StaticGameData.Instance.pGlobalDataInstance._FtueRewardPremiumCurrency, true, false, "TAG_SYNC_POINT_WALLET_UPDATE_SYNC");

    ProfileManager.Instance.SaveFtue (ProfileData.FTUEMode.LEGENDARY, "TAG_SYNC_POINT_USER_ATTRIB_SYNC");
  }

  public void OnSyncCompleted(bool aSuccess) {
    MainContoller.pInstance.SwitchScene ("Home", UnityEngine.SceneManagement.LoadSceneMode.Single);
  }
  #endregion 
}
