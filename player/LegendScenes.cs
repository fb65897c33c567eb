// The legendary mode's part of the scenes: the timeline's pager wired to UiLegendaryTimeline, the tiles' buttons, and the
// set reward popup.
using I2.Loc;
using ss;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// The timeline's pager, every tile kept, its selection events
        /// joined to the timeline's handlers, and on the tile prefab the match's play button and the reward button.
        /// </summary>
        private static void BuildLegendTimeline(UiLegendaryTimeline timeline)
        {
            PooledHorizontalScrollSnap pager = timeline._ScrollSnap;
            pager._DisablePooling = true;
            UnityEventTools.AddPersistentListener(pager.OnSelectionChangeStartEvent, timeline.ItemSelectionChangeStarted);
            UnityEventTools.AddPersistentListener(pager.OnSelectionPageChangedEvent, timeline.OnItemSelectionChanged);
            UnityEventTools.AddPersistentListener(pager.OnSelectionChangeEndEvent, timeline.ItemSelectionChangeEnded);

            // Each kind of tile holds its own parts: a match, an event, a set reward (whose effects sit in a panel of their own).
            UiTimelineItem item = timeline._MenuItem.GetComponent<UiTimelineItem>();
            Under(item._MatchGO, item._Date, item._TextTeamName, item._TextOppoTeamName, item._MatchName, item._MatchLocation,
                item._TargetValue, item._RewardsValue, item._EnergyRequired, item._ButtonTextPlay, item._ButtonTextContinue,
                item._ButtonTextRequiredNextLevel, item._LLevel, item._TextLevelNum, item._Energy, item._EffectPlay);
            Under(item._EventGO, item._EDate, item._EInfo, item._EventButton, item._EButtonText);
            Under(item._RewardsGO, item._RewardsAnimator, item._RewardLock, item._ButtonReward, item._TextRewardClaim,
                item._TextRewardTimer, item._HeaderPanel, item._BottomPanel, item._RewardPanelGem, item._RewardPanelEnergy,
                item._RewardPanelRP, item._RewardPanelCoin, item._RewardPanelEventTicket, item._RewardPanelCard, item._GodRways,
                item._RewardItemPanel, item._TextReward, item._TextRewardName, item._ClaimBadge);
            Under(Child(item._RewardsGO, "Effects"), item._RewardEffect);
            item._BottomPanel.AddComponent<Image>();
            Button play = Child(item._MatchGO, "BtnPlay").AddComponent<Button>();
            UnityEventTools.AddPersistentListener(play.onClick, item.OnPlay);
            UnityEventTools.AddPersistentListener(item._ButtonReward.onClick, item.OnReward);
        }

        /// <summary>
        /// The legend match's canvas (UiGame; it shows its screens when the game has loaded): the pre-match screen, the HUD,
        /// the win and lose screens, each a prefab UiGame puts under itself, with the buttons a person taps.
        /// </summary>
        private static void BuildLegendGame(UiGame ui, GameManager manager)
        {
            ui._RefGameManager = manager;
            // The HUD hides the scene's log panel when it wakes.
            new GameObject("Log").tag = "Log";
            // The hero's parts the camera finds by tag when the legend match starts.
            sHero.transform.Find("ss_telreliaBatsman_35/MainRoot").tag = "MainRoot";
            sHero.transform.Find("RHand_J/bat_J").tag = "Bat";
            sHero.transform.Find("HeadRoot/HeadWithHelmet").tag = "Helmet";
            sHero.transform.Find("HeadRoot/Head").tag = "TelreliaHeadMesh";

            ui._PreMatchInfo = Engine.BuildAsset("PfUIPreMatchInfo", go =>
            {
                go.AddComponent<RectTransform>();
                UIPreMatchInfo info = go.AddComponent<UIPreMatchInfo>();
                info._StartDeActive = true;
                UnityEventTools.AddPersistentListener(Child(go, "BtnPlayMatch").AddComponent<Button>().onClick, info.OnPlay);
            });

            ui._LegendaryHud1 = Engine.BuildAsset("PfUILegendaryModeHud", go =>
            {
                go.AddComponent<RectTransform>();
                go.AddComponent<CanvasGroup>();
                UILegendaryModeHUD hud = go.AddComponent<UILegendaryModeHUD>();
                hud._StartDeActive = true;
                foreach (string button in new[] { "_ButtonRun", "_ButtonDive", "_ButtonCancel", "_ButtonBowl", "_ButtonReplySkip", "_ButtonPause", "_ButtonDefend" })
                {
                    Set(hud, button, UiButton(go, button));
                }
                GameObject loft = Child(go, "_ButtonAgressive");
                loft.AddComponent<Toggle>();
                Set(hud, "_ButtonAgressive", loft);
                foreach (Toggle toggle in new[] { hud.SoundToggle, hud.CameraToggle })
                {
                    toggle.targetGraphic = Child(toggle.gameObject, "Off").AddComponent<Image>();
                    toggle.graphic = Child(toggle.gameObject, "On").AddComponent<Image>();
                }
                hud._UICurrentOverInfo = OverInfo(go, "_UICurrentOverInfo");
                AddMiniMap(Child(hud._ImageMiniMap, "MiniMap"));
            });

            ui._FTUE = BuildLegendTutorial();

            ui._Resultwin = Engine.BuildAsset("PfUILegendaryModeWin", go =>
            {
                go.AddComponent<RectTransform>();
                UiLegendaryModeWin win = go.AddComponent<UiLegendaryModeWin>();
                win._StartDeActive = true;
                // The win slides the top bar in by its RectTransform.
                if (sTopBar.GetComponent<RectTransform>() == null)
                {
                    sTopBar.gameObject.AddComponent<RectTransform>();
                }
                win._PfUiTopBar = sTopBar;
                UnityEventTools.AddPersistentListener(win._BtnContinue.onClick, win.OnContinue);
            });

            ui._ResultLose = Engine.BuildAsset("PfUILegendaryModeLose", go =>
            {
                go.AddComponent<RectTransform>();
                UiLegendaryModeLose lose = go.AddComponent<UiLegendaryModeLose>();
                lose._StartDeActive = true;
                UnityEventTools.AddPersistentListener(lose._BtnContinue.onClick, lose.ContinueButtonClickEvent);
                UnityEventTools.AddPersistentListener(lose._BtnRetry.onClick, lose.RetryButtonClickEvent);
            });
        }

        /// <summary>
        /// The in-match tutorial, which UiGame puts beside itself until it is completed: its canvas, the swipe recorder, and
        /// the step-by-step guide (UIFTUEWaitForInput), shown when the game waits for the player's input, with its popup
        /// (text, the rewards at the end, its Continue), the run and loft buttons and the mini map.
        /// </summary>
        private static GameObject BuildLegendTutorial()
        {
            return Engine.BuildAsset("PfUiIngameFTUE", go =>
            {
                go.AddComponent<RectTransform>();
                go.AddComponent<Canvas>();
                UiIngameFTUE tutorial = go.AddComponent<UiIngameFTUE>();
                tutorial._SwipeRecorder.AddComponent<UIFTUESwipeRecoreder>();
                GameObject guideObject = Child(go, "UIFTUEWaitForInput");
                UIFTUEWaitForInput guide = guideObject.AddComponent<UIFTUEWaitForInput>();
                // The first ball's prompts, shown in that state only.
                GameObject prompts = Child(go, "FirstBallPrompts");
                Under(prompts, tutorial._TextFtueSwipe1, tutorial._TextFtueTapRun, tutorial._TextFtueTapLoft, tutorial._TextFtueSwipe2,
                    tutorial._TextFtueFinish, tutorial._TextTapToContinue);
                Set(tutorial, "_List_FTUEUI", new System.Collections.Generic.List<UiIngameFTUE.Item>
                {
                    new UiIngameFTUE.Item { _State = GamePlayState.STATE_WAIT_FOR_USER_INPUT, _UIGO = guideObject },
                    new UiIngameFTUE.Item { _State = GamePlayState.STATE_FTUE_IN_CORE_LOOP_FIRST_BALL, _UIGO = prompts }
                });
                guide._PfFTUEPopUp = Engine.BuildAsset("PfFTUEPopUp", popupObject =>
                {
                    popupObject.AddComponent<RectTransform>();
                    FTUEPopUp popup = popupObject.AddComponent<FTUEPopUp>();
                    Under(Child(popupObject, "RewardXP"), popup._RewardXPText);
                    Under(Child(popupObject, "RewardRP"), popup._RewardRPText);
                    Under(Child(popupObject, "RewardCurrency"), popup._RewardCurrencyText);
                    popup._PfUiTopBar = sTopBar;
                }).GetComponent<FTUEPopUp>();
                UnityEventTools.AddPersistentListener(guide._ContinueButton.onClick, guide.OnClickContinue);
                UnityEventTools.AddPersistentListener(guide._RunAnimObj.AddComponent<Button>().onClick, guide.OnClickRunButton);
                UnityEventTools.AddPersistentListener(guide._LoftAnimObj.AddComponent<Button>().onClick, guide.OnClickLoftButton);
                AddMiniMap(guide._MinimapFieldObj);
            });
        }

        /// <summary>
        /// The tutorial's seven deliveries (a spin ball played by the guided swipe, then by the player, one for runs, a medium
        /// fast ball guided and then played, a charge and a power shot, both guided) and the pauses after its steps.
        /// </summary>
        private static FtueParams LegendTutorialParams()
        {
            FtueParams tutorial = ScriptableObject.CreateInstance<FtueParams>();
            System.Collections.Generic.List<FtueParams.Data> deliveries = new System.Collections.Generic.List<FtueParams.Data>
            {
                Delivery("OffSpin_Good_Middle", CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_1, new Vector3(0f, 6f, 22f), "straightdrive", 0.6f),
                Delivery("OffSpin_Good_Middle", CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_1, new Vector3(0f, 6f, 22f), "straightdrive", 0.6f),
                Delivery("OffSpin_Good_Off", CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_1, new Vector3(0f, 2f, 14f), "straightdrive", 0.6f),
                Delivery("Medium_Good_Middle", CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.MEDIUM_PACER_1, new Vector3(0f, 6f, 24f), "straightdrive", 0.4f),
                Delivery("Medium_Good_Middle", CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.MEDIUM_PACER_1, new Vector3(0f, 6f, 24f), "straightdrive", 0.4f),
                Delivery("OffSpin_Flighted_Off", CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.OFF_SPINNER_1, new Vector3(0f, 10f, 26f), "charge_straight_drive", 0.6f),
                Delivery("Medium_Good_Middle", CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID.MEDIUM_PACER_1, new Vector3(0f, 16f, 30f), "straightdrive", 0.4f),
            };
            Set(tutorial, "_List_FTUE_Delivery", deliveries);
            FtueParams.TimeParam pauses = new FtueParams.TimeParam
            {
                _AfterSpineSwipeSuccessDelay = 2f, _AfterSpineSwipeHitDelay = 2f, _AfterRunBallHitDelay = 1f,
                _AfterMediumFastSwipeSuccessDelay = 2f, _AfterMediumFastSwipeHitDelay = 2f, _AfterChargeSwipeSuccessDelay = 2f,
                _AfterPowerSwipeSuccessDelay = 2f
            };
            Set(tutorial, "_Time_Param", pauses);
            return tutorial;
        }

        /// <summary>A tutorial delivery: the ball, its bowler, the guided shot (straight) and when the guide stops the ball for it.</summary>
        private static FtueParams.Data Delivery(string ball, CoreEngineInterfaceScript.CEI_BOWLER_TYPE_ID bowler, Vector3 force, string shot, float timing)
        {
            return new FtueParams.Data
            {
                _BallDeliveryType = ball,
                _BowlerType = bowler,
                _ForceShotParam = new FtueParams.ForceShotParam { _ForceVector = force, _Region = "Straight", _ShotType = shot, _Timing = timing },
                _NaturalShotParam = new FtueParams.NaturalShotParam { _MinMagnitude = 10f, _MaxMagnitude = 20f }
            };
        }

        /// <summary>Moves the parts (GameObjects or components' objects) under the parent.</summary>
        private static void Under(GameObject parent, params Object[] parts)
        {
            foreach (Object part in parts)
            {
                GameObject go = part is Component ? ((Component)part).gameObject : (GameObject)part;
                go.transform.SetParent(parent.transform, false);
            }
        }

        /// <summary>
        /// The legend's dialogs: the set reward popup (claim now by an ad and wait while its timer runs, OK once it can be
        /// claimed).
        /// </summary>
        private static UiDialog[] BuildLegendDialogs()
        {
            return new[] { BuildDialog("PfSetRewardPopup", typeof(SetRewardPopup), dialog =>
            {
                SetRewardPopup popup = (SetRewardPopup)dialog;
                popup._TextButton = new[]
                {
                    PopupButton(popup, popup._ButtonAD, 1, LocalizationKey.KEY_INSTANT_CLAIM),
                    PopupButton(popup, popup._ButtonWait, 2, LocalizationKey.KEY_WAIT),
                    PopupButton(popup, popup._ButtonClose, 3, LocalizationKey.KEY_OK)
                };
            }) };
        }

        /// <summary>
        /// The legend's dialogs whose buttons answer other results than the four UiDialog matches by name: a saved match's
        /// forfeit (1), resume (2) and close (3); the lost RP notice's continue (3); the match's pause popup, whose resume (1),
        /// restart (2), help (3) and exit (4) the HUD answers once their press animation is over, and forfeit (5), with the
        /// camera view's two buttons (their press colours).
        /// </summary>
        private static System.Action<UiDialog> LegendDialogParts(string name)
        {
            if (name == "PfPausePopup")
            {
                return dialog =>
                {
                    PausePopup pause = (PausePopup)dialog;
                    pause._TextButton = new[] { DialogButton(pause, "BtnResume", 1), DialogButton(pause, "BtnRestart", 2), DialogButton(pause, "BtnHelp", 3) };
                    foreach (Button button in new[] { pause._ImageVibrationOn.gameObject.AddComponent<Button>(),
                        pause._ImageVibrationOff.gameObject.AddComponent<Button>(), pause._ExitButton })
                    {
                        button.gameObject.AddComponent<UiAnimationHandler>();
                    }
                    UnityEventTools.AddIntPersistentListener(pause._ExitButton.onClick, pause.ButtonClick, 4);
                    UnityEventTools.AddIntPersistentListener(pause._ForfietButton.onClick, pause.ButtonClick, 5);
                };
            }
            if (name == "PfResumeMatchPopup")
            {
                return dialog => dialog._TextButton = new[]
                {
                    DialogButton(dialog, "BtnForfeit", 1), DialogButton(dialog, "BtnResume", 2), DialogButton(dialog, "BtnClose", 3)
                };
            }
            return dialog => dialog._TextButton = new[] { DialogButton(dialog, "BtnContinue", 3) };
        }

        /// <summary>A popup's button answering its result through ButtonClick, with its press animation and its label's term.</summary>
        private static Text PopupButton(UiDialog dialog, Button button, int result, LocalizationKey label)
        {
            button.gameObject.AddComponent<UiAnimationHandler>();
            UnityEventTools.AddIntPersistentListener(button.onClick, dialog.ButtonClick, result);
            Text text = Child(button.gameObject, "Text").AddComponent<Text>();
            text.gameObject.AddComponent<Localize>().Term = label.ToString();
            return text;
        }
    }
}
