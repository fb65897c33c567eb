/*
 * Keeps one on/off power flag and shows it as the tint of an Image. Visibility is handled
 * separately: hiding the image object leaves the flag unchanged, and toggling works even while the
 * image is hidden.
 */
using UnityEngine;
using UnityEngine.UI;
/////////////////////////////////////////////////////
public class CoreInputControlsScript : MonoBehaviour {
////////////////////////////////
	public GameObject powerImageObj;
////////////////////////////////	
	private bool powerStatus;

/////////////////////////////////////////////////////	
public bool getPowerStatus(){//////////
	return powerStatus;
}//////////////////
/////////////////////////////////////////////////////
	public void togglePowerButton() {/////////
		if(!powerStatus) {////////////
			powerStatus = true;
			// The Image is looked up on every toggle, so powerImageObj must carry an Image
			// component. Each branch sets the flag and a fixed tint together, so the two stay in
			// step.
			powerImageObj.GetComponent<Image>().color = new Color (122.0f/255.0f, 1.0f, 200.0f/255.0f);
		}///////////
		else {//////////
		
			powerImageObj.GetComponent<Image>().color = new Color (254.0f/255.0f, 1.0f, 158.0f/255.0f);
			powerStatus = false;
		}///////////	
	}/////////////////////
/////////////////////////////////////////////////////
	public void setPowerRenderStatus(bool _status) {/////////
	// Only visibility changes here; powerStatus and the current tint are kept.
	if(_status) {////////////
	powerImageObj.SetActive (true);
	}///////////
	else {//////////
	powerImageObj.SetActive (false);
	}///////////	
}/////////////////////
/////////////////////////////////////////////////////
}//////////////////////////////////////////////////////
