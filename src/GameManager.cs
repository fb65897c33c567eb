/*
 * Drives a match scene's lifecycle through a StateController and picks the gameplay component for
 * the current game mode. Awake builds the controller and registers its states, OnEnable hooks
 * StateChangeReceiver into it, and Start finds the core engine before starting the controller, so
 * engine calls work only after Start. Load attaches audio, gameplay and event broadcasting
 * components, and StartMatch then moves to RUNNING. State changes and load success are relayed to
 * subscribers through static delegates.
 */
using UnityEngine;


public class GameManager : MonoBehaviour {

	public delegate void GameLoadedSuccessfullyDelegate();
	public delegate void GameManagerStateChangeDelegate(GameManagerStates aState);


	private CoreEngineInterfaceScript mCoreEngineRef;

	public CoreEngineInterfaceScript pCoreEngineRef
	{
		get { return mCoreEngineRef;}		
	}
	// Commentator
	public Commentator _Commentator;
	/// <summary>
	/// Does nothing when no Commentator is assigned in the inspector.
	/// </summary>
	public void InitCommentator(int aTotalOver, int aTargetScore, ScoreCard aScoreCard)
	{
		if (null != _Commentator)
		{
			_Commentator.Init (aTotalOver, aTargetScore, aScoreCard);
		}
	}
	


	private GameManagerStates mCurrGameManagerState;
	public GameManagerStates pCurrGameManagerState
	{
		// Reads the controller's current state id and casts it to the enum, rather than reading
		// the cached field.
		get { return (GameManagerStates) mStateController.GetCurrStateInfo().pStateId;}
	}

	protected GamePlayEventBroadcasting mGamePlayEventBroadCasting;
	public GamePlayEventBroadcasting pGamePlayEventBroadCasting
	{
		get { return mGamePlayEventBroadCasting;}
	}

    private IGamePlay mGamePlay;
    public IGamePlay pGamePlayInstance
    {
        get { return mGamePlay; }
    }

    public GameMode pGameMode
    {
        get { return ProfileManager.Instance.GetCurrGameMode(); }
    }

    private void Awake()
    {
        // Created in Awake so it already exists when OnEnable registers the callback, since Unity
        // runs Awake before OnEnable.
        mStateController = new StateController();

        // Loading
        mStateController.RegisterState(new StateLoading(this, 0));
        mStateController.RegisterState(new StateEmpty(2));
        mStateController.RegisterState(new StateEmpty(3));
        mStateController.RegisterState(new StateEmpty(4));
    }

    private void OnEnable()
    {
        mStateController.RegisterCallBack(StateChangeReceiver);
    }
    private void OnDisable()
    {
        mStateController.UnRegisterCallBack(StateChangeReceiver);
    }

    private StateController mStateController;

    private void Start()
    {
        // Looked up in Start, not Awake, so Load, StartMatch and SetWhiteball must not run before
        // this.
        mCoreEngineRef = FindObjectOfType(typeof(CoreEngineInterfaceScript)) as CoreEngineInterfaceScript;
        // Starts the controller only after the engine reference is set, so states can use
        // pCoreEngineRef.
        mStateController.Start();
    }

    private void Update()
    {

        mStateController.Update();
    }


    /// <summary>
    /// Switches to RUNNING first, then picks the ball shader from the stadium scene name: a name
    /// containing "_Night" gets the no-shadow variant. The NightMode argument is not read.
    /// </summary>
    public void StartMatch(bool NightMode = false)
    {
        ChangeState(GameManagerStates.RUNNING);
        if (ProfileManager.Instance.GetCurrPlayingMatchData()._StadiumSceneName.Contains("_Night"))
        {
            MeshRenderer[] childs = mCoreEngineRef.getBallPhysicsScript().gameObject.GetComponentsInChildren<MeshRenderer>();
            foreach (MeshRenderer child in childs)
            {
                // Reading material on a renderer gives that renderer its own copy, so the shader
                // swap touches only the ball's renderers.
                child.material.shader = Shader.Find("Character/CharacterSurfaceShader_NoShadow");
            }

        }
        else
        {
            MeshRenderer[] childs = mCoreEngineRef.getBallPhysicsScript().gameObject.GetComponentsInChildren<MeshRenderer>();
            foreach (MeshRenderer child in childs)
            {
                child.material.shader = Shader.Find("Character/CharacterSurfaceShader");
            }
        }

    }


    public Material _BallWhite;

