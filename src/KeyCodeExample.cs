/*
 * Reports input for testing. Update logs every KeyCode pressed down this frame, and OnGUI puts the
 * code of the latest key event into keyCodeTxt. A coroutine started in Awake polls the joystick
 * names each frame and logs the first time any controller appears.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI;

public class KeyCodeExample : MonoBehaviour
{
    public Text keyCodeTxt;

    bool connected;

    void Awake()
    {
        StartCoroutine(CheckForControllers());
    }


    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.anyKey)
        {
            // Runs only while some key is held, then checks every KeyCode value, so several keys
            // pressed in the same frame are each logged.
            foreach (KeyCode kcode in Enum.GetValues(typeof(KeyCode)))
            {

                // Here you get all your keycodes ^^
                if (Input.GetKeyDown(kcode))
                    Debug.LogError("ALL KEY CODE :>>>" + kcode);

            }

        }
    }

    void OnGUI()
    {
        Event e = Event.current;
        if (e.isKey)
        {
            Debug.Log("Detected key code: " + e.keyCode);
            keyCodeTxt.text = e.keyCode.ToString();
            
        }
    }


    IEnumerator CheckForControllers()
    {
        while (true)
        {
            string[] temp_ControllerNamesArray = Input.GetJoystickNames();

            // Nothing in this class sets connected back to false, so "Connected" is logged once
            // per component lifetime.
            if (!connected && temp_ControllerNamesArray.Length > 0)
            {
                connected = true;
                Debug.LogError("Connected");
                
            }

            yield return null;
        }
    }
}
