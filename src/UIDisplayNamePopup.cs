/*
 * Collects a player display name and checks its length and characters locally. It then checks the
 * name against a bad-word pattern fetched through StaticGameData before saving it. The spinner
 * turns while the check is pending. When the name is accepted, it is stored along with the device
 * id, the profile manager is told, and _DisplayNameCreationCompleted fires.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using System.Text.RegularExpressions;

public class UIDisplayNamepopup : ss.UiDialog
{
    public InputField _DisplayNameInput;
    public Text errorText;
    public int _MinNameLength = 3;
    public ss.UiHome _RefUIHome;
    public GameObject _Loading;
    public GameObject _LoadingImg;
    public UnityAction _DisplayNameCreationCompleted;

    private string _DisplayNameRequest = "displayNameRequest";
    private float speed = 0.5f;
    private float angle = 180;

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }

    public void CheckAndCreatedDisplayName()
    {
        // A name that is empty, shorter than _MinNameLength (3 by default) or has any character
        // other than letters and digits is rejected at once: 'ab' and 'ab_c' fail, while 'Ab3'
        // passes.
        if (string.IsNullOrEmpty(_DisplayNameInput.text) || _DisplayNameInput.text.Length < _MinNameLength || IsSpecialCharacters(_DisplayNameInput.text))
        {
            ShowMessage(_DisplayNameInput.text + " is not a valid name, Invalid character or length!!");
        }
        else
        {
            _Loading.SetActive(true);
            LoadingAnimation();
            CheckForBadwordsAndCreateDisplayName(_DisplayNameInput.text);
        }
    }
    private bool IsSpecialCharacters(string stringToTest)
    {
        // IgnoreCase lets upper-case letters through; spaces, accented letters and symbols match
        // and reject the name.
        return Regex.Match(stringToTest, @"[^a-z0-9]", RegexOptions.IgnoreCase).Success;
    }

    private void CheckForBadwordsAndCreateDisplayName(string stringToTest)
    {
        StartCoroutine(StaticGameData.Instance.GetBadwordsData(delegate (string str) {
            // The fetched string is used as a regex pattern inside a group, so a pattern such as
            // 'x|y' rejects any name containing x or y anywhere. The name is lower-cased first, so
            // upper-case letters in the pattern never match.
            Regex badwords_regex = new Regex(@"(" + str + ")");

            if (badwords_regex.IsMatch(stringToTest.ToLower()))
            {
                _Loading.SetActive(false);
                ShowMessage(_DisplayNameInput.text + " is not a valid name !!");
            }
            else
            {
                _Loading.SetActive(true);
                LoadingAnimation();
                // The accepted name is the player's, on this device.
                PlayerPrefsPlus.SetString("KEY_USER_NAME", stringToTest);
                PlayerPrefsPlus.SetString("UDID", CMSUtility.DownloadManager.Instance.GetUUID());
                ProfileManager.Instance.UserNameCompleted();
                AnimationComplete();
            }
        }));


    }

    private void ShowMessage(string errorMessage, Color color)
    {
        errorText.color = color;
        errorText.text = errorMessage;
    }

    private void ShowMessage(string errorMessage)
    {
        errorText.color = Color.red;
        errorText.text = errorMessage;
    }

    void LoadingAnimation()
    {
        // Each cycle turns the image to 180 and then 360 degrees, 0.5 seconds for each half, and
        // repeats only while _Loading is active, so hiding it stops the spin after the current
        // cycle.
        LeanTween.rotateZ(_LoadingImg, angle, speed).setOnComplete(() => {
            LeanTween.rotateZ(_LoadingImg, angle * 2, speed).setOnComplete(() => {
                if (_Loading.activeSelf)
                    LoadingAnimation();
            });
        });
    }
    void AnimationComplete()
    {

        if (_DisplayNameCreationCompleted != null)
            _DisplayNameCreationCompleted();
    }

    public void CloseButtonClicked()
    {
        Hide(false);
        _RefUIHome.OnClickHome();
    }
}
