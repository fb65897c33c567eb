/*
 * Shows the credits text and scrolls it upward in a loop. A coroutine fills the text, putting
 * Application.version in place of #ver#, and after 1.1 seconds raises a one-shot flag. On that
 * flag, Update takes the text and viewport heights as scroll limits and then moves the text by
 * _Speed each frame while delay is 0. Holding mouse button 0 sets delay to -1, which pauses the
 * scroll until the button is released.
 */
using System.Collections;
using I2.Loc;
using ss;
using UnityEngine;
using UnityEngine.UI;

public class CreditPopup : UiDialog
{
	private int delay;

	private float mTime;

	public float _Speed;

	public Text _TextCredit;

	public RectTransform _ScrollRect;

	public RectTransform _TextRect;

	private float mHeightScroll;

	private float mHeightContent;

	private float mUpperLimit;

	private float mLowerLimit;

	private bool mIsCalledOnce;

	private bool mIsScroll;

	protected override void Start()
	{
		base.Start();
		StartCoroutine(SetText());
	}

	private IEnumerator SetText()
	{
		_TextTitle.gameObject.GetOrAddComponent<Localize>().Term = LocalizationKey.KEY_CREDIT_TITLE.ToString();
		TermData t = LocalizationManager.GetTermData(LocalizationKey.KEY_CREDIT_INFO.ToString());
		// Index 0 is always the term's first language column, whatever language is currently
		// selected.
		string sCredit = t.Languages[0];
		sCredit = sCredit.Replace("#ver#", Application.version);
		_TextCredit.text = sCredit;
		yield return new WaitForSeconds(1.1f);
		mIsCalledOnce = true;
	}

	public void OnScrollDrag()
	{
	}

	protected override void Update()
	{
		if (mIsCalledOnce)
		{
			mIsCalledOnce = false;
			_TextCredit.gameObject.SetActive(true);
			// Example: a 2000-high text in a 600-high viewport climbs from y = -600 to 2000, then
			// is set back to -600.
			mUpperLimit = _TextRect.sizeDelta.y;
			float lowerLimit = _ScrollRect.sizeDelta.y;
			mLowerLimit = lowerLimit;
			mIsScroll = true;
		}
		if (mIsScroll)
		{
			if (Input.GetMouseButton(0))
			{
				delay = -1;
			}
			if (Input.GetMouseButtonUp(0))
			{
				delay = 0;
			}
			if (Input.GetMouseButtonDown(0))
			{
				delay = -1;
			}
			if (_TextRect.anchoredPosition.y >= mUpperLimit)
			{
				delay = 0;
				_TextRect.anchoredPosition = new Vector2(_TextRect.anchoredPosition.x, 0f - mLowerLimit);
			}
			if (delay > 0)
			{
				mTime += Time.deltaTime;
				if (mTime > (float)delay)
				{
					mTime = 0f;
					delay = 0;
				}
			}
			if (delay == 0)
			{
				if (_TextRect.anchoredPosition.y < mUpperLimit)
				{
					// The step is a fixed _Speed per frame, not scaled by Time.deltaTime.
					_TextRect.anchoredPosition = new Vector2(_TextRect.anchoredPosition.x, _TextRect.anchoredPosition.y + _Speed);
				}
				else
				{
					_TextRect.anchoredPosition = new Vector2(_TextRect.anchoredPosition.x, 0f - mLowerLimit);
				}
				if (_TextRect.anchoredPosition.y < 0f - mLowerLimit)
				{
					_TextRect.anchoredPosition = new Vector2(_TextRect.anchoredPosition.x, mUpperLimit);
				}
			}
		}
	}
}
