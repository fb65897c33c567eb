/*
 * Plays the chosen UISOUND through SoundManager on pointer-down over the Button, only while the
 * Button is interactable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


[RequireComponent(typeof(Button))]
public class UISoundHandler: MonoBehaviour, IPointerDownHandler
{

		private Button button;
	
		[SerializeField]
		private 
		SoundManager.UISOUND  _MainSoundName;
		void Awake ()
		{
				button = GetComponent<Button> ();
		}

		public void OnPointerDown(PointerEventData aEventData)
		{
			if( button.interactable )
			{
				SoundManager.Instance.PlayUISound(_MainSoundName);
			}
				
		}
}
