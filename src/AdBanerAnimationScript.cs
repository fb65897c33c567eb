/*
 * Scrolls this renderer's texture vertically in steps. The V offset climbs at _Speed per second to
 * the next of _Interval evenly spaced stops, holds there for _Wait seconds, and snaps back to zero
 * after the last stop. _Reverse negates the offset so the scroll runs the other way.
 */
using UnityEngine;

public class AdBanerAnimationScript : MonoBehaviour 
{
	public int _Interval = 3;

	public bool _Reverse;

	[Range(0, 1)]
	public float _Speed = 0.2f;

	public float _Wait = 1;

	private Renderer mRenderer;

    Vector2 uvOffSet = Vector2.zero;
    Vector2 uvOffSetReverse = Vector2.zero;

	private int mCurrInterval;

	private float mIntervalWait;

	void Start () 
	{
		mRenderer = GetComponent<Renderer>();
		mRenderer.material.mainTextureScale = new Vector2 (1, 1);

        uvOffSet.x = 1.0f;
        uvOffSetReverse.x = 1.0f;
    }
	
	void Update () 
	{
		// With _Interval 3 the stops are 0, 1/3, 2/3 and 1. The first stop is 0, so the banner
		// holds before its first scroll, and the reset comes only after the hold at 1, when
		// mCurrInterval reaches 4.
		if (uvOffSet.y < (1.0f/_Interval) * mCurrInterval)
			uvOffSet.y = Mathf.Clamp(uvOffSet.y + (Time.deltaTime * _Speed), 0, 1);

		if (uvOffSet.y >= (1.0f/_Interval) * mCurrInterval)
		{
			mIntervalWait += Time.deltaTime;
			if (mIntervalWait >= _Wait)
			{
				mCurrInterval++;
				mIntervalWait = 0;
			}

			if (mCurrInterval > _Interval) 
			{
				mCurrInterval = 0;
                uvOffSet.y = 0;
			}
		}

		if (_Reverse) 
			uvOffSetReverse.y = uvOffSet.y * -1.0f;

		mRenderer.material.mainTextureOffset = _Reverse? uvOffSetReverse : uvOffSet;
	}
}
