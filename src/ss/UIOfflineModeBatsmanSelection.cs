/*
 * Offline-mode batsman-selection overlay. It registers itself with the camera handler on Awake.
 * Continue applies the UIBatsmanSelectionTable under this screen and then hides it.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace ss
{
	public class UIOfflineModeBatsmanSelection : UiOverlayScreen
	{
		public UIOfflineModeBatsmanSelection()
		{

		}

		protected override void Awake()
		{
			base.Awake();
			mID = UiScreenID.SCREEN_OFFLINE_BATSMAN_SELECTION;
			VRManager.pVRManagerInstance.pCameraHandlerInstance.pUIOfflineModeBatsmanSelection = this;
		}

		public override void Show()
		{
			UiScreenManager.pInstance.StackCountOnEscap(1);
			base.Hide();
			base.Show();
			UiScreenManager.pInstance.StackCountOnEscap(2);
		}

		public override void OnBack()
		{
			base.OnBack();
			ShowToast.Instance.ShowToastOnUiThread(I2Utility.Instance.GetTermValue(LocalizationKey.KEY_BACK_KEY_IS_NOT_WORK.ToString()));
		}

		public void OnContinue()
		{
			// GetComponentInChildren returns the first active table under this screen, or null, so
			// a table must sit beneath it when Continue is pressed.
			base.GetComponentInChildren<UIBatsmanSelectionTable>().Apply();
			UiScreenManager.pInstance.StackCountOnEscap(1);
			Hide();
		}
	}
}
