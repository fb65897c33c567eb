/*
 * Holds a cricketer's scene parts and switches them at run time. Cap-related objects registered
 * through the setters are shown or hidden together, animation events flag the power frame on the
 * ball physics of the core engine passed to Init, and the five hero renderers swap shaders for day
 * or night. Init must run before the power-frame events have any effect.
 */
using UnityEngine;

public class CricketCharacter : MonoBehaviour
{

    /// <summary>
    /// Hero helmet mesh renderer
    /// </summary>
    public MeshRenderer TelreliaHelmet;
    /// <summary>
    /// bat SkinnedMesh Renderer
    /// </summary>
    public SkinnedMeshRenderer TelreliaBat1;
    /// <summary>
    /// body SkinnedMesh Renderer
    /// </summary>
    public SkinnedMeshRenderer TelreliaBody;
    /// <summary>
    /// gloves left hand SkinnedMesh Renderer
    /// </summary>
    public SkinnedMeshRenderer TelreliaHand;
    /// <summary>
    /// hero head and neck SkinnedMesh Renderer
    /// </summary>
    public SkinnedMeshRenderer TelreliaHead;

    /// <summary>
    /// Serialized parts are set in the inspector and exposed read-only through the p-prefixed
    /// properties.
    /// </summary>
    [SerializeField]
    private CharacterVariation.CharacterType _CharacterType;
    [SerializeField]
    private GameObject _Torso_MeshGO;
    [SerializeField]
    private GameObject _Skin_MeshGO;
    [SerializeField]
    private GameObject _headGearGO;
    [SerializeField]
    private GameObject _markerGO;
    [SerializeField]
    private GameObject _headRoot;
    [SerializeField]
    private GameObject _headMesh;
    public GameObject _Bat;

    //Gameobjects which extend as per number of costume models
    private GameObject mCapGo;
    /// <summary>
    /// Like mCapGo, these stay null until their Set...Object method runs, and SetCap skips any that
    /// are null.
    /// </summary>
    private GameObject mGoggleGo;
    private GameObject mHalfHairGo;
    private GameObject mFullHairGo;
    private GameObject mHelmetGo;
    public GameObject _BlobShadow;

    /// <summary>
    /// Reference to coreEngine object inthe game
    /// </summary>
    CoreEngineInterfaceScript mCoreEngineRef;

    /// <summary>
    /// Without this call, mCoreEngineRef stays null and PowerFrameStart and PowerFrameEnd only log.
    /// </summary>
    public void Init(CoreEngineInterfaceScript aCEI )
    {
        mCoreEngineRef = aCEI;
    }
    /******************************* PROPERTIES ****************************/
    public CharacterVariation.CharacterType pCharacterType
    {
        get { return _CharacterType; }
    }

    public GameObject pTorso_MeshGO
    {
        get { return _Torso_MeshGO; }
    }
    public GameObject pSkin_MeshGO
    {
        get { return _Skin_MeshGO; }
    }
    public GameObject pHeadGearGO
    {
        get { return _headGearGO; }
    }
    public GameObject pMarkerGO
    {
        get { return _markerGO; }
    }
    public GameObject pHeadRoot
    {
        get { return _headRoot; }
    }
    public GameObject pHeadMesh
    {
        get { return _headMesh; }
    }

    /// <summary>
    /// These setters only store references; nothing is shown or hidden until SetCap runs.
    /// </summary>
    public void SetCapObject(GameObject aCapObject)
    {
        mCapGo = aCapObject;
    }
    public void SetGoggleObject(GameObject aGoggleObject)
    {
        mGoggleGo = aGoggleObject;
    }
    public void SetHalfHairObject(GameObject aHalfHairObject)
    {
        mHalfHairGo = aHalfHairObject;
    }
    public void SetFullHairObject(GameObject aFullHairObject)
    {
        mFullHairGo = aFullHairObject;
    }
    public void SetHelmetObject(GameObject aHelmetObject)
    {
        mHelmetGo = aHelmetObject;
    }

    /// <summary>
    /// Passing true shows the cap, half hair and goggles and hides the full hair; false does the
    /// reverse, so only one hair variant is visible when both are registered.
    /// </summary>
    public void SetCap(bool aState)
    {
        if(null != mCapGo)
        {
            mCapGo.SetActive(aState);
        }
        if (null != mHalfHairGo)
        {
            mHalfHairGo.SetActive(aState);
        }
        if (null != mFullHairGo)
        {
            mFullHairGo.SetActive(!aState);
        }
        if (null != mGoggleGo)
        {
            mGoggleGo.SetActive(aState);
        }
    }

    /// <summary>
    /// Called from animation events.
    /// </summary>
    public void PowerFrameStart()
    {
        // The rich-text tags colour the message red and bold in the Unity console.
        Debug.Log("<color=red><b> PowerFrameStart </b></color>");
        if (null != mCoreEngineRef)
        {
            // This flag is set true here and false in PowerFrameEnd, so it spans the animation
            // frames between the two events.
            mCoreEngineRef.getBallPhysicsScript()._InPowerFrame = true;
        }
    }

    /// <summary>
    /// Called from animation events.
    /// </summary>
    public void PowerFrameEnd()
    {
        Debug.Log("<color=red><b> PowerFrameEnd </b></color>");
        if (null != mCoreEngineRef)
        {
            mCoreEngineRef.getBallPhysicsScript()._InPowerFrame = false;
        }
    }

    /// <summary>
    /// Changes the shader of each mesh based on mode of game.
    /// </summary>
    /// <param name="aIsNightMode">Mode of the game.</param>
    public void SetHeroMaterialAccordingToGameMode(bool aIsNightMode)
    {
        // Renderer.material gives each renderer its own material instance, so unlike a
        // sharedMaterial change, this shader swap stays on this character; every Telrelia field
        // must be assigned, or the call throws.
        if (aIsNightMode)
        {
            TelreliaHelmet.material.shader = Shader.Find("Character/CharacterSurfaceShader_NoShadow");
            TelreliaBat1.material.shader = Shader.Find("Character/CharacterSurfaceShader_NoShadow");
            TelreliaBody.material.shader = Shader.Find("Character/CharacterSurfaceShader_NoShadow");
            TelreliaHand.material.shader = Shader.Find("Character/CharacterSurfaceShader_NoShadow");
            TelreliaHead.material.shader = Shader.Find("Character/CharacterSurfaceShader_NoShadow");
        }
        else
        {
            TelreliaHelmet.material.shader = Shader.Find("Character/CharacterSurfaceShader");
            TelreliaBat1.material.shader = Shader.Find("Character/CharacterSurfaceShader");
            TelreliaBody.material.shader = Shader.Find("Character/CharacterSurfaceShader");
            TelreliaHand.material.shader = Shader.Find("Character/CharacterSurfaceShader");
            TelreliaHead.material.shader = Shader.Find("Character/CharacterSurfaceShader");
        }
    }
}
