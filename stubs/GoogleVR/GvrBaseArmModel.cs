// Stand-in for GvrBaseArmModel (Google VR SDK): the controller arm model base, here only the type named by src/IGvrArmModelReceiver.cs.
using UnityEngine;

public class GvrBaseArmModel : MonoBehaviour
{
}
