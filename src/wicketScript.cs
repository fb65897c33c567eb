/*
 * Switches the colliders at both wicket ends together and returns two sets of wicket pieces to a
 * fixed layout. resetWickets needs at least three Rigidbody entries in batsmanWickets and
 * bowlingWickets, and five entries in each new array.
 */
using UnityEngine;

public class wicketScript : MonoBehaviour {
	public GameObject[]  batsmanWickets;
	public GameObject[]  bowlingWickets;
	public GameObject[]  newBatsmanWickets;
	public GameObject[]  newBowlingWickets;
	public GameObject wicketHitPoints;
	public GameObject wicketMissPoints;
	public Collider _BatsmanEndWicketCollider;
	public Collider _BowlerEndWicketCollider;
	
	public void EnacleWicketColliders()
	{
		_BatsmanEndWicketCollider.enabled = true;
		_BowlerEndWicketCollider.enabled = true;
	}
	
	public void DisableWicketColliders()
	{
		_BatsmanEndWicketCollider.enabled = false;
		_BowlerEndWicketCollider.enabled = false;
	}
	public void resetWickets()
	{
		// Bodies are made kinematic while their transforms are moved, so physics does not push
		// them mid-reset, and are released afterwards.
		for (int i=0;i<3; i++) {
			batsmanWickets[i].GetComponent<Rigidbody>().isKinematic = true;
			bowlingWickets[i].GetComponent<Rigidbody>().isKinematic = true;
			batsmanWickets[i].GetComponent<Rigidbody>().velocity = Vector3.zero;
			batsmanWickets[i].GetComponent<Rigidbody>().angularVelocity=Vector3.zero;
		}
		
		
		// Both ends use the same x and y values and differ only in z; index 1 has the largest x
		// and index 2 the smallest.
		batsmanWickets[0].transform.localPosition = new Vector3(1.774f,2.13f,1.233f);
		batsmanWickets[1].transform.localPosition = new Vector3(1.9444f,2.13f,1.233f);
		batsmanWickets[2].transform.localPosition = new Vector3(1.6f,2.13f,1.233f);
		
		bowlingWickets[0].transform.localPosition = new Vector3(1.774f,2.13f,28.45f);
		bowlingWickets[1].transform.localPosition = new Vector3(1.9444f,2.13f,28.45f);
		bowlingWickets[2].transform.localPosition = new Vector3(1.6f,2.13f,28.45f);
		
		for (int i=0;i<3; i++) {
			batsmanWickets[i].GetComponent<Rigidbody>().isKinematic = false;
			bowlingWickets[i].GetComponent<Rigidbody>().isKinematic = false;
			batsmanWickets[i].transform.localRotation = Quaternion.Euler(Vector3.zero);
			bowlingWickets[i].transform.localRotation = Quaternion.Euler(Vector3.zero);
		}
		
		// Both new sets share one layout. Three pieces sit at y 0.293, 0.093 apart in x around
		// zero. Two sit at y 0.702 at x ±0.0476. All rotations are then zeroed.
		newBatsmanWickets [0].transform.localPosition = new Vector3 (0.093f, 0.293f, 0f);
		newBatsmanWickets [1].transform.localPosition = new Vector3 (0f, 0.293f, 0f);
		newBatsmanWickets [2].transform.localPosition = new Vector3 (-0.093f, 0.293f, 0f);
		newBatsmanWickets [3].transform.localPosition = new Vector3 (-0.0476f, 0.702f, 0f);
		newBatsmanWickets [4].transform.localPosition = new Vector3 (0.0476f, 0.702f, 0f);
		
		newBowlingWickets [0].transform.localPosition = new Vector3 (0.093f, 0.293f, 0f);
		newBowlingWickets [1].transform.localPosition = new Vector3 (0f, 0.293f, 0f);
		newBowlingWickets [2].transform.localPosition = new Vector3 (-0.093f, 0.293f, 0f);
		newBowlingWickets [3].transform.localPosition = new Vector3 (-0.0476f, 0.702f, 0f);
		newBowlingWickets [4].transform.localPosition = new Vector3 (0.0476f, 0.702f, 0f);
		
		for (int i=0; i< 5; i++) {
			newBatsmanWickets [i].transform.localRotation = Quaternion.Euler (Vector3.zero);
			newBowlingWickets [i].transform.localRotation = Quaternion.Euler (Vector3.zero);
		}
	
	}
}
