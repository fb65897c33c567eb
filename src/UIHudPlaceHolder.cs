/*
 * Holds the core engine interface passed to Init so HUD children such as UIHudHeader can reach it.
 * While enabled, it also switches the game-over and header panels on GameManager state changes.
 * The replay and revive buttons go to the GameManager's gameplay instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHudPlaceHolder : MonoBehaviour
{
  #region VARIABLES
  private CoreEngineInterfaceScript mCoreEngineInterface;

   public GameObject _PanelHeader;
   public GameObject _PanelGameOver;
   public GameObject _PanelPause;
  #endregion

  #region UNITY_CALLBACKS
  #endregion

  #region PUBLIC_METHODS
  public CoreEngineInterfaceScript pCoreEngineInterface {
        get { return mCoreEngineInterface; }
    }

    /// <summary>
    /// pCoreEngineInterface stays null until this is called, and the header's Run, CancelRun, Dive
    /// and Loft dereference it.
    /// </summary>
    public void Init(CoreEngineInterfaceScript ce) {
        mCoreEngineInterface = ce;
    }
  #endregion

  #region PRIVATE_METHODS
  void Start () {		
	}

  void OnEnable() {
		GameManager.RegisterGameManagerStateChangeCallBack(GameManagerStateChangeReceiver);
  }

  void OnDisable() {
		GameManager.UnRegisterGameManagerStateChangeCallBack(GameManagerStateChangeReceiver);
  }

  /// <summary>
  /// Every state change first closes the game-over panel, so it stays open only for OVER. RUNNING
  /// shows the header, which is never hidden here.
  /// </summary>
  private void GameManagerStateChangeReceiver(GameManagerStates aState) {
		if(_PanelGameOver.activeInHierarchy) {
			_PanelGameOver.SetActive(false);
		}

		if(aState == GameManagerStates.OVER) {            
			_PanelGameOver.gameObject.SetActive(true);
  	}

		if(aState == GameManagerStates.RUNNING) {
      _PanelHeader.SetActive(true);
		}
  }

  public void ReplyButtonClickEvent() {
    // The GameManager is looked up on every click rather than cached.
    FindObjectOfType<GameManager>().pGamePlayInstance.Restart();
  }

  public void ReviveButtonClickEvent() {
    FindObjectOfType<GameManager>().pGamePlayInstance.Revive();
  }
  #endregion
}
