/*
 * Singleton that plays short LeanTween-based UI effects and announces when each finishes. For
 * ImageName.None, PlayAnimation animates the given transform's own object. For any other ImageName
 * it instantiates the matching prefab as a child and animates that copy. It then starts one
 * coroutine per AnimationType on this manager. Each coroutine waits aDelay, runs its tweens with
 * waits of aTime, destroys any instantiated copy and raises OnAnimationCompleteEvent with
 * aTransform's object in both cases.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ss;

public class UiAnimationManager : MonoBehaviour {
  /// <summary>
  /// Holds whichever instance ran Awake last; it is null until an instance has awoken.
  /// </summary>
  public static UiAnimationManager Instance {
    get {
      return sInstance;
    }
  }

  #region Public Member Fields
  /// <summary>
  /// Raised by AnimationComplete with the object that was animated or that received the copy.
  /// </summary>
  public event AnimationComlete OnAnimationCompleteEvent;
  /// <summary>
  /// This is the last callback passed to RegisterAnimationCompleteEvent.
  /// UnRegisterAnimationCompleteEvent removes only this one, so after two registrations the first
  /// stays subscribed.
  /// </summary>
  public AnimationComlete mAnimationComplete;
  #endregion

  #region Enums
  public enum AnimationType {
    ShowHide,
    ZoomInOut,
    ZoomOutHide,
    ZoomOutIn,
    ScaleYUpDown,
    ScaleYDownUp,
    ScaleYUp,
    MoveYHide
  }

  /// <summary>
  /// None animates the caller's own object; Image1 to Image4 pick _Image1 to _Image4 as prefabs to
  /// instantiate.
  /// </summary>
  public enum ImageName {
    None,
    Image1,
    Image2,
    Image3,
    Image4
  }
  #endregion

  public GameObject _Image1;
  public GameObject _Image2;
  public GameObject _Image3;
  public GameObject _Image4;

  #region Private PROPERTIES
  private static UiAnimationManager sInstance;
  #endregion

  private GameObject mAnimatedObject;

  private void Awake() {
    sInstance = this;
  }

  /// <summary>
  /// Coroutines run on this manager, so disabling or destroying it stops pending animations and
  /// their completion events. aOffset is the target scale for the zoom and Y-scale types and the
  /// local Y position for MoveYHide.
  /// </summary>
  public void PlayAnimation(Transform aTransform, ImageName aImageName, AnimationType aAnimationType, float atime, float aOffset, float aDelay) {
    GameObject lGameObject = aTransform.gameObject;

    switch (aImageName) {
    case ImageName.None:
      break;

    case ImageName.Image1:
      lGameObject = Instantiate (_Image1, aTransform);
      break;

    case ImageName.Image2:
      lGameObject = Instantiate (_Image2, aTransform);
      break;

    case ImageName.Image3:
      lGameObject = Instantiate (_Image3, aTransform);
      break;

    case ImageName.Image4:
      lGameObject = Instantiate (_Image4, aTransform);
      break;

    default:
      break;
    }

    switch (aAnimationType) {
    case AnimationType.ShowHide:
      StartCoroutine (ShowHide (aImageName, lGameObject, atime, aOffset, aDelay));
      break;

    case AnimationType.ZoomInOut:
      StartCoroutine (ZoomInOut (aImageName, lGameObject, atime, aOffset, aDelay));
      break;

    // ZoomOutHide maps to ZoomOut, which also fades the CanvasGroup to zero.
    case AnimationType.ZoomOutHide:
      StartCoroutine (ZoomOut (aImageName, lGameObject, atime, aOffset, aDelay));
      break;

    case AnimationType.ZoomOutIn:
      StartCoroutine (ZoomOutIn (aImageName, lGameObject, atime, aOffset, aDelay));
      break;

    case AnimationType.ScaleYDownUp:
      StartCoroutine (ScaleYDownUp (aImageName, lGameObject, atime, aOffset, aDelay));
      break;

    case AnimationType.ScaleYUpDown:
      StartCoroutine (ScaleYUpDown (aImageName, lGameObject, atime, aOffset, aDelay));
      break;

    case AnimationType.ScaleYUp:
      StartCoroutine (ScaleYUp (aImageName, lGameObject, atime, aOffset, aDelay));
      break;

    case AnimationType.MoveYHide:
      StartCoroutine (MoveYHide (aImageName, lGameObject, atime, aOffset, aDelay));
      break;

    default:
      break;
    }
  }

  #region Private Member Functions
  /// <summary>
  /// There is no tween here: the object stays as it is for aDelay plus aTime seconds; e.g. 0.5 and
  /// 1 finish after 1.5 seconds.
  /// </summary>
  private IEnumerator ShowHide(ImageName aImageName, GameObject aObject, float aTime, float aOffset, float aDelay) {
    yield return new WaitForSeconds (aDelay);

    yield return new WaitForSeconds (aTime);

    if (aImageName != ImageName.None) {
      // mAnimatedObject is shared by all coroutines, but it is set and read with no yield between,
      // so overlapping animations don't mix. The parent is aTransform, since the copy was
      // instantiated under it.
      mAnimatedObject = aObject.transform.parent.gameObject;
      Destroy (aObject);
      AnimationComplete (mAnimatedObject);
    } else {
      AnimationComplete (aObject);
    }
  }

  /// <summary>
  /// This takes aDelay + 2 × aTime. E.g. with delay 0, time 0.25 and offset 1.2, the object scales
  /// to 1.2 by 0.25 s, returns to 1 by 0.5 s, then completes.
  /// </summary>
  private IEnumerator ZoomInOut(ImageName aImageName, GameObject aObject, float aTime, float aOffset, float aDelay) {
    yield return new WaitForSeconds (aDelay);

    LeanTween.scale (aObject, new Vector2 (aOffset, aOffset), aTime);

    yield return new WaitForSeconds (aTime);

    LeanTween.scale (aObject, new Vector2 (1, 1), aTime);

    yield return new WaitForSeconds (aTime);

    if (aImageName != ImageName.None) {
      mAnimatedObject = aObject.transform.parent.gameObject;
      Destroy (aObject);
      AnimationComplete (mAnimatedObject);
    } else {
      AnimationComplete (aObject);
    }
  }

  private IEnumerator ZoomOut(ImageName aImageName, GameObject aObject, float aTime, float aOffset, float aDelay) {
    yield return new WaitForSeconds (aDelay);

    // Expects a CanvasGroup on the animated object. With None, the original object is left faded
    // and scaled at the end.
    LeanTween.alphaCanvas (aObject.transform.GetComponent<CanvasGroup> (), 0, aTime);
    LeanTween.scale (aObject, new Vector2 (aOffset, aOffset), aTime);

    yield return new WaitForSeconds (aTime);

    mAnimatedObject = aObject.transform.parent.gameObject;

    if (aImageName != ImageName.None) {
      Destroy (aObject);
      AnimationComplete (mAnimatedObject);
    } else {
      AnimationComplete (aObject);
    }
  }

  private IEnumerator ZoomOutIn(ImageName aImageName, GameObject aObject, float aTime, float aOffset, float aDelay) {
    yield return new WaitForSeconds (aDelay);

    LeanTween.scale (aObject, new Vector2 (aOffset, aOffset), aTime);

    yield return new WaitForSeconds (aTime);

    LeanTween.scale (aObject, new Vector2 (1, 1), aTime);

    yield return new WaitForSeconds (aTime);

    if (aImageName != ImageName.None) {
      mAnimatedObject = aObject.transform.parent.gameObject;
      Destroy (aObject);
      AnimationComplete (mAnimatedObject);
    } else {
      AnimationComplete (aObject);
    }
  }

  /// <summary>
  /// Same steps as ScaleYUpDown; whether Y shrinks or grows first depends only on aOffset being
  /// below or above 1.
  /// </summary>
  private IEnumerator ScaleYDownUp(ImageName aImageName, GameObject aObject, float aTime, float aOffset, float aDelay) {
    yield return new WaitForSeconds (aDelay);

    LeanTween.scaleY (aObject, aOffset, aTime);

    yield return new WaitForSeconds (aTime);

    LeanTween.scaleY (aObject, 1, aTime);

    yield return new WaitForSeconds (aTime);

    if (aImageName != ImageName.None) {
      mAnimatedObject = aObject.transform.parent.gameObject;
      Destroy (aObject);
      AnimationComplete (mAnimatedObject);
    } else {
      AnimationComplete (aObject);
    }
  }

  private IEnumerator ScaleYUpDown(ImageName aImageName, GameObject aObject, float aTime, float aOffset, float aDelay) {
    yield return new WaitForSeconds (aDelay);

    LeanTween.scaleY (aObject, aOffset, aTime);

    yield return new WaitForSeconds (aTime);

    LeanTween.scaleY (aObject, 1, aTime);

    yield return new WaitForSeconds (aTime);

    if (aImageName != ImageName.None) {
      mAnimatedObject = aObject.transform.parent.gameObject;
      Destroy (aObject);
      AnimationComplete (mAnimatedObject);
    } else {
      AnimationComplete (aObject);
    }
  }

  private IEnumerator ScaleYUp(ImageName aImageName, GameObject aObject, float aTime, float aOffset, float aDelay) {
    yield return new WaitForSeconds (aDelay);

    // Y scale is left at aOffset; nothing restores it to 1.
    LeanTween.scaleY (aObject, aOffset, aTime);

    yield return new WaitForSeconds (aTime);

    if (aImageName != ImageName.None) {
      mAnimatedObject = aObject.transform.parent.gameObject;
      Destroy (aObject);
      AnimationComplete (mAnimatedObject);
    } else {
      AnimationComplete (aObject);
    }
  }

  private IEnumerator MoveYHide(ImageName aImageName, GameObject aObject, float aTime, float aOffset, float aDelay) {
    yield return new WaitForSeconds (aDelay);

    // aOffset is an absolute local Y target, not a distance; e.g. 200 moves the object to local Y
    // 200 wherever it started.
    LeanTween.moveLocalY (aObject, aOffset, aTime);

    yield return new WaitForSeconds (aTime);

    if (aImageName != ImageName.None) {
      mAnimatedObject = aObject.transform.parent.gameObject;
      Destroy (aObject);
      AnimationComplete (mAnimatedObject);
    } else {
      AnimationComplete (aObject);
    }
  }
  #endregion

  public void AnimationComplete(GameObject g) {
    // An event with no subscribers is null, and this check skips raising it in that case.
    if (OnAnimationCompleteEvent != null) {
      OnAnimationCompleteEvent (g);
    }
  }

  #region Delegates

  public delegate void AnimationComlete(GameObject g);

  #endregion

  public void RegisterAnimationCompleteEvent(AnimationComlete callback) {
    mAnimationComplete = callback;
    OnAnimationCompleteEvent += mAnimationComplete;
  }

  public void UnRegisterAnimationCompleteEvent() {
    OnAnimationCompleteEvent -= mAnimationComplete;
  }
}
