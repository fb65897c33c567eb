/*
 * Plays one screen effect. Play activates the object, then a coroutine sets the Animator trigger
 * named after the trigger enum value; for example, Six sets "Six".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Animator))]
public class VFXHandler : MonoBehaviour {
    private Animator _animator;

    public VFXManager.VFX_E trigger;

    private void Awake() {
        _animator = GetComponent<Animator>();
    }

    public void Play() {
        Debug.Log("Play VFX");
        gameObject.SetActive(true);
        StartCoroutine(PlayVFX_CO());
    }

    IEnumerator PlayVFX_CO() {
        // Yields once, so the trigger is set in a later step than the activation.
        yield return new WaitForSeconds(0f);
        _animator.SetTrigger(trigger.ToString());
    }
}
