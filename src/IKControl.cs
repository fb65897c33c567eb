/*
 * Adjusts a batsman's animated pose: it pins the right hand to the ball through Animator IK and,
 * after animation each frame, adds an Euler offset to the spine or to both arms. Start caches the
 * Animator, the ballPhysicsObj transform and the core engine interface, so the scene must contain
 * objects with those names. Bone transforms come from the GetBatsmanBoneObj component on the same
 * object, fetched on the first LateUpdate after the engine's initial wait ends. No offsets are
 * applied before that.
 */
using UnityEngine;


[RequireComponent(typeof(Animator))]
public class IKControl : MonoBehaviour
{
    Vector3 spineAngle;
    protected Animator animator;

    public bool ikActive = false;

    private Transform rightHandObj = null;
    private Transform lookObj = null;
    private Transform spineObj = null;
    private Transform rightArmObj = null;
    private Transform leftArmObj = null;

    private CoreEngineInterfaceScript coreEngineInterfaceRef;

    float hipAngle;
    /// <summary>
    /// The two setters assign these flags together, so at most one is true; both start false.
    /// </summary>
    bool hipStatus;
    bool spineStatus;

    float returnCounter = 0;

    // Use this for initialization
    void Start()
    {
        animator = GetComponent<Animator>();
        rightHandObj = GameObject.Find("ballPhysicsObj").transform;
        coreEngineInterfaceRef = GameObject.Find("CoreEngineInterfaceObj").GetComponent<CoreEngineInterfaceScript>();
    }

    public void setHipAngle(float _angle)
    {
        hipStatus = true;
        spineStatus = false;
        hipAngle = _angle;
    }
    public void setspineAngle(Vector3 _angle)
    {
        spineStatus = true;
        hipStatus = false;
        spineAngle = _angle;
    }

    bool doOnceInitialWait = true;

    void LateUpdate()
    {
        
        if (doOnceInitialWait)
        {
            if (!coreEngineInterfaceRef.GetInitialWait())
            {
                doOnceInitialWait = false;
                spineObj = transform.GetComponent<GetBatsmanBoneObj>().GetSpineBonePositionObject().transform;
                rightArmObj = transform.GetComponent<GetBatsmanBoneObj>().GetBonePositionObject().transform;
                leftArmObj = transform.GetComponent<GetBatsmanBoneObj>().GetLeftHandBonePositionObject().transform;
                
            }
            // Returns even on the frame the bones are fetched, so offsets begin on the following
            // frame.
            return;
        }
        
        // The spine is offset while hipStatus is set; otherwise the arms are offset only while
        // spineStatus is false. Each axis is added to the bone's local Euler angle after the
        // Animator has posed it; for example, an x of 30 with spineAngle.x of 10 becomes 40.
        if (hipStatus) 
        {
            spineObj.localRotation = Quaternion.Euler(spineObj.localRotation.eulerAngles.x + spineAngle.x,
                spineObj.localRotation.eulerAngles.y + spineAngle.y,
                spineObj.localRotation.eulerAngles.z + spineAngle.z);
        }
        else
        {
            if (spineStatus == false)
            {
                rightArmObj.localRotation = Quaternion.Euler(rightArmObj.localRotation.eulerAngles.x + spineAngle.x,
                rightArmObj.localRotation.eulerAngles.y + spineAngle.y,
                rightArmObj.localRotation.eulerAngles.z + spineAngle.z);

                leftArmObj.localRotation = Quaternion.Euler(leftArmObj.localRotation.eulerAngles.x + spineAngle.x,
                leftArmObj.localRotation.eulerAngles.y + spineAngle.y,
                leftArmObj.localRotation.eulerAngles.z + spineAngle.z);
            }
        }
    }

    //a callback for calculating IK
    void OnAnimatorIK()
    {
        // The Animator calls this during its IK pass; with ikActive false, every IK goal is left
        // untouched.
        if (!ikActive)
        {
            return;
        }
        if (animator)
        {
            //if the IK is active, set the position and rotation directly to the goal. 
            if (ikActive)
            {
                    // Set the look target position, if one has been assigned
                    if (lookObj != null)
                    {
                        animator.SetLookAtWeight(1);
                        animator.SetLookAtPosition(lookObj.position);
                    }

                    // Set the right hand target position and rotation, if one has been assigned
                    if (rightHandObj != null)
                    {
                        // Weights of 1 make the right hand fully reach the ball's position and
                        // copy its rotation, overriding the animated hand.
                        animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);
                        animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1);
                        animator.SetIKPosition(AvatarIKGoal.RightHand, rightHandObj.position);
                        animator.SetIKRotation(AvatarIKGoal.RightHand, rightHandObj.rotation);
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
