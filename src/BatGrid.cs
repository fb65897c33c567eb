/*
 * Splits the box collider _Full into five sub-boxes: three stacked along local z and two strips at
 * the y extremes. It turns either a point or a named child marker into a power value plus an
 * optional edge direction. SetZones sizes the boxes from the fraction fields. PreCalculate
 * classifies every child once through InZone and caches the results in mMarkerList, which
 * WhichBatZone searches by name, while WhichZone classifies any point live. Set rebuilds only the
 * boxes, so PreCalculate must follow before markers reflect new values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[ExecuteInEditMode]
public class BatGrid : MonoBehaviour {
	public BoxCollider _BatFittingCollider;

	public BoxCollider _Full;

	public BoxCollider _Top;
	public BoxCollider _Middle;
	public BoxCollider _Bottom;
	public BoxCollider _Left;
	public BoxCollider _Right;
	
	public const int NoZone = -1; //can be outside the Box
	public const int Left = 0;    //in the left box
	public const int Right = 1;   //same
	public const int Middle = 2;
	public const int Top = 3;
	public const int Bottom = 4;
	
	/// <summary>
	/// Power from the latest WhichZone or WhichBatZone call; each overwrites it before returning.
	/// </summary>
	private float mPowerVal;

	/// <summary>
	/// Fractions of _Full.size used by SetZones. Top, Middle and Bottom take z fractions and fill
	/// _Full's z length exactly when they sum to 1, as the defaults 0.2 + 0.5 + 0.3 do. Left and
	/// Right take y fractions from the top and bottom faces.
	/// </summary>
	public float _MiddleZone = 0.5f;
	public float _MiddleWidth = 0.5f; //along y only
	public float _TopZone = 0.2f;
	public float _BottomZone = 0.3f;
	public float _LeftZone = 0.3f;
	public float _RightZone = 0.3f;
	
	
	/// <summary>
	/// _BasePower scales only WhichBatZone results; the per-zone multipliers below serve WhichZone
	/// and InZone alike.
	/// </summary>
	public float _BasePower = 20.0f;
	[Range(0.0f, 10.0f)]
	public float _MiddlePower = 1.0f;
	[Range(0.0f, 10.0f)]
	public float _TopPower = 0.2f;
	[Range(0.0f, 10.0f)]
	public float _BottomPower = 0.2f;
	[Range(0.0f, 10.0f)]
	public float _LeftPower = 0.2f;
	[Range(0.0f, 10.0f)]
	public float _RightPower = 0.2f;

	bool mDoCalc = true;
	/// <summary>
	/// Set by WhichZone ("Middle zone" style) and WhichBatZone (InZone's lowercase labels); InZone
	/// and ClearWhichZone empty it.
	/// </summary>
	string mWhichZone = string.Empty;

    /// <summary>
    /// Only WhichBatZone writes this, so a failed lookup keeps the previous name.
    /// </summary>
    string mLastBallBatHitZoneName = string.Empty;

	void Start () {
		_Middle.transform.position = _Full.transform.position;
		Vector3 bmin = (_Full.bounds.min+(new Vector3 (0,0, _Full.bounds.size.z/2)));
		Vector3 bmax = _Full.bounds.max- (new Vector3 (0,0, _Full.bounds.size.z/2));
		_Middle.bounds.SetMinMax (bmin,bmax);
	}
	
	/// <summary>
	/// Top, Middle and Bottom get _Full's full x and _MiddleWidth of its y, centered on _Full; Left
	/// and Right get full x and z.
	/// </summary>
	void SetZones()
	{
		Vector3 bmin = (_Full.bounds.min+(new Vector3 (0,0, _Full.bounds.size.z)));
		Vector3 bmax = _Full.bounds.max- (new Vector3 (0,0, _Full.bounds.size.z));
		
		
		// Centers come from _Full's center and size, so the boxes line up with _Full only while
		// their transforms share its frame; zeroing local positions drops any offset of their own.
		_Top.transform.localPosition = Vector3.zero;
		_Middle.transform.localPosition = Vector3.zero;
		_Bottom.transform.localPosition = Vector3.zero;
		
		_Left.transform.localPosition = Vector3.zero;
		_Right.transform.localPosition = Vector3.zero;
		
		_Top.size = new Vector3 (_Full.size.x, _Full.size.y*_MiddleWidth, _Full.size.z*_TopZone);
		// Boxes are laid end to end from _Full's minimum z face. With size.z 1 and the default
		// fractions, Top spans -0.5 to -0.3, Middle -0.3 to 0.2 and Bottom 0.2 to 0.5 relative to
		// _Full.center.
		Vector3 tmin = _Full.center - Vector3.forward * _Full.size.z/2;
		
		_Top.center = tmin + Vector3.forward * _Top.size.z/2;   
		
		
		
		_Middle.size = new Vector3 (_Full.size.x, _Full.size.y*_MiddleWidth, _Full.size.z*_MiddleZone);
		Vector3 mtmin = tmin+ Vector3.forward * _Top.size.z;  
		
		_Middle.center = mtmin + Vector3.forward * _Middle.size.z/2;   
		
		_Bottom.size = new Vector3 (_Full.size.x, _Full.size.y*_MiddleWidth, _Full.size.z*_BottomZone);
		Vector3 mbtmin = mtmin+ Vector3.forward * _Middle.size.z; 
		
		_Bottom.center = mbtmin + Vector3.forward * _Bottom.size.z/2;   
		
		
		
		_Right.size = new Vector3 (_Full.size.x, _Full.size.y*_RightZone, _Full.size.z);
		// Right grows up from _Full's lowest y face and Left grows down from the highest. With
		// size.y 1, both fractions 0.3 and _MiddleWidth 0.5, Right spans -0.5 to -0.2 and Left 0.2
		// to 0.5, overlapping the central column between 0.2 and 0.25 in magnitude.
		Vector3 rtmin = _Full.center - Vector3.up * _Full.size.y/2;
		_Right.center = rtmin + Vector3.up *_Right.size.y/2;   
		
		
		
		
		_Left.size = new Vector3 (_Full.size.x, _Full.size.y*_LeftZone, _Full.size.z);
		Vector3 ltmin = _Full.center + Vector3.up * _Full.size.y/2;
		_Left.center = ltmin - Vector3.up * _Left.size.y/2;
		
	}
	
	/// <summary>
	/// Waits six frame ends, rebuilds the zones, waits one more frame end, then classifies the
	/// markers.
	/// </summary>
	IEnumerator CalculateBounds()
	{
		//background pre calculation
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		SetZones();
		yield return new WaitForEndOfFrame();
		
		
		PreCalculate();
	}
	
	/// <summary>
	/// Any value is accepted here; the [Range] limits bind only inspector edits. Cached markers
	/// keep their old zone and power until PreCalculate runs again.
	/// </summary>
	public void Set(float aMiddleZone,
	                float aMiddleWidth, 
	                float aTopZone, 
	                float aBottomZone, 
	                float aLeftZone,
	                float aRightZone,

	                float aBasePower, 
	                float aMiddlePower, 
	                float aTopPower, 
	                float aBottomPower,
	                float aLeftPower,
	                float aRightPower) {

		
	
		_MiddleZone = aMiddleZone;
		_MiddleWidth = aMiddleWidth;
		_TopZone = aTopZone;
		_BottomZone = aBottomZone;
		_LeftZone = aLeftZone;
		_RightZone = aRightZone;

		_BasePower = aBasePower;
		_MiddlePower = aMiddlePower;
		_TopPower = aTopPower;
		_BottomPower = aBottomPower;
		_LeftPower = aLeftPower;
		_RightPower = aRightPower;

		SetZones();

	}

	//SetZones and PreCalculate need to run in sequence. Choose any of the convention.
	
	
	[System.Serializable]
	struct MarkerData
	{
		/// <summary>
		/// One entry per child transform: its name, InZone's label, that zone's multiplier and a
		/// fixed edge direction or zero.
		/// </summary>
		public string _MarkerName;
		public string _ZoneName;
		public float  _Power;
		public Vector3 _EdgeVector; //not for middle, only for left and right
	}
	
	
	
	
	/// <summary>
	/// Converts the local center and size to world space (scale by lossyScale, rotate, add
	/// position) and draws the box's twelve edges in the current Gizmos.color.
	/// </summary>
	static void DrawBound(BoxCollider box)
	{
		//Set lines
		Vector3 spos = box.center;
		spos.Scale(box.transform.lossyScale);
		spos = box.transform.rotation * spos;
		
		Vector3 scaleSize = box.size;
		scaleSize.Scale (box.transform.lossyScale);
		Vector3 bpos = spos + box.transform.position;
		
		Vector3 m_PBR = bpos + box.transform.right * scaleSize.x / 2.0f + box.transform.up * scaleSize.y / 2.0f + box.transform.forward * scaleSize.z / 2.0f;
		Vector3 m_PBL = bpos + box.transform.right * scaleSize.x / 2.0f + box.transform.up * scaleSize.y / 2.0f - box.transform.forward * scaleSize.z / 2.0f;
		Vector3 m_PFL = bpos - box.transform.right * scaleSize.x / 2.0f + box.transform.up * scaleSize.y / 2.0f - box.transform.forward * scaleSize.z / 2.0f;
		Vector3 m_PFR = bpos + box.transform.right * scaleSize.x / 2.0f + box.transform.up * scaleSize.y / 2.0f + box.transform.forward * scaleSize.z / 2.0f;
		Vector3 m_PTR = bpos - box.transform.right * scaleSize.x / 2.0f + box.transform.up * scaleSize.y / 2.0f + box.transform.forward * scaleSize.z / 2.0f;
		Vector3 m_UBR = bpos + box.transform.right * scaleSize.x / 2.0f - box.transform.up * scaleSize.y / 2.0f - box.transform.forward * scaleSize.z / 2.0f;
		Vector3 m_UFL = bpos - box.transform.right * scaleSize.x / 2.0f - box.transform.up * scaleSize.y / 2.0f - box.transform.forward * scaleSize.z / 2.0f;
		Vector3 m_UBL = bpos + box.transform.right * scaleSize.x / 2.0f - box.transform.up * scaleSize.y / 2.0f + box.transform.forward * scaleSize.z / 2.0f;
		Vector3 m_UTR = bpos - box.transform.right * scaleSize.x / 2.0f - box.transform.up * scaleSize.y / 2.0f + box.transform.forward * scaleSize.z / 2.0f;
		

		
		Gizmos.DrawLine(m_PBL, m_PFR);
		Gizmos.DrawLine(m_PFR, m_PTR);
		Gizmos.DrawLine(m_PTR, m_PFL);
		Gizmos.DrawLine(m_PFL, m_PBL);
		
		Gizmos.DrawLine(m_UBR, m_UBL);
		Gizmos.DrawLine(m_UBL, m_UTR);
		Gizmos.DrawLine(m_UTR, m_UFL);
		Gizmos.DrawLine(m_UFL, m_UBR);
		
		Gizmos.DrawLine(m_UBR, m_PBL);
		
		Gizmos.DrawLine(m_UBL, m_PFR);
		Gizmos.DrawLine(m_UTR, m_PTR);
		Gizmos.DrawLine(m_UFL, m_PFL);
	}
	
	
	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Vector3 spos = _Middle.center;
		spos.Scale(_Middle.transform.lossyScale);
		spos = _Middle.transform.rotation * spos;
		
		Gizmos.DrawSphere(spos + _Middle.transform.position, 0.05f);
		
		Gizmos.color = Color.magenta;
		DrawBound(_Left);
		DrawBound(_Right);
		
		Gizmos.color = Color.red;
		DrawBound(_Top);
		DrawBound(_Bottom);
		
		Gizmos.color = Color.green;
		DrawBound(_Middle);
	}
	
	
	
	/// <summary>
	/// Zones are tested in the fixed order Middle, Top, Bottom, Left, Right, and the first match
	/// wins, so a point where a side strip overlaps the central column resolves to the central
	/// zone. The result is inPower times that zone's multiplier, without _BasePower, or 0 when no
	/// zone matches.
	/// </summary>
	public float WhichZone(float inPower, Vector3 point, out Vector3 edgeVector)
	{
		
		Ray ray = new Ray(point, point);
		RaycastHit hit;
		
		Vector3 hitPoint = _Middle.transform.TransformPoint(_Middle.center);
		
		mWhichZone = string.Empty;
		ray.direction = hitPoint - point;
		edgeVector = Vector3.zero;
		// The ray aims from the point at the zone's world center. A ray starting inside a collider
		// reports no hit on it, so a miss means the point lies inside this zone.
		if (!_Middle.Raycast(ray, out hit, 100.0f))
		{	
			Debug.Log("<color=red>_Middle zone</color>"); 
			mPowerVal=inPower * _MiddlePower;
			mWhichZone = "Middle zone";
			edgeVector = Vector3.zero;
			return mPowerVal;
			
		}

		hitPoint = _Top.transform.TransformPoint(_Top.center);
		ray.direction = hitPoint - point;
		if (!_Top.Raycast(ray, out hit, 100.0f))
		{	
            Debug.Log("<color=red>TOP zone</color>"); 
			 mPowerVal=inPower * _TopPower;
			mWhichZone = "Top zone";
			edgeVector = Vector3.zero;
			return mPowerVal;
			
		}
		hitPoint = _Bottom.transform.TransformPoint(_Bottom.center);
		ray.direction = hitPoint - point;
		if (!_Bottom.Raycast(ray, out hit, 100.0f))
		{	
            Debug.Log("<color=red>BOTTOM zone</color>"); 
			 mPowerVal=inPower * _BottomPower;
			mWhichZone = "Bottom zone";
			edgeVector = Vector3.zero;
			return mPowerVal;
			
		}
		hitPoint= _Left.transform.TransformPoint(_Left.center);
		ray.direction =   hitPoint - point;
		if (!_Left.Raycast(ray, out hit, 100.0f))
		{	
            Debug.Log("<color=red>LEFT zone</color>"); 
            mPowerVal=inPower * _LeftPower;
			mWhichZone = "Left zone";
			//Finding left edge, we require edge to parralel to left edge

			Vector3 normalVector = (_Full.transform.position + _Full.center) - (_Left.transform.position + _Left.center);
			normalVector.Normalize();
			//Find lengh of the box in y
            float width = _Left.size.y;
            //find how much it is away in y direction from perpendicular
            float distFromMiddle = (width - width * (float)GamePlayData.Instance._GamePlayParams._HowMuchOfLeftIsEdge) - width * 0.5f;
            Debug.Log("VVVVVVVV "+ distFromMiddle);
            // distFromMiddle equals width * (0.5 - fraction). At unit scale, width 0.3 and
            // fraction 0.2 give 0.09, so the plane sits 0.09 from the strip's center toward _Full.
            // A fraction of 0 puts the plane on the inner face and 1 on the outer face.
            Plane leftZonePlane = new Plane(normalVector, _Left.transform.position + _Left.center + normalVector * distFromMiddle);
            float distF = leftZonePlane.GetDistanceToPoint(point);
            // Points whose signed distance is under 0.01 lie on the outer side of the plane or on
            // it, and only these get an edge vector.
            if (distF < 0.01f)
            {
                // Left's local down axis in world space; the Right case uses local up, so the two
                // point opposite ways.
                edgeVector = _Left.transform.TransformDirection (new Vector3(0.0f, -1.0f, 0.0f));
            }
            
            return mPowerVal;
			
		}
		hitPoint = _Right.transform.TransformPoint(_Right.center);
		ray.direction = hitPoint - point;
		if (!_Right.Raycast(ray, out hit, 100.0f))
		{
            Debug.Log("<color=red>RIGHT zone</color>");
            mPowerVal=inPower * _RightPower;
			mWhichZone = "Right zone";
			//Finding right edge, we require edge to parralel to right edge
			Vector3 normalVector = (_Full.transform.position + _Full.center) - (_Right.transform.position + _Right.center);
			normalVector.Normalize();
			//Find lengh of the box in y
            float width = _Right.size.y;
			//find how much it is away in y direction from perpendicular
            float distFromMiddle = (width - width * (float)GamePlayData.Instance._GamePlayParams._HowMuchOfRightIsEdge) - width * 0.5f;
			Plane rightZonePlane = new Plane(normalVector, _Right.transform.position + _Right.center + normalVector * distFromMiddle);
			float distF = rightZonePlane.GetDistanceToPoint(point);
            if (distF < 0.01f)
            {
                edgeVector =  _Right.transform.TransformDirection(new Vector3(0.0f, 1.0f, 0.0f));
            }
            
            return mPowerVal;
			
		}
		
		
		
		
		edgeVector = Vector3.zero;
		Debug.Log("<color=orange>bat zone not found</color>");
		return 0.0f;
	}
	public string pLastBallBatHitZoneName { get{ return mLastBallBatHitZoneName; }}
	
	
	/// <summary>
	/// Searches the cache by exact ordinal name, and the first match wins if names repeat. Power is
	/// multiplier * inPower * _BasePower: a Top marker with 0.2, inPower 1.5 and base 20 gives 6.
	/// An unknown name, or an empty cache before PreCalculate, returns 0.
	/// </summary>
	public float WhichBatZone(float inPower, string markerName, out Vector3 edgeVector)
	{
		for (int i = 0; i < mMarkerList.Count; i++)
		{
			if (string.CompareOrdinal (markerName, mMarkerList[i]._MarkerName) == 0)
			{
				edgeVector = mMarkerList[i]._EdgeVector;
				
				Debug.Log("<color=green><b>Marker name = </b></color>"+ mMarkerList[i]._MarkerName+" "+edgeVector);
				mLastBallBatHitZoneName = mMarkerList[i]._ZoneName;
				mWhichZone = mMarkerList[i]._ZoneName;
				Debug.Log("<color=green><b>ZONE name = </b></color>"+ mWhichZone);
				mPowerVal=mMarkerList[i]._Power*inPower*_BasePower;
				return mPowerVal;
			}
		}
		edgeVector = Vector3.zero;
		return 0.0f;
	}
	
	
	
	void ClearWhichZone()
	{
		mWhichZone = string.Empty;
	}
	
	/// <summary>
	/// Uses the same ordered inside tests as WhichZone but returns a lowercase label and the bare
	/// multiplier, or "nozone" and 0.
	/// </summary>
	string InZone(Vector3 point, out float outPower)
	{
		
		Ray ray = new Ray(point, point);
		RaycastHit hit;
		
		Vector3 hitPoint = _Middle.transform.TransformPoint(_Middle.center);
		
		mWhichZone = string.Empty;
		ray.direction = hitPoint - point;
		// Ray keeps its direction normalized, so this limit works out to 10 units.
		if (!_Middle.Raycast(ray, out hit, ray.direction.magnitude * 10.0f))
		{	
			outPower=_MiddlePower;
			return "mid";
			
		}
		hitPoint = _Top.transform.TransformPoint(_Top.center);
		ray.direction = hitPoint - point;
		if (!_Top.Raycast(ray, out hit, ray.direction.magnitude * 10.0f))
		{	
			outPower=_TopPower;
			return "top";
			
		}
		hitPoint = _Bottom.transform.TransformPoint(_Bottom.center);
		ray.direction = hitPoint - point;
		if (!_Bottom.Raycast(ray, out hit, ray.direction.magnitude * 10.0f))
		{	
			outPower=_BottomPower;
			return "bottom";
			
		}
		hitPoint= _Left.transform.TransformPoint(_Left.center);
		ray.direction =   hitPoint - point;
		if (!_Left.Raycast(ray, out hit, ray.direction.magnitude * 10.0f))
		{			
			outPower=_LeftPower;
			return "left";
			
		}
		hitPoint = _Right.transform.TransformPoint(_Right.center);
		ray.direction = hitPoint - point;
		if (!_Right.Raycast(ray, out hit, ray.direction.magnitude * 10.0f))
		{            
			outPower=_RightPower;
			return "right";
			
		}

		outPower=0.0f;
		return "nozone";
	}
	
	
	List <MarkerData> mMarkerList = new List <MarkerData>();
	
	/// <summary>
	/// Calls SetZones first, so markers are classified against the current parameters. The list is
	/// cleared on each call, so it holds only the markers from the latest call.
	/// </summary>
	public void PreCalculate()
	{
		SetZones();
		mMarkerList.Clear();
		// Only direct children become markers, each classified by its world position at call time.
		for (int i = 0; i < transform.childCount; ++i)
		{
			MarkerData markerData;
			markerData._MarkerName = transform.GetChild(i).name;
			markerData._ZoneName = InZone (transform.GetChild(i).position, out markerData._Power);
			markerData._EdgeVector = Vector3.zero;
			// Edge vectors are fixed constants. A marker gets one only if it sits in the matching
			// side zone and its name contains "leftedge" or "rightedge" as a case-sensitive
			// substring.
			if (string.CompareOrdinal ("left", markerData._ZoneName) == 0)
			{
			
				if (markerData._MarkerName.Contains ("leftedge"))
				{
					markerData._EdgeVector = new Vector3(0.1f, 0.0f, -1.0f);
				}
			}
			else if (string.CompareOrdinal ("right", markerData._ZoneName) == 0)
			{

				if (markerData._MarkerName.Contains ("rightedge"))
				{
					markerData._EdgeVector = new Vector3(-0.1f, -0.02f, -1.0f);
				}
			}
			mMarkerList.Add(markerData);
		}
	}
}
