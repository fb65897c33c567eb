/*
 * Animates and re-skins a crowd of child sprites. Start clones _Material once per
 * AnimationVariation and attaches a CrowdAnim that drives each clone with that variation's cells
 * and rate. It then gives every child SpriteRenderer one clone at random, so sprites sharing a
 * clone animate in step. Gameplay events switch all sprites to the four-and-six crowd sprite on
 * RUN_FOUR or RUN_SIX, and back to the normal sprite on BOWLER_READYTO_BOWL.
 */
using UnityEngine;

public class CrowdAnimManager : MonoBehaviour
{
    #region public variables
    public Material _Material;
    public Sprite _NormalCrowdTexture;
    public Sprite _Forrun_Sixrun_CrowdTexture;
    /// <summary>
    /// Each entry yields one material clone and one CrowdAnim; an unset or empty list leaves the
    /// sprites' materials untouched.
    /// </summary>
    public AnimationVariation[] animationVariationList;

    [System.Serializable]
    public struct AnimationVariation
    {
        public int[] cellSequence;
        public float refreshRate;
    }
    #endregion

    #region private variables
    SpriteRenderer[] sprites = null;

    private Material _CrowdMaterial;

    // UV parameters
    public int row = 1;
    public int col = 1;
    #endregion

    #region unity callback methods
    // Use this for initialization
    void Start()
    {
        sprites = GetComponentsInChildren<SpriteRenderer>();
        if (animationVariationList != null && animationVariationList.Length > 0)
        {
            Material[] materialArray = new Material[animationVariationList.Length];
            for (int i = 0; i < animationVariationList.Length; i++)
            {
                materialArray[i] = new Material(_Material);
                // row and col are shared by every variation, so all clones are cut into the same
                // grid.
                gameObject.AddComponent<CrowdAnim>().StartAnimation(row, col, animationVariationList[i].cellSequence, animationVariationList[i].refreshRate, materialArray[i]);
            }

            for (int i = 0; i < sprites.Length; i++)
                sprites[i].sharedMaterial = materialArray[Random.Range(0, animationVariationList.Length)];
        }
    }

    void OnEnable()
    {
        GamePlayEventBroadcasting.RegisterGamePlayEventCallback(GamePlayEventReceiver);
    }

    void OnDisable()
    {
        GamePlayEventBroadcasting.UnRegisterGamePlayEventCallback(GamePlayEventReceiver);
    }
    #endregion
    public void ActivateCrowdForForAndSixEvent()
    {
        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i].sprite = _Forrun_Sixrun_CrowdTexture;
        }
    }

    public void ActivateNormalCrowd()
    {
        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i].sprite = _NormalCrowdTexture;
        }
    }

    public void GamePlayEventReceiver(GamePlayEventBroadcasting.Event aEvent)
    {
        switch (aEvent)
        {
            case GamePlayEventBroadcasting.Event.RUN_FOUR:
            case GamePlayEventBroadcasting.Event.RUN_SIX:
                ActivateCrowdForForAndSixEvent();
                break;
            case GamePlayEventBroadcasting.Event.BOWLER_READYTO_BOWL:
                ActivateNormalCrowd();
                break;
        }
    }
}
