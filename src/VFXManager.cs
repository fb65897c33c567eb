/*
 * Owns the screen effects and shows one at a time. Awake instantiates each prefab under this
 * object and records a container pairing its VFXHandler's trigger with that handler. PlayVFX takes
 * the first container for the requested effect, hides any other effect still current, and plays
 * the new one. OnAnimationComplete is called when an animator state exits, and it hides the
 * current effect at the end of the frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class VFXManager : MonoBehaviour {
    /// <summary>
    /// Cached by Instance and found by a scene search on first use, or again once the cached object
    /// is destroyed and compares equal to null.
    /// </summary>
    private static VFXManager sInstance;

    [SerializeField] private List<GameObject> _vFXScreensPrefabList = new List<GameObject>();
    [SerializeField] private List<VFXContainer> _vFXScreensContainerList = new List<VFXContainer>();

    private VFXHandler _currentVFX;

    public enum VFX_E {
        Four,
        Six,
        Wicket,
        CardUnlock
    }

    public static VFXManager Instance {
        get {
            if (sInstance == null) {
                sInstance = FindObjectOfType<VFXManager>();
            }

            return sInstance;
        }
    }

    private void Awake() {
        // New containers go after any already serialized in the Inspector, so for a repeated
        // effect PlayVFX uses the earlier entry.
        for (int i = 0; i <= _vFXScreensPrefabList.Count - 1; i++) {
            GameObject _vfxScreenObj = Instantiate(_vFXScreensPrefabList[i]);
            _vfxScreenObj.transform.SetParent(transform, false);
            _vfxScreenObj.transform.localScale = new Vector3(1f, 1f, 1f);

            VFXContainer _animContainer = new VFXContainer(_vfxScreenObj.GetComponent<VFXHandler>().trigger, _vfxScreenObj.GetComponent<VFXHandler>());
            _vFXScreensContainerList.Add(_animContainer);
        }
    }

    void Update() {

    }

    /// <summary>
    /// Plays the screen effect registered for vfx_. One effect shows at a time: a different one still
    /// showing is hidden first. The effect hides itself when its animation completes.
    /// </summary>
    public void PlayVFX(VFX_E vfx_) {
        VFXContainer _container = _vFXScreensContainerList.FirstOrDefault(c => c.VFXName == vfx_);
        if (_container == null || _container.vfxScreen == null) {
            Debug.Log("PlayVFX: no effect for " + vfx_);
            return;
        }

        // Replaying the same effect skips the hide, so Play re-triggers the object that is already
        // active.
        if (_currentVFX != null && _currentVFX != _container.vfxScreen) {
            _currentVFX.gameObject.SetActive(false);
        }
        _currentVFX = _container.vfxScreen;
        _currentVFX.Play();
    }

    // Callback from stateMachine behaviour
    public void OnAnimationComplete() {
        StartCoroutine(OnAnimationComplete_CO());
    }

    IEnumerator OnAnimationComplete_CO() {
        yield return new WaitForEndOfFrame();
        // The hide waits until the end of the frame; clearing _currentVFX afterwards leaves a
        // later PlayVFX with nothing to hide.
        _currentVFX.gameObject.SetActive(false);
        _currentVFX = null;
        Debug.Log("OnAnimationComplete");
    }

    [System.Serializable]
    public class VFXContainer {
        [SerializeField] private VFX_E _animName;

        [SerializeField] private VFXHandler _vfxScreen;

        public VFXContainer(VFX_E vfx_, VFXHandler vfxObject_) {
            _animName = vfx_;
            _vfxScreen = vfxObject_;
        }

        public VFX_E VFXName {
            get { return _animName; }
            set { _animName = value; }
        }

        public VFXHandler vfxScreen {
            get { return _vfxScreen; }
            set { _vfxScreen = value; }
        }
    }

}
