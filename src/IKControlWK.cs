using UnityEngine;


/// <summary>
/// Wicketkeeper IK: same two-handed reach as the fielder, but the ball target is resolved only
/// after the initial wait ends.
/// </summary>
[RequireComponent(typeof(Animator))]
public class IKControlWK : MonoBehaviour
{
    private float leftHandWeight;
    private float rightHandWeight;
    protected Animator animator;

    public bool ikActive = false;

    private Transform rightHandObj = null;
    private Transform lookObj = null;
    private Transform spineObj = null;
    private Transform rightArmObj = null;
    private Transform leftArmObj = null;

    private CoreEngineInterfaceScript coreEngineInterfaceRef;

    float hipAngle;
    bool hipStatus;

    float returnCounter = 0;

    float spineAngle = 10;
    bool doOnceInitialWait = true;

    // Use this for initialization
    void Start()
    {
        animator = GetComponent<Animator>();
        leftHandWeight = 0.5f;
        // Both hands start at half weight, so the keeper reaches with both gloves by default.
        rightHandWeight = 0.5f;
        coreEngineInterfaceRef = GameObject.Find("CoreEngineInterfaceObj").GetComponent<CoreEngineInterfaceScript>();

    }

    public void setHipAngle(float _angle)
    {
        hipStatus = true;
        hipAngle = _angle;
    }

    public float getSpinAngle()
    {
        return spineAngle;
    }

    public void setspineAngle(float _angle)
    {
        hipStatus = false;
        spineAngle = _angle;
    }

    public void setWeight(float _weight)
    {
        leftHandWeight = _weight;
        rightHandWeight = _weight;
    }

    void LateUpdate()
    {
        // Until the core engine reports the initial wait over, rightHandObj stays null and
        // OnAnimatorIK sets no hand goals.
        if (doOnceInitialWait)
        {
            if (!coreEngineInterfaceRef.GetInitialWait())
            {
                doOnceInitialWait = false;
                
                // Found by name once; if the ball object does not exist at that moment this throws
                // and no later retry happens because the flag is already cleared.
                rightHandObj = GameObject.Find("ballPhysicsObj").transform;
            }
            else
                return;
        }

    }

    //a callback for calculating IK
    void OnAnimatorIK()
    {
        if (animator)
        {
            //if the IK is active, set the position directly to the goal. 
            if (ikActive)
            {
                // Set the look target position, if one has been assigned
                if (lookObj != null)
                {
                    animator.SetLookAtWeight(1);
                    animator.SetLookAtPosition(lookObj.position);
                }

                // Set both hand target positions, if a target has been assigned
                if (rightHandObj != null)
                {
                    animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, leftHandWeight);
                    // Left and right goals share the ball position, so setWeight controls how far
                    // both gloves close onto it together.
                    animator.SetIKPosition(AvatarIKGoal.LeftHand, rightHandObj.position);

                    animator.SetIKPositionWeight(AvatarIKGoal.RightHand, rightHandWeight);
                    animator.SetIKPosition(AvatarIKGoal.RightHand, rightHandObj.position);
                }
            }

            //if the IK is not active, set the position and rotation of the hand and head back to the original position
            else
            {
                animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 0);
                animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 0);
                animator.SetLookAtWeight(0);
            }
        }
    }
}
