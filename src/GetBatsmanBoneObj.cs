/*
 * Finds named bones and bat reference points anywhere under the batsman by searching child names
 * depth-first, and stores them in fields that the getters return. Start runs the search from this
 * object. GetBatBonePositionObject runs it again from bat_j before it returns batballref. When a
 * name appears more than once, the last match visited wins. A name that is never found leaves its
 * field null. The Default getters return fixed vectors that do not depend on the search.
 */
using UnityEngine;

public class GetBatsmanBoneObj : MonoBehaviour {

	private GameObject _RhandBoneObj;
	private GameObject _LhandBoneObj;	
	private GameObject _LeftHandMirrorParentObj;
	private GameObject _StrikerLeftHandMirrorParentObj;
	private GameObject _spineBonePostion;
	private GameObject _BatObj;
	private GameObject bat_j;
	private GameObject bat_j1;
	private GameObject bat_j2;
	private GameObject bat_j3;
	private GameObject bat_j4;
	private GameObject bat_j5;

	void Start()
	{
		SetBonePositionObject(this.transform.gameObject);
	}
	void Update()
	{


	}

	public Vector3 GetDefaultTelreliaBatjPos() {
		return new Vector3(-0.149f, 0.02f, -0.09f);
	}

	public Vector3 GetDefaultOtherBatjPos() {
		return new Vector3(-0.0983f, -0.0418f, 0.0184f);
	}

	public Vector3 GetDefaultBatjRotation() {
		return new Vector3(-153.164f, 23.965f, -0.69f);
	}

	public GameObject GetBonePositionObject()
	{
		return _RhandBoneObj;
	}

	public GameObject GetLeftHandBonePositionObject() {
		return _LhandBoneObj;
	}

	public GameObject GetLeftyMirrorParentObj() {
		return _LeftHandMirrorParentObj;
	}

	public GameObject GetNonStrikerBatParentObj() {
		return _StrikerLeftHandMirrorParentObj;
	}

	public GameObject GetBatBonePositionObject()
	{
		// Searching again beneath bat_j sets _BatObj to a batballref under the bat. Any other
		// matching names found there also overwrite their fields. If bat_j was never found, its
		// transform cannot be read.
		SetBonePositionObject(bat_j);
		return _BatObj;
	}
	public GameObject GetSpineBonePositionObject()
	{
		return _spineBonePostion;
	}

	public GameObject GetBatObject(int _id)
	{
		// Ids 0 to 5 map to bat_J, middle, top, bottom, rightedge and leftedge. Any other id,
		// including a negative one, falls back to bat_j.
		if (_id == 0)
		{
			return bat_j;
		}
		else if (_id == 1)
		{
			return bat_j1;
		}
		else if (_id == 2)
		{
			return bat_j2;
		}
		else if (_id == 3)
		{
			return bat_j3;
		}
		else if (_id == 4)
		{
			return bat_j4;
		}
		else if (_id == 5)
		{
			return bat_j5;
		}
		else
		{
			return bat_j;
		}
	}

	public void SetBonePositionObject(GameObject _obj)
	{
		// Each child's own name is checked before its descendants are searched. A deeper match
		// with the same name therefore replaces a shallower one.
		foreach (Transform child1 in _obj.transform)
		{

			if (child1.gameObject.name == "RHand_J")
			{
				_RhandBoneObj = child1.gameObject;
			}
			if (child1.gameObject.name == "LHand_J")
			{
				_LhandBoneObj = child1.gameObject;
			}
			if (child1.gameObject.name == "Spine_J")
			{
				_spineBonePostion = child1.gameObject;
			}
			if (child1.gameObject.name == "batballref")
			{
				_BatObj = child1.gameObject;
			}
			if (child1.gameObject.name == "bat_J")
			{
				bat_j = child1.gameObject;
			}			
			if(child1.gameObject.name == "middle")
			{
				bat_j1 = child1.gameObject;
			}
			if(child1.gameObject.name == "top")
			{
				bat_j2 = child1.gameObject;
			}
			if(child1.gameObject.name == "bottom")
			{
				bat_j3 = child1.gameObject;
			}
			if(child1.gameObject.name == "rightedge")
			{
				bat_j4 = child1.gameObject;
			}
			if(child1.gameObject.name == "leftedge")
			{
				bat_j5 = child1.gameObject;
			}
				if (child1.gameObject.name == "MirrorParentBat") {
					_LeftHandMirrorParentObj = child1.gameObject;
				}
				if (child1.gameObject.name == "nonStrikerBat") {
					_StrikerLeftHandMirrorParentObj = child1.gameObject;
				}
							
			

			// Leaf children need no recursive call, because their loop would run zero times.
			if (child1.childCount == 0) continue;

			SetBonePositionObject(child1.gameObject);
		}
	}
}
