/*
 * Colors and sizes the ball's trail. A bat hit sets the trail time to _BatHitTime and tints it by
 * speed, while a fielder throw resets the tint to speed zero and scales _FielderThrowTime by a.
 */
using UnityEngine;

public class BallTrailColor : MonoBehaviour 
{
	public Gradient _ColorGradient;

	public float _Alpha = .5f;

	public float _MaxSpeed;


	public float _FielderThrowTime;

	public float _BatHitTime;

	private Rigidbody mRigidbody;

	private TrailRenderer mTrialRenderer;

	void Start () 
	{
		mTrialRenderer = GetComponent<TrailRenderer>();
		mRigidbody = GetComponent<Rigidbody>();
	}

	void UpdateColor (float aSpeed)
	{
		if (_MaxSpeed > 1) 
		{
			// Speed is normalized by _MaxSpeed, so 30 with _MaxSpeed 60 samples the gradient at
			// 0.5. At _MaxSpeed 1 or less, the tint is left unchanged.
			Color col = _ColorGradient.Evaluate (aSpeed / _MaxSpeed);
			col.a = _Alpha;
			mTrialRenderer.material.SetColor ("_TintColor", col);
		}
	}

	public void OnBatHit (float aSpeed)
	{
		mTrialRenderer.time = _BatHitTime;
		UpdateColor (aSpeed);
	}

	public void ResetColor ()
	{
		UpdateColor (0);
	}

	public void OnFielderThrow (float a)
	{
		ResetColor ();
		mTrialRenderer.time = _FielderThrowTime * a;
	} 




}
