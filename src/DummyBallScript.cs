using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class DummyBallScript : MonoBehaviour {
#if !COLLISION_BALL
	public GameObject _MarkerObject;
#endif
	PhysicMaterial physMat;
	Rigidbody ballRigidBody;
	public BoxCollider _WicketCollider;
	CoreEngineInterfaceScript coreEngineInterfaceScriptRef;
	CoreBowlingScript mCoreBowling;
	string currballType;
//////////////////////////////////////////
	private float ballWeight = 0.5f;
    private float ballSpeed = 1.0f;
	private float ballLength = 1.0f;
	bool doOnceInitialWait = true;
	public bool _DoOnceBowlerRun = true;
	const int DETECT_PITCH_POSITION = 1;
//////////////////////////////////////////
	bool throwBallStatus;
//////////////////////////////////////////
	float windForce;
	float spinForce;
	float swingForce;
	float xrange;
	float throwballtimer;
	///////////
	Vector3 origVel;
	/////////////////////////
	public Vector3 _Direction = new Vector3 (0, 0, -1);
	public float _Magnitude = 10;
	public float _SpinForce;
	public float _SwingForce;
	public Vector3 _AfterBounceParam = new Vector3 (1.0f, 1.0f, 1.0f);
	public float _Bounciness = 0.35f;
	public bool _TestMode;
	/////	
	float mLastime;
	///// Velocity monitoring
	List<Vector3> points = new List<Vector3>();
	public float _StartZ = -13;
	public float _EndZ = -20;
	float timeCounter = 0.0f;
	bool afterBounceApplied;
//////////	
	public bool _HitsStump;
    RaycastHit mHitInfo;
	Ray mRay = new Ray();
//////////
	Vector3 pos12, pos13;
	Vector3 posFast = Vector3.zero;
	Vector3 posSpin = Vector3.zero;
	Vector3 posMedium= Vector3.zero;
		
	public void Init(CoreEngineInterfaceScript aCEI) {
		physMat = GetComponent<Collider> ().material;
		ballRigidBody = GetComponent<Rigidbody> ();
		coreEngineInterfaceScriptRef = aCEI;
		mCoreBowling = coreEngineInterfaceScriptRef.GetCoreBowling();
		
		#if !COLLISION_BALL
		_MarkerObject.SetActive(false);
		#endif
		
		posFast = Vector3.zero;
		posSpin = Vector3.zero;
		posMedium= Vector3.zero;
		
		transform.position = Vector3.up * 100;
		ballRigidBody.isKinematic = true;
	}

	void Drawpath()
	{
		if(points.Count<3)
			return;

		for (int i = 0; i < points.Count - 1; i++)
		{
			Debug.DrawLine(points[i], points[i+1], Color.red);
		}
	}	
////////////////////////////////
		void Update() {//////////
////////////////////////////////// 
 if(coreEngineInterfaceScriptRef == null || coreEngineInterfaceScriptRef.CEI_IsReplayOn())   
   return;
/////////////////////////////
if(doOnceInitialWait) {
	if(!coreEngineInterfaceScriptRef.GetInitialWait())
	   doOnceInitialWait = false;
  return;
}   
/////////////////////////////////	
currballType = coreEngineInterfaceScriptRef.getBallPhysicsScript().getCurrBalltype();
bool inputTest1 = Input.GetKeyDown(KeyCode.E) || _TestMode;
/////////////////////////////////////		
if(coreEngineInterfaceScriptRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BOWLERRUN || inputTest1 ) {
  if(_DoOnceBowlerRun) {
   _DoOnceBowlerRun = true;  
   throwBallStatus = false;
	ballRigidBody.isKinematic = true;
	////////////
	#if !COLLISION_BALL
	_MarkerObject.SetActive(false);
	#endif
	////////////	
   transform.position = mCoreBowling.getFixedPos();   
   executeThrowBall(inputTest1); 
   _DoOnceBowlerRun = false;
	}
}/////////////////
else if(coreEngineInterfaceScriptRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLRELEASE) {
  _DoOnceBowlerRun = true;  
   throwBallStatus = false;
}///////////////////
else if( coreEngineInterfaceScriptRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.INFIELDING ||  
         coreEngineInterfaceScriptRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.UMPIRE_STATE ||
	     coreEngineInterfaceScriptRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLWITHWK ||
	     coreEngineInterfaceScriptRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.BALLCATCHOUT ||
/////////////////////////
	     coreEngineInterfaceScriptRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.LBWSTATE ||
		 coreEngineInterfaceScriptRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.USER_CONTROL_ON ||
		 	 ( coreEngineInterfaceScriptRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.FIELDERPICKUPBALL )||
		( coreEngineInterfaceScriptRef.CEI_GetGAMESTATE() == CoreEngineInterfaceScript.CEI_GAMESTATE.NONE)
		){
/////////////////	 
	///////////////
	#if !COLLISION_BALL
	_MarkerObject.SetActive(false);
	#endif
	///////////////
	_DoOnceBowlerRun = true;
}//////////////

////////////////////////// debugging purpose code
if(Input.GetKeyDown(KeyCode.Space) && _TestMode) { // test run
	transform.position = mCoreBowling.getFixedPos();
	_DoOnceBowlerRun = true;
    throwBallStatus = false;
	ballRigidBody.isKinematic = true;
///////////	
}
//////////////
 
 #if !COLLISION_BALL
 if(coreEngineInterfaceScriptRef.GetBallPos().position.z < -12)
 _MarkerObject.SetActive(false);
 #endif
 
 Drawpath();
}/////////////////

////////////////////////////////
void executeThrowBall(bool aSim = false) {//////
////////////////////////////////	
ballRigidBody.isKinematic = false;  ballRigidBody.gameObject.transform.parent = null;
physMat.bounciness  = 0.9f;
physMat.dynamicFriction = 0.6f;
physMat.staticFriction = 0.6f;
physMat.frictionCombine = PhysicMaterialCombine.Average;
physMat.bounceCombine = PhysicMaterialCombine.Maximum;
//////////////////	
throwBallStatus = true;
/////////////////
string balltype = currballType;
BallData ballData;
if (aSim)
{
	ballData = new BallData();
	ballData.DIR_X = _Direction.x;
	ballData.DIR_Y = _Direction.y;
	ballData.DIR_Z = _Direction.z;
	ballData.ABP_X = _AfterBounceParam.x;
	ballData.ABP_Y = _AfterBounceParam.y;
	ballData.ABP_Z = _AfterBounceParam.z;
	ballData.Magnitude = _Magnitude;
	ballData.Spin = _SpinForce;
	ballData.Swing = _SwingForce;
}
else
{
	ballData = coreEngineInterfaceScriptRef.CoreBowlingObj.GetComponent<CoreBowlingScript>().getThrowBallParams(balltype);
}
/////////////////////	
ballRigidBody.mass = 1.0f;
/////////////////////	
Debug.Log("<color=yellow><b> BALL TYPE(dummy) = "+balltype+"</b></color>");
////////////////////
if(coreEngineInterfaceScriptRef.CEI_getBowlerSide()) {
if(xrange < 0)
xrange = xrange*-0.5f;
if(xrange >= 0)
xrange = xrange;
   swingForce = swingForce*2.0f; // right to left
   spinForce = spinForce*2.0f;
	}
/////////////////////////	
_Direction.x = ballData.DIR_X;
_Direction.y = ballData.DIR_Y;
_Direction.z = ballData.DIR_Z;
/////////////////////
_AfterBounceParam.x = ballData.ABP_X;
_AfterBounceParam.y = ballData.ABP_Y;
_AfterBounceParam.z = ballData.ABP_Z;
//////////////	
Vector3 modVec = 	_Direction  * (ballData.Magnitude);
throwBall(modVec, 0.35f, (windForce *2.0f), ballData.Spin, ballData.Swing);
///////////////	
origVel = ballRigidBody.velocity;
/////////
}//////////////////////
/////////////////////////////////////////////////////
void FixedUpdate() {/////////////////////////////////
/////////////////////////////////////////////////////
if(coreEngineInterfaceScriptRef == null || coreEngineInterfaceScriptRef.CEI_IsReplayOn())   
   return;
/////////////////////////////////////////////////////
if(coreEngineInterfaceScriptRef.CEI_GetGAMESTATE() != CoreEngineInterfaceScript.CEI_GAMESTATE.INITIALWAIT)
 timeCounter = 0.0f;
/////////////////////	
if(coreEngineInterfaceScriptRef.CEI_GetGAMESTATE() != CoreEngineInterfaceScript.CEI_GAMESTATE.INFIELDING) {
if(throwBallStatus && swingForce != 0)
 ballRigidBody.AddForce(new Vector3(swingForce,0,0), ForceMode.Force);
/////
if(throwBallStatus && windForce != 0) 
 ballRigidBody.AddForce(new Vector3(windForce,0,0), ForceMode.Force);
}
/////////////////////
//////////////////////
if( ( coreEngineInterfaceScriptRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_1) || 
    ( coreEngineInterfaceScriptRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_2) ||
	( coreEngineInterfaceScriptRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_3 )||
	( coreEngineInterfaceScriptRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.FAST_BOWLER_LEFTY )) {
   _EndZ = -24.0f;
}///////
else if( ( coreEngineInterfaceScriptRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.LEG_SPINNER_1) || 
    ( coreEngineInterfaceScriptRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.LEG_SPINNER_2) ||
	( coreEngineInterfaceScriptRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.LEG_SPINNER_LEFTY_1 )||
	( coreEngineInterfaceScriptRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_1 )||
	( coreEngineInterfaceScriptRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_2 )||
	( coreEngineInterfaceScriptRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_LEFTY_1 )||
	( coreEngineInterfaceScriptRef.CEI_getBowlerTypeId() == CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_LEFTY_2 )) {
   _EndZ = -16.0f;
}///////	
else {
  _EndZ = -20.0f;
}
/////////////////////


if(Time.time - mLastime > 0.03f)
{
	if(ballRigidBody.transform.position.z > _EndZ)
	{
		timeCounter += Time.deltaTime;
		////////////
		points.Add (ballRigidBody.transform.position);
		mLastime = Time.time;
		

		if(ballRigidBody.transform.position.z > -15.0f)
		{
		  posSpin = ballRigidBody.transform.position;
		}
		else if(ballRigidBody.transform.position.z > -19.0f)
		{
		  posMedium = ballRigidBody.transform.position;
		}	
		else if(ballRigidBody.transform.position.z > -23.0f)
		{
		  posFast = ballRigidBody.transform.position;
		}	
	}	  
}
}////////////////////////////////////////////////////
/////////////////////////////////////////////////////
public void throwBall(Vector3 _force,float _bounce, float _windF,float _spinF, float _swingF) {////////// 
/////////////////////////////////////////////////////
physMat.bounciness = _bounce;
/////////////////////
ballRigidBody.isKinematic = false;
ballRigidBody.velocity = Vector3.zero;
ballRigidBody.angularVelocity = Vector3.zero;
ballRigidBody.AddForce(_force,ForceMode.Impulse);
/////////////////////
windForce = _windF;
spinForce = _spinF;
swingForce = _swingF;
////////////////
points.Clear();
afterBounceApplied = false;
////////////////
}/////////
/////////////////////////////////////////////////////

/////////////////////////////////////////////////////
void OnCollisionEnter(Collision collision) {/////////
/////////////////////////////////////////////////////
if(coreEngineInterfaceScriptRef.CEI_IsReplayOn()) {  
   return;
}   
/////////////////////////////////////////////////////
   
	
   	if(collision.gameObject.name == "pitch" && !afterBounceApplied)
	    {
	     coreEngineInterfaceScriptRef.setBallPitchPos(collision.contacts[0].point);

#if !COLLISION_BALL
	 ////////////////////////////
	 if(_MarkerObject) {	 
	 _MarkerObject.transform.position = new Vector3 (collision.contacts[0].point.x, 0.01f, collision.contacts[0].point.z);
	_MarkerObject.SetActive(true);
	 }
#endif
	
	        if(spinForce > 0.001f || spinForce < -0.001f)
            {
            ballRigidBody.AddForce(new Vector3(spinForce,0,0), ForceMode.Impulse);
            }
			
			ballRigidBody.AddForce(_AfterBounceParam, ForceMode.Impulse);
			afterBounceApplied = true;
	       }
	
/////////////////////////
}/////////////////////////
/////////////////////////////////////////////////////
public bool HitsStumps()
{
	_HitsStump = false;
	for (int i = points.Count - 1; i > 1; i--)
	{
	  if(points[i-1].z < _StartZ)
	  {
		mRay.origin = points[i-1];
		Vector3 dir = points[i] - points[i - 1];
		Vector3 normDir = dir / dir.magnitude;
		mRay.direction = normDir;
		if(_WicketCollider.Raycast(mRay, out mHitInfo, dir.magnitude * 2))
		{
		 _HitsStump = true;
		 return true;
		}
	  }		
	}
	
	
	 return false;
}

public Vector3 GetFastCollectPos()
{
	return posFast;
}

public Vector3 GetSpinCollectPos()
{
	return posSpin;
}
public Vector3 GetMediumCollectPos()
{
	return posMedium;
}
/////////////////////////////////////////////////////
/////////////////////////////////////////////////////
}////////////////////////////////////////////////////
/////////////////////////////////////////////////////
