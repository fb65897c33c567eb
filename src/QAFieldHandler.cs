/*
 * Moves or scales a target from UI buttons, in a mode picked by the GameObject's name. An object
 * named QAFields shifts its target and the UI screen manager along world z by factor. Any other
 * object scales its target uniformly by factor1. Start seeds the label and the running value from
 * the target.
 */
using UnityEngine;
using UnityEngine.UI;

public class QAFieldHandler : MonoBehaviour {

    public Transform toChangeValue;
    public Transform toChangeValue1;
    public float value;
    public float value1;
    public float min;
    public float max;
    public float min1;
    public float max1;
    public float factor;
    public float factor1;
    public Text FieldName;
    public Text value_Text;
    public Text valueNote;

    // Use this for initialization
    void Start()
    {
        FieldName.text = gameObject.name;
        // The same name test picks the mode here and in both step methods, so renaming the object
        // turns it into a scaler.
        if (gameObject.name == "QAFields") 
        {
            value_Text.text = "" + toChangeValue.transform.position.z;
            // The cast truncates, so a z of 2.7 starts the counter at 2 while the label shows 2.7.
            value = (int)toChangeValue.transform.position.z;
        }
        else
        {
            value_Text.text = "" + toChangeValue.transform.localScale.z;
            value1 = toChangeValue.transform.localScale.z;
        }
        
        // Read from the VRManager singleton, which must exist by Start. This replaces any value
        // set in the Inspector.
        toChangeValue1 = VRManager.pVRManagerInstance.pUIScreenManager.transform;
    }

    public void Incress()
    {
        // The bound is checked before the step, so value can end up past max. With max 10 and
        // factor 4, a value of 8 passes and becomes 12. The scaling branch is gated by value as
        // well.
        if (value > max)
            return;
        if (gameObject.name == "QAFields")
        {
            toChangeValue.transform.position = new Vector3(toChangeValue.transform.position.x, toChangeValue.transform.position.y, toChangeValue.transform.position.z + factor);
            toChangeValue1.transform.position = new Vector3(toChangeValue1.transform.position.x, toChangeValue1.transform.position.y, toChangeValue1.transform.position.z + factor);
            value += factor;
            value_Text.text = "" + value;
        }
        else
        {
            value1 += factor1;
            toChangeValue.transform.localScale = new Vector3(value1, value1, value1);
            value_Text.text = "" + value1;
        }
        
    }

    public void Decress()
    {
        if (value < min)
            return;
        if (gameObject.name == "QAFields")
        {
            toChangeValue.transform.position = new Vector3(toChangeValue.transform.position.x, toChangeValue.transform.position.y, toChangeValue.transform.position.z - factor);
            toChangeValue1.transform.position = new Vector3(toChangeValue1.transform.position.x, toChangeValue1.transform.position.y, toChangeValue1.transform.position.z - factor);
            value -= factor;
            value_Text.text = "" + value;
        }

        else
        {
            value1 -= factor1;
            toChangeValue.transform.localScale = new Vector3(value1, value1, value1);
            value_Text.text = "" + value1;
        }
        
    }
}
