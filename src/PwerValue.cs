/*
 * Debug panel for two values kept on the VRManager singleton. It steps multiplierValue up or down
 * by 10 or by 1 and mirrors it in the value label, and it flips UnlockAll. The singleton must
 * exist before Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class PwerValue : MonoBehaviour
{
    public Text note;
    public Text value;
    // Use this for initialization
    void Start ()
    {
        note.text = "BestRange= 100 to 200";
        value.text = "" + VRManager.pVRManagerInstance.multiplierValue;
    }
	
	public void IncreseByPointOne()
    {
        // Whatever the method name says, the step is 10, so 150 becomes 160. Nothing here holds
        // the value inside the 100 to 200 range given in the note.
        VRManager.pVRManagerInstance.multiplierValue = VRManager.pVRManagerInstance.multiplierValue + 10f;
        value.text = "" + VRManager.pVRManagerInstance.multiplierValue;
    }

    public void IncreseByPointZeroOne()
    {
        VRManager.pVRManagerInstance.multiplierValue = VRManager.pVRManagerInstance.multiplierValue + 1;
        value.text = "" + VRManager.pVRManagerInstance.multiplierValue;
    }

    public void DecreseByPointOne()
    {
        VRManager.pVRManagerInstance.multiplierValue = VRManager.pVRManagerInstance.multiplierValue - 10f;
        value.text = "" + VRManager.pVRManagerInstance.multiplierValue;
    }

    public void DecreseByPointZeroOne()
    {
        VRManager.pVRManagerInstance.multiplierValue = VRManager.pVRManagerInstance.multiplierValue - 1;
        value.text = "" + VRManager.pVRManagerInstance.multiplierValue;
    }


    public void OnValueChange()
    {
        // This flips the flag rather than reading the toggle's state, so the two match only if
        // they start out matching.
        VRManager.pVRManagerInstance.UnlockAll = !VRManager.pVRManagerInstance.UnlockAll;
    }
}
