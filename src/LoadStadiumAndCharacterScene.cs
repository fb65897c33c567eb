using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadStadiumAndCharacterScene : MonoBehaviour {

	void Start () {
        // Additive mode loads build index 1 alongside the current scene instead of replacing it.
        SceneManager.LoadScene(1, LoadSceneMode.Additive);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
