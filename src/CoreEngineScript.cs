using UnityEngine;

/// <summary>
/// Holds the inspector references to the engine objects and has no logic of its own.
/// </summary>
public class CoreEngineScript : MonoBehaviour {

  // There should be nothing else in this Engine than the 4 Primary Sub Engines. That is Ball Physics Engine, 
  // Graphics Engine,Input Control Engine & Audio Control Engine.
  public GameObject CoreEngineInterfaceObj;
  public GameObject CoreInputControlsObj;
  public GameObject CoreReplayObj;
  public GameObject CoreCameraObj;
  public GameObject GameParamsObj;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
