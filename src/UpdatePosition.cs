/*
 * Copies the target's position onto this object in LateUpdate, after the target has moved. While
 * the target's height is within ±900, the copy is pinned to a fixed ground height.
 */
using UnityEngine;

public class UpdatePosition : MonoBehaviour
{
	public Transform _Target;
	
	public Vector3 mZOffset;
	private float goundY;
	private Vector3 mUpvec = Vector3.up;
	
	public bool offset = false;

	private RaycastHit info = new RaycastHit();

	public bool mDone = false;

	public void Attach(Transform target)
	{
		_Target = target;
		
		if(offset)
		{
			mZOffset = transform.position - _Target.position;
		}
		else
		{
			mZOffset = Vector3.zero;
		}
	}

	void LateUpdate()
	{
		if(null == _Target)
		{
			return;
		}

		Vector3 targetPosition = _Target.position;

		if(targetPosition.y < -900)
		{
			mZOffset.y -= 900;
		}
		else if(targetPosition.y > 900)
		{
			mZOffset.y = 900;
		}
		else
		{
			mZOffset.y = 0;

			if(!mDone)
			{
				goundY = 0.1f;

				mDone = true;
			}
			// For example, a target at (3, 2, 7) puts this object at (3, 0.1, 7), while a target
			// at (3, 950, 7) is copied unchanged.
			targetPosition.y = goundY;
		}

		transform.position = targetPosition;
	}
}