    public void SetWhiteball()
    {
        // Only the first MeshRenderer found under the ball gets the white material. The shader is
        // applied after this so the new material also gets the day or night shader.
        mCoreEngineRef.getBallPhysicsScript().gameObject.GetComponentInChildren<MeshRenderer>().material = _BallWhite;
        if (ProfileManager.Instance.GetCurrPlayingMatchData()._StadiumSceneName.Contains("_Night"))
        {
            MeshRenderer[] childs = mCoreEngineRef.getBallPhysicsScript().gameObject.GetComponentsInChildren<MeshRenderer>();
            foreach (MeshRenderer child in childs)
            {
                child.material.shader = Shader.Find("Character/CharacterSurfaceShader_NoShadow");
            }

        }
        else
        {
            MeshRenderer[] childs = mCoreEngineRef.getBallPhysicsScript().gameObject.GetComponentsInChildren<MeshRenderer>();
            foreach (MeshRenderer child in childs)
            {
                child.material.shader = Shader.Find("Character/CharacterSurfaceShader");
            }
        }

    }

    /// <summary>
    /// Each call adds new components to this object.
    /// </summary>
    public void Load()
    {
        // An AudioEventsReceiver is added on every Load.
        gameObject.AddComponent<AudioEventsReceiver>();

       

        switch (pGameMode)
        {
            case GameMode.LEGEND:
                // Only LEGEND turns legendary mode on. The default case adds the legendary
                // gameplay but leaves the engine flag as it was.
                mCoreEngineRef.setLegendaryMode(true);
                mGamePlay = gameObject.AddComponent<GamePlayLegendaryMode>();
                break;
            case GameMode.EVENT:
                mCoreEngineRef.setLegendaryMode(false);
                mGamePlay = gameObject.AddComponent<GamePlayEventMode>();
                break;
            case GameMode.OFFLINE:
                // OFFLINE adds no gameplay component, so pGamePlayInstance stays as before.
                mCoreEngineRef.setLegendaryMode(false);
               break;
          case GameMode.QuickPlay:
                mCoreEngineRef.setLegendaryMode(false);
                mGamePlay = gameObject.AddComponent<GamePlaySeasonMode>();
                break;
           default:
                mGamePlay = gameObject.AddComponent<GamePlayLegendaryMode>();
                break;
        }


        // Added in every mode, after the gameplay component.
        mGamePlayEventBroadCasting = gameObject.AddComponent<GamePlayEventBroadcasting>();
    }


    public void ForceRestartState(GameManagerStates aNextState)
    {
        // Same as ChangeState but passes true to the controller.
        mStateController.SetState((int) aNextState, true);
    }

    public void ChangeState(GameManagerStates aNextState)
    {
        mStateController.SetState((int) aNextState);
    }

    #region GameLoadedSuccessfullyCallBacks

    public void BroadCastGameLoadSuccssEvent()
    {
        if (null != mGameLoadedSuccessfullyCallBack)
        {
            mGameLoadedSuccessfullyCallBack();
        }
    }

    /// <summary>
    /// Static, so subscribers are shared by all GameManager instances and remain after one is
    /// destroyed unless they unregister.
    /// </summary>
    static private GameLoadedSuccessfullyDelegate mGameLoadedSuccessfullyCallBack;

    static public void RegisterGameLoadSuccessCallBack(GameLoadedSuccessfullyDelegate aCallBack)
    {
        mGameLoadedSuccessfullyCallBack += aCallBack;
    }

    static public void UnRegisterGameLoadSuccessCallBack(GameLoadedSuccessfullyDelegate aCallBack)
    {
        mGameLoadedSuccessfullyCallBack -= aCallBack;
    }

    #endregion GameLoadedSuccessfullyCallBacks


    #region Gamestate change

    static private GameManagerStateChangeDelegate mGameManagerStateChangeCallBack;

    static public void RegisterGameManagerStateChangeCallBack(GameManagerStateChangeDelegate aCallBack)
    {
        mGameManagerStateChangeCallBack += aCallBack;
    }

    static public void UnRegisterGameManagerStateChangeCallBack(GameManagerStateChangeDelegate aCallBack)
    {
        mGameManagerStateChangeCallBack -= aCallBack;
    }

    /// <summary>
    /// Registered with the controller only while this component is enabled. Subscribers are told
    /// before the cached state field is updated.
    /// </summary>
    public void StateChangeReceiver(int aStateId)
    {
        if (null != mGameManagerStateChangeCallBack)
        {
            mGameManagerStateChangeCallBack((GameManagerStates)aStateId);
        }
        mCurrGameManagerState = (GameManagerStates)aStateId;
    }
    #endregion

    public UICutScene _UICutScene;
}
