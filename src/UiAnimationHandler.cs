/*
 * Plays a shared UiAnimationManager animation on this button whenever it is clicked, and can
 * briefly tint its Image with a selected colour. The click listener is added in OnEnable and
 * removed in OnDisable. The tint coroutines restore the colour captured at the last click.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[RequireComponent(typeof(Button))]
public partial class UiAnimationHandler : MonoBehaviour {

	private Button mButton;

	public UiAnimationManager.AnimationType _AnimationType;
	public UiAnimationManager.ImageName _imageName;

	public float _Offset;
	public float _Time;
	public float _Delay;

	public bool _IsColorChange;
	public bool _IsColorChangeOnPress = true;
	public float _TimeForColorChange;
	public Color _ColorSelectedColor = new Color(0.7f, 0.7f, 0.7f, 1f);
	public Color _ColorNonSelectedColor = Color.white;

	void Awake()
	{
		mButton = GetComponent<Button>();
	}

	void OnEnable()
	{
		// Pairing with OnDisable keeps exactly one listener per enable cycle; repeated enables do
		// not stack clicks.
		mButton.onClick.AddListener(ClickEventListener);
	}

	void OnDisable()
	{
		mButton.onClick.RemoveListener(ClickEventListener);
	}

	void ClickEventListener()
	{
		UiAnimationManager.Instance.PlayAnimation(transform ,_imageName,_AnimationType, _Time, _Offset, _Delay);

		Image mImage = GetComponent<Image> ();

		if (mImage != null && mImage.color != _ColorSelectedColor) 
		{
			// Captures the current colour each click so the tint restores to it; a click during a
			// tint keeps the colour captured before the tint.
			_ColorNonSelectedColor = mImage.color;
		}
	
		if (_IsColorChange) 
		{
			if (_IsColorChangeOnPress) 
			{
				// Unity cannot start a coroutine on an inactive object, so the tint is skipped if
				// the click deactivated it.
				if (this.gameObject.activeInHierarchy) 
				{
					StartCoroutine (ButtonColorChangeOnPress ());
				}
			} else 
			{
				if (this.gameObject.activeInHierarchy) 
				{
					StartCoroutine (ButtonColorChangeAfterPress ());
				}
			}
		}
	}

	IEnumerator ButtonColorChangeOnPress()
	{
		yield return new WaitForSeconds (0f);
		// The tint begins about 0.05 s after the click.
		yield return new WaitForSeconds (0.05f);

		mButton.GetComponent<Image> ().color = _ColorSelectedColor; 

		yield return new WaitForSeconds (_TimeForColorChange);

		mButton.GetComponent<Image> ().color = _ColorNonSelectedColor; 
	}

	IEnumerator ButtonColorChangeAfterPress()
	{
		// Here the tint applies at once, and then reverts after _TimeForColorChange.
		mButton.GetComponent<Image> ().color = _ColorSelectedColor; 

		yield return new WaitForSeconds (_TimeForColorChange);

		mButton.GetComponent<Image> ().color = _ColorNonSelectedColor; 
	}
}
