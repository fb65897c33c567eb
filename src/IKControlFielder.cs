using UnityEngine;


/// <summary>
/// Fielder IK: both hands reach toward the ball object with separate weights, position only, no
/// rotation.
/// </summary>
[RequireComponent(typeof(Animator))]
public class IKControlFielder : MonoBehaviour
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
    bool doOnceInitialWait = false;

    // Use this for initialization
    void Start()
    {
        rightHandObj = GameObject.Find("ballPhysicsObj").transform;
        coreEngineInterfaceRef = GameObject.Find("CoreEngineInterfaceObj").GetComponent<CoreEngineInterfaceScript>();
        animator = GetComponent<Animator>();
        leftHandWeight = 0.0f;
        // Defaults give only the right hand a partial pull (0.5) until setWeight is called.
        rightHandWeight = 0.5f;
        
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

    /// <summary>
    /// Sets both hands to one value; Unity IK weights are meant to be in 0 to 1, where 0 leaves the
    /// animated pose and 1 places the hand exactly on the target.
    /// </summary>
    public void setWeight(float _weight)
    {
        leftHandWeight = _weight;
        rightHandWeight = _weight;
    }

    void LateUpdate()
    {
      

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
                        // Both goals use the same ball position, so with equal weights both hands
                        // converge on one point.
                        animator.SetIKPosition(AvatarIKGoal.LeftHand, rightHandObj.position);

                        animator.SetIKPositionWeight(AvatarIKGoal.RightHand, rightHandWeight);
                        animator.SetIKPosition(AvatarIKGoal.RightHand, rightHandObj.position);
                    }
            }

            //if the IK is not active, set the position and rotation of the hand and head back to the original position
            else
            {
                // Only the right hand weight is reset here; the left hand keeps whatever weight
                // was last set for this frame's IK pass.
                animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 0);
                animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 0);
                animator.SetLookAtWeight(0);
            }
        }
    }
}
