/*
 * Empty component that only requires an AudioSource on its GameObject.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class ThreeDSoundHandler : MonoBehaviour {
}
