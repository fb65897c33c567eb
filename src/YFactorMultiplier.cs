/*
 * Debug panel that steps VRManager.yValue by 1 or 0.1 and shows the result, with a note giving 1
 * to 2 as the best range. The VRManager singleton must exist before Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class YFactorMultiplier : MonoBehaviour
{
    public Text note;
    public Text value;
    // Use this for initialization
    void Start()
    {
        note.text = "BestRange= 1 to 2";
        value.text = "" + VRManager.pVRManagerInstance.yValue;
    }

    public void IncreseByPointOne()
    {
        // Whatever the method name says, this steps by 1, so 1.5 becomes 2.5. Nothing keeps the
        // value inside the range given in the note.
        VRManager.pVRManagerInstance.yValue = VRManager.pVRManagerInstance.yValue + 1f;
        value.text = "" + VRManager.pVRManagerInstance.yValue;
    }

    public void IncreseByPointZeroOne()
    {
        VRManager.pVRManagerInstance.yValue = VRManager.pVRManagerInstance.yValue + 0.1f;
        value.text = "" + VRManager.pVRManagerInstance.yValue;
    }

    public void DecreseByPointOne()
    {
        VRManager.pVRManagerInstance.yValue = VRManager.pVRManagerInstance.yValue - 1f;
        value.text = "" + VRManager.pVRManagerInstance.yValue;
    }

    public void DecreseByPointZeroOne()
    {
        VRManager.pVRManagerInstance.yValue = VRManager.pVRManagerInstance.yValue - 0.1f;
        value.text = "" + VRManager.pVRManagerInstance.yValue;
    }
}
