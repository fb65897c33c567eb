/*
 * Adds an extension that returns the ball physics object's world position, or Vector3.zero when
 * getBallPhysicsScript gives nothing.
 */
using UnityEngine;
public static class CoreEngineInterfaceScript_Extended
{
	public static Vector3 CEI_getBallPosition(this CoreEngineInterfaceScript cei)
	{
		if (cei.getBallPhysicsScript ())
			return cei.getBallPhysicsScript ().transform.position;
		
		return Vector3.zero;
	}
}
