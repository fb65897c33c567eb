using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the number shown by the Text on this object from one value to another over a given
/// time: each frame shows the value reached so far, and the count ends on the final value.
/// </summary>
public class AnimateScore : MonoBehaviour
{
	public enum AnimateType
	{
		/// <summary>
		/// The number runs through the values in between, one step each frame.
		/// </summary>
		Incremental
	}

	private Text mText;
	private int mFromValue;
	private int mToValue;
	private float mTime;
	private float mElapsedTime;
	private bool mIsCounting;

	/// <summary>
	/// Shows aFrom at once and reaches aTo after aTime seconds; a time of 0 or less shows aTo at
	/// once. A new call restarts the count from its own aFrom.
	/// </summary>
	public void StartCount(int aFrom, int aTo, AnimateType aAnimateType, float aTime)
	{
		if (mText == null)
		{
			mText = GetComponent<Text>();
		}
		mFromValue = aFrom;
		mToValue = aTo;
		mTime = aTime;
		mElapsedTime = 0f;
		if (aTime <= 0f)
		{
			mIsCounting = false;
			mText.text = aTo.ToString();
			return;
		}
		mIsCounting = true;
		mText.text = aFrom.ToString();
	}

	void Update()
	{
		if (!mIsCounting)
		{
			return;
		}
		mElapsedTime += Time.deltaTime;
		if (mElapsedTime >= mTime)
		{
			mIsCounting = false;
			mText.text = mToValue.ToString();
			return;
		}
		mText.text = Mathf.RoundToInt(Mathf.Lerp(mFromValue, mToValue, mElapsedTime / mTime)).ToString();
	}
}
