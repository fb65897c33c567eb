/*
 * Fades a full-screen Image between colours during scene switches. FadeOut and FadeIn set the
 * start and end colours, reset the timer and enable the Image. Update advances the timer by
 * _FadeSpeed per second and lerps the colour. At 1 it sets the final colour and disables the
 * Image. Start fetches the Image and fades in from its current colour.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ss
{
    [RequireComponent(typeof(Image))]
    public partial class SceneTransitionHandler : MonoBehaviour
    {
        Image _FullSceenRect;
        public float _FadeSpeed = 1.0f;
        // A fade-out darkens the screen from clear to black; a fade-in clears it again.
        public Color _FadeOutStartColor = new Color(0f, 0f, 0f, 0f);
        public Color _FadeOutColor = new Color(0f, 0f, 0f, 1f);
        public Color _FadeInColor = new Color(0f, 0f, 0f, 0f);
        Color mStartColor;
        Color mFinalColor;
        Color mCurrentColor;
        float mTimer;
        bool mInTransition;
        // Use this for initialization
        void Start()
        {
            // FadeIn and FadeOut use _FullSceenRect, so neither can run before this assignment.
            _FullSceenRect = GetComponent<Image>();
            FadeIn();
        }

        public void FadeOut()
        {
            mStartColor = _FadeOutStartColor;
            mFinalColor = _FadeOutColor;
            mTimer = 0.0f;
            mInTransition = true;
            _FullSceenRect.enabled = true;
            Debug.Log("<color=green><b>FADE OUT </b></color>");
        }

        public void FadeIn()
        {
            // Starting from the current colour lets a fade-in that interrupts a fade-out continue
            // from the partial darkness.
            mStartColor = _FullSceenRect.color;
            mFinalColor = _FadeInColor;
            mTimer = 0.0f;
            mInTransition = true;
            _FullSceenRect.enabled = true;
            Debug.Log("<color=green><b> FADE IN </b></color>");
        }

        // Update is called once per frame
        void Update()
        {
            if (mInTransition)
            {
                // With _FadeSpeed 1 a fade lasts one second; with 2 it lasts half a second.
                mTimer += _FadeSpeed * Time.deltaTime;

                if (mTimer < 1.0f)
                {
                    mCurrentColor = Color.Lerp(mStartColor, mFinalColor, mTimer);
                    _FullSceenRect.color = mCurrentColor;
                }
                else
                {
                    mInTransition = false;
                    _FullSceenRect.color = mFinalColor;
                    // Both fades end with the Image disabled, and the next FadeIn or FadeOut
                    // enables it again.
                    _FullSceenRect.enabled = false;
                }
            }
        }
    }

}
