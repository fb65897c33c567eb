/*
 * Drives the VR help tips for a gaze pointer: entering an element shows a controller prompt, and
 * leaving it clears the text and starts a countdown that ends in a head-movement hint. All three
 * public methods return at once while the KEY_TIPS_TOGGLE preference is true. The pointer handlers
 * and the coroutine share isPointerInteractive, which decides whether the final hint appears.
 */
using System.Collections;
using UnityEngine;

public class CustomReticlePointer : MonoBehaviour
{
	public GameObject vrHelpParent;
	public UnityEngine.UI.Image vrContollerImg;
	public UnityEngine.UI.Image vrRotationHelpImg;

	public UnityEngine.UI.Text _text;

	private bool isPointerInteractive = false;
	private float currCountdownValue = 0;
    private float _time = 0;

    // Use this for initialization
    void Start()
	{
		
	}

	public void onPointerEnter(bool isInteractive)
	{
		if (PlayerPrefsPlus.GetBool("KEY_TIPS_TOGGLE", false))
			return;

		_text.text = "PRESS BUTTON USING CONTROLLER.";

		isPointerInteractive = isInteractive;
		vrContollerImg.gameObject.SetActive(true);
		vrRotationHelpImg.gameObject.SetActive(false);
		
	}

	public void onPointerExit()
	{
		
		if (PlayerPrefsPlus.GetBool("KEY_TIPS_TOGGLE", false))
			return;
        
        _text.text = string.Empty;
        vrContollerImg.gameObject.SetActive(false);
		vrRotationHelpImg.gameObject.SetActive(false);
		isPointerInteractive = false;

		// isPointerInteractive was just set to false, so every exit that gets this far starts a
		// countdown; overlapping countdowns share currCountdownValue, so each new one resets it to
		// 10.
		if(!isPointerInteractive)
			StartCoroutine(StartPointerCountdown());
	}

	IEnumerator StartPointerCountdown(float countdownValue = 10)
	{
		currCountdownValue = countdownValue;
		while (currCountdownValue > 0 && !isPointerInteractive)
		{
			yield return new WaitForSeconds(1.0f);
			currCountdownValue--;

			if (isPointerInteractive)
				yield return null;
            
        }

		currCountdownValue = 0;
        showTextMessage();
	}


	public virtual void showTextMessage()
	{
        if (PlayerPrefsPlus.GetBool("KEY_TIPS_TOGGLE", false))
            return;


        if (isPointerInteractive)
            return;

        _text.text = "MOVE YOUR HEAD TO ANY MENU.";
        vrContollerImg.gameObject.SetActive(false);
        vrRotationHelpImg.gameObject.SetActive(true);
        
    }


    // Update is called once per frame
    void Update()
	{
		
	}

    
}
