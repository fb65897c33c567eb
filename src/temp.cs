/*
 * Drives a fielder run for testing. The 'a' key replays a straight lerp from startPos to endPos.
 * Space places helper objects, computes a target 0.36 off endPos and an estimated run time, then
 * moves this object toward the target until that time passes. At that point it freezes in the
 * underarm_flick pose.
 */
using UnityEngine;

public class temp : MonoBehaviour {


	private float _angle;
	private float _time;

	public GameObject _tempObj;
	public GameObject _tempObj2;

	public GameObject _predictedBodyObj;
	public GameObject _ballObj;
	public GameObject _filederEndPosObj;
	public GameObject _startPosObj;
	public GameObject _newVecObj;
	public GameObject _rotateObj;

	public Vector3 startPos;
	public Vector3 endPos;
	public Vector3 newEndPos;
	public Vector3 fielderPos;

	private bool startRunAnim;
	private float _angleToCalculateXZDeflection;
	private float timeToReachFielder;
	private float timeCounter;
	 private float _tempAngle;

	private bool doOnce = true;

	private float _lerpTimer;
	private bool _lerpActive = true;

	void Start () {
	
	
		startPos = new Vector3 (15f, 0, 15f);
		endPos = new Vector3(10, 0f, 5);
		newEndPos = new Vector3(10, 0f, 5);

		Debug.Log ("*******" + gameObject.name);
		_tempObj.GetComponent<Animator> ().Play ("glove_kiss_NonStriker");
		_tempObj2.GetComponent<Animator> ().Play ("glove_kiss_Striker");
	}

	void Update () {
		if (Input.GetKeyDown ("a"))
		{	
			_lerpTimer = 0.0f;
			_lerpActive = true;
			transform.position = startPos;
		
		}

		if (_lerpActive) {
			// Dividing by 2.33 makes the lerp reach endPos after about 2.33 seconds; Lerp clamps
			// t, so the object then stays there.
			_lerpTimer += (Time.deltaTime /2.33f);

			transform.position = Vector3.Lerp (startPos, endPos, _lerpTimer );
		}

		if (Input.GetKeyDown ("space"))
		{		
		
			timeToReachFielder = 0f;
			timeCounter = 0f;

			transform.position = startPos;
		
			GetComponent<Animator> ().Play ("aggressive_run",0,0.26f);
			GetComponent<Animator> ().speed = 1;
			startRunAnim = true;
			_lerpActive = false;
			transform.LookAt (endPos);
			_tempObj.transform.position = startPos;
			_tempObj.transform.LookAt (endPos);

			_tempObj2.transform.position = endPos;
			_tempObj2.transform.LookAt (startPos);

			float ang1 = 147f;

			float ang2 = 270f;
			float ang3;
			// ang3 is 147 - yaw + 270, where yaw is _tempObj2's heading toward startPos. With the
			// default positions, yaw is about 26.6 and ang3 about 390.4. The x and z offsets are
			// then about 0.31 and 0.18, giving newEndPos about (10.31, 0, 5.18).
			ang3 = ang1 - _tempObj2.transform.rotation.eulerAngles.y;
			ang3 = ang2 + ang3;

			_angleToCalculateXZDeflection = ang3;

			float height = 0.36f*Mathf.Cos (_angleToCalculateXZDeflection* Mathf.Deg2Rad);
			float width = 0.36f*Mathf.Sin (_angleToCalculateXZDeflection*Mathf.Deg2Rad);
		

			newEndPos = endPos+ new Vector3 (height, 0, width);

			_filederEndPosObj.transform.position = newEndPos;
			_filederEndPosObj.GetComponent<Animator> ().Play ("underarm_flick",0,0.41f);
			_filederEndPosObj.GetComponent<Animator> ().speed = 0;
			_filederEndPosObj.transform.LookAt (endPos);			
			_filederEndPosObj.transform.rotation = Quaternion.Euler (0, _filederEndPosObj.transform.rotation.eulerAngles.y-60, 0);

			_startPosObj.transform.position = startPos;
			_ballObj.transform.position = endPos;
		
			Debug.Log ("startPos " + startPos + "endPos "+endPos+"newEndPos "+newEndPos+" _angleToCalculateXZDeflection "+_angleToCalculateXZDeflection+ "FielderEndAng " +_filederEndPosObj.transform.rotation.eulerAngles.y + "angLookAt " + _tempObj.transform.rotation.eulerAngles.y);

			Vector3 temPt = startPos;
			Vector3 dirVec = newEndPos - temPt ;
			dirVec = Vector3.Normalize (dirVec);
			timeToReachFielder = 0;

			float dist = 100;
			// Simulates the run within this frame: a point steps toward newEndPos at 4 units per
			// second of the current deltaTime. Time is added at full, half or quarter rate as the
			// point closes on endPos. The loop stops within 0.4 of endPos or at 30 seconds.
			while (dist > 0.4f && timeToReachFielder < 30) {

				if (dist > 1) {
					timeToReachFielder += Time.deltaTime;				
				} else if (dist > 0.5f) {
					timeToReachFielder += Time.deltaTime/2;
				} else if (dist > 0.25f) {
					timeToReachFielder += Time.deltaTime/4;
				}
				temPt = temPt + dirVec * Time.deltaTime*4;
				dist = Vector3.Distance (temPt, endPos);
			}

			Debug.Log ("timeToReachFielder " + timeToReachFielder + " " +( endPos-startPos) + " "+ _tempObj2.transform.rotation.eulerAngles.y);

		}
		if (startRunAnim) {
			// After the estimate elapses, the pose freezes with 10 degrees less yaw than the
			// fielder helper; before that, the object moves toward newEndPos at 4 units per
			// second.
			if (timeCounter > timeToReachFielder) {
				startRunAnim = false;
				GetComponent<Animator> ().Play ("underarm_flick",0,0.41f);
				GetComponent<Animator> ().speed = 0;
				transform.LookAt (endPos);
				transform.rotation = Quaternion.Euler (0, _filederEndPosObj.transform.rotation.eulerAngles.y-10, 0);
			} else {
				timeCounter += Time.deltaTime;
				Vector3 vvv = newEndPos - transform.position;
				Vector3 cc = Vector3.Normalize (vvv);
				transform.position = transform.position + cc * 4f * Time.deltaTime;
			}
		}

	}

	void OnGUI()
	{
		GUI.Label(new Rect(0, Screen.height*0.8f, Screen.width*0.3f , Screen.height *0.05f), _tempAngle.ToString());

	}
}
