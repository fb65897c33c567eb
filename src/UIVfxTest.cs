/*
 * Fires the animator's "six" trigger on each frame the Q key is released.
 */
using UnityEngine;

public class UIVfxTest : MonoBehaviour {
    public Animator animator;

    private void Update() {
        if (Input.GetKeyUp(KeyCode.Q)) {
            animator.SetTrigger("six");
        }
    }
}
