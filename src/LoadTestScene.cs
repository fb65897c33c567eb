/*
 * Replaces the loaded scenes with the scene named CharacterVariationTest whenever LoadNextScene is
 * called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadTestScene : MonoBehaviour {

	void Start () {
		
	}

    void Update () {
	
	}

    public void LoadNextScene()
    {
        SceneManager.LoadScene("CharacterVariationTest");
    }

}
