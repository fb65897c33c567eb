/*
 * Each frame, turns every listed player's blob shadow on or off by its distance from the main
 * camera. The component switches itself off at start when the quality settings disable shadows.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraShadowCuller : MonoBehaviour {

	float distFrmCamera;
	public float _BlobShadowDistance = 50f;

	public List<CricketCharacter> mPlayers = new List<CricketCharacter>();

	void Start() {
		if (QualitySettings.shadows == ShadowQuality.Disable) this.enabled = false;
	}

	void Update() {
		for(int x=0; x < mPlayers.Count; x++) {
			if (null == mPlayers[x] || Camera.main == null) continue;
			
			Vector3 cameraPosition = Camera.main.transform.position;

			Vector3 toPlayer = mPlayers[x].transform.position - cameraPosition;
			distFrmCamera = toPlayer.magnitude;

			// The threshold adds the third cascade split value to the set distance. For example,
			// with 50 and a split of 0.5, a player 50.4 units away keeps the blob off, and one
			// 50.6 away turns it on.
			if (distFrmCamera > _BlobShadowDistance + QualitySettings.shadowCascade4Split.z) {
				mPlayers[x]._BlobShadow.SetActive(true);
			} else {
				mPlayers[x]._BlobShadow.SetActive(false);
			}
		}
	}
}
