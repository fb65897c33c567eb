using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
namespace ss
{
	/// <summary>
	/// Base for every screen and dialog; registers itself with UiScreenManager on Start unless
	/// _StartDeActive is set.
	/// </summary>
	public class UiScreen : MonoBehaviour
	{
		protected UiScreenManager mUIManager;
		protected UiScreen mParent;
		protected List<UiScreen> mChildScreens;
		public bool _ShowOnAwake;
		public bool _StartDeActive;
		public bool _HideOnBack = true;
		/// <summary>
		/// The match's gameplay, set by the game screens (UiGame, UIGameQPM) once it has loaded;
		/// their child screens read it through mParent.
		/// </summary>
		[HideInInspector] public GamePlayBase _RefGamePlayAdapter;

		protected int mID;

		private bool mIsHidden = true;

		public int pID
		{
			get { return mID; }
		}

		protected virtual void Awake()
		{
			// Fetched again in Start, because the manager instance may not exist yet when this
			// Awake runs.
			mUIManager = UiScreenManager.pInstance;
		}

		protected virtual void Start()
		{

			if (mUIManager == null) {
				mUIManager = UiScreenManager.pInstance;
			}
			Debug.Log ("_StartDeActive = " + _StartDeActive);
			// A screen that starts deactivated is not registered with the manager until Show is
			// called.
			if (_StartDeActive) {
				gameObject.SetActive (false);
			} else {
				mUIManager.ShowScreen (this);
			}
			if (GetComponent<Canvas> () != null) {
				// A canvas on this object renders through the VR main camera, so it needs a
				// VRManager instance at Start.
				GetComponent<Canvas> ().worldCamera = VRManager.pVRManagerInstance.pCameraHandlerInstance.vrMainCamera;
			}
		}

		public virtual void OnEnter()
		{
			Debug.Log("<b>Screen Enter...</b>");
			
		}

		// Add functions or screens when this dialog or screen is hidden...
		public virtual void OnExit()
		{
			Debug.Log("<b>Screen Exit...</b>");
			
		}

		protected virtual void Update()
		{
		}

		// this property can be checked by Manager to destroy screen or not
		public virtual bool DestroyOnBack()
		{
			return false;
		}

		public virtual bool DeActivateOnBack()
		{
			return true;
		}
		public virtual void OnBack()
		{

		}

		// Add functions or screens when this dialog or screen is Showen...
		public virtual void Show()
		{
			gameObject.SetActive(true);
			UiScreenManager.pInstance.ShowScreen(this);
			mIsHidden = true;
		}

		
		// Add functions or screens when this dialog or screen is Hidden depends on request...
		public virtual void Hide()
		{
			mIsHidden = false;
		}

		public virtual void AddChildScreen(UiScreen screen)
		{
			if (mChildScreens == null) {
				mChildScreens = new List<UiScreen> ();
			}
			mChildScreens.Add (screen);
		}

		public virtual void ShowChildScreen(int SCREEN_ID)
		{
		}

		/// <summary>
		/// Links both ways: the parent also records this screen as a child, creating its list on
		/// first use.
		/// </summary>
		public void SetParent(UiScreen parentScreen)
		{
			mParent = parentScreen;
			parentScreen.AddChildScreen (this);
		}

		
		
	}

}
