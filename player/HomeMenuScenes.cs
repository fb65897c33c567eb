// The Home menu's part of the scenes: the bottom tabs wired to UiHome, its legend timeline screen, the display-name popup, the
// top bar's buttons, the settings, profile and help dialogs, and the debug tools the console drives.
using System;
using I2.Loc;
using ss;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// The bottom tabs wired to UiHome's handlers; UiHome's child screens (they join it in their Awake: active at load,
        /// they hide themselves in Start); the display-name popup and the button that opens it; the scene's light.
        /// </summary>
        private static void BuildHomeScreens(GameObject root, UiHome home)
        {
            Transform bottomBar = root.transform.Find("Panel/BottomBar");
            UnityEventTools.AddPersistentListener(bottomBar.Find("BtnHome").GetComponent<Button>().onClick, home.OnClickHome);
            UnityEventTools.AddPersistentListener(bottomBar.Find("BtnLegend").GetComponent<Button>().onClick, home.OnClickLegendary);
            UnityEventTools.AddPersistentListener(bottomBar.Find("BtnPremierLeague").GetComponent<Button>().onClick, home.LaunchOfflineModeGame);
            UnityEventTools.AddPersistentListener(bottomBar.Find("BtnEvents").GetComponent<Button>().onClick, home.OnClickEvents);
            UnityEventTools.AddPersistentListener(bottomBar.Find("BtnPlayerCards").GetComponent<Button>().onClick, home.OnClickPlayerCards);
            UnityEventTools.AddPersistentListener(bottomBar.Find("BtnStore").GetComponent<Button>().onClick, home.OnClickStore);

            GameObject legend = Child(root, "UiLegendaryTimeline");
            legend.SetActive(false);
            UiLegendaryTimeline timeline = legend.AddComponent<UiLegendaryTimeline>();
            timeline._StartDeActive = true;
            timeline._ScrollSnap = Child(legend, "Timeline").AddComponent<PooledHorizontalScrollSnap>();
            // The set view sits in a panel of its own, which the loading state hides.
            Set(timeline, "_SetViewScrollSnap", Child(Child(legend, "SetView"), "SetViewScrollSnap").AddComponent<HorizontalScrollSnap>());
            timeline._MenuItem = Engine.BuildAsset("PfTimelineItem", go =>
            {
                new GameObject("Item", typeof(RectTransform)).transform.SetParent(go.transform, false);
                UiTimelineItem item = go.AddComponent<UiTimelineItem>();
                // The tile's art as UiTimelineItem colours it by child index: the match's icon (0/0) and texts (1/0..4),
                // the event's icon (1/0) and text (2/0).
                Child(Child(item._MatchGO, "Icon"), "Image").AddComponent<Image>();
                GameObject texts = Child(item._MatchGO, "Texts");
                for (int i = 0; i < 5; i++)
                {
                    Child(texts, "Text" + i).AddComponent<Text>();
                }
                Child(item._EventGO, "Bg");
                Child(Child(item._EventGO, "Icon"), "Image").AddComponent<Image>();
                Child(Child(item._EventGO, "Label"), "Text").AddComponent<Text>();
            });
            timeline._SetButtons = Engine.BuildAsset("PfTimelineSet", go =>
            {
                go.AddComponent<Button>();
                go.AddComponent<UiTimelineSetItem>();
            });
            BuildLegendTimeline(timeline);
            legend.SetActive(true);

            GameObject displayName = Child(root, "DisplayNamePopup");
            displayName.SetActive(false);
            UIDisplayNamepopup namePopup = displayName.AddComponent<UIDisplayNamepopup>();
            namePopup._RefUIHome = home;
            UnityEventTools.AddVoidPersistentListener(namePopup._DisplayNameInput.onEndEdit, namePopup.CheckAndCreatedDisplayName);
            Button close = Child(namePopup._MainPanel.gameObject, "BtnClose").AddComponent<Button>();
            UnityEventTools.AddPersistentListener(close.onClick, namePopup.CloseButtonClicked);
            Button open = Child(root.transform.Find("Panel").gameObject, "BtnDisplayName").AddComponent<Button>();
            UnityEventTools.AddBoolPersistentListener(open.onClick, displayName.SetActive, true);

            new GameObject("Directional Light").AddComponent<Light>();
        }

        /// <summary>The top bar: the settings button (its press animation opens the popup) and the profile button.</summary>
        private static void BuildTopBar(UiTopBar topBar)
        {
            UnityEventTools.AddPersistentListener(topBar._BtnSetting.onClick, topBar.OnSetting);
            topBar._BtnSetting.gameObject.AddComponent<UiAnimationHandler>();
            Button profile = Child(topBar.gameObject, "BtnProfile").AddComponent<Button>();
            UnityEventTools.AddPersistentListener(profile.onClick, topBar.OnProfile);
        }

        /// <summary>The dialogs of the Home menu whose buttons differ from the four UiDialog matches by name.</summary>
        private static Action<UiDialog> DialogParts(string name)
        {
            switch (name)
            {
                case "PfGenericPopup2Btn":
                    // Yes answers 3 and No 4 (UiDialog.MessageResult); the first label is Yes's.
                    return dialog => dialog._TextButton = new[] { DialogButton(dialog, "btn_yes", -1), DialogButton(dialog, "btn_no", -1) };
                case "PfHelpPopup":
                    // Its title is the help term; OK closes it.
                    return dialog =>
                    {
                        dialog._TextButton = new[] { DialogButton(dialog, "btn_ok", -1) };
                        dialog._TextTitle.gameObject.AddComponent<Localize>().Term = LocalizationKey.KEY_HELP.ToString();
                    };
                case "PfEventUnlockedPopup":
                    // Its Events button answers once its press animation is over.
                    return dialog => dialog._TextButton = new[] { DialogButton(dialog, "btn_ok", -1) };
                case "PfSettingPopup":
                    return dialog => BuildSettingPopup((SettingPopup)dialog);
                case "PfPlayerProfilePopup":
                    return dialog => BuildPlayerProfilePopup((PlayerProfilePopup)dialog);
                case "PfResumeMatchPopup":
                case "PfLoseRpPopup":
                case "PfPausePopup":
                    return LegendDialogParts(name);
                default:
                    return SeasonDialogParts(name);
            }
        }

        /// <summary>
        /// The settings: buttons in SetInfo's label order, each answering its result (UiTopBar.ResultSettingPopup) with its
        /// press animation; the volume sliders and mute toggles, the tips toggle and the two vibration buttons.
        /// </summary>
        private static void BuildSettingPopup(SettingPopup setting)
        {
            setting._TextButton = new[]
            {
                DialogButton(setting, "BtnCredits", 1), DialogButton(setting, "BtnHelp", 2), DialogButton(setting, "BtnPrivacy", 3),
                DialogButton(setting, "BtnAchievements", 6), DialogButton(setting, "BtnLogin", 6), DialogButton(setting, "BtnSupport", 4)
            };
            DialogButton(setting, "BtnClose", 0);
            UnityEventTools.AddVoidPersistentListener(setting._SliderMusicVolume.onValueChanged, setting.OnMusicSliderDrag);
            UnityEventTools.AddVoidPersistentListener(setting._SliderSoundVolume.onValueChanged, setting.OnSoundSliderDrag);
            UnityEventTools.AddVoidPersistentListener(setting._SliderCommentaryVolume.onValueChanged, setting.OnCommentarySliderDrag);
            UnityEventTools.AddPersistentListener(setting.musicToggle.onValueChanged, setting.OnMusicButtonClicked);
            UnityEventTools.AddPersistentListener(setting.SoundToggle.onValueChanged, setting.OnSoundButtonClicked);
            UnityEventTools.AddPersistentListener(setting.commentaryToggle.onValueChanged, setting.OnCommentaryButtonClicked);
            UnityEventTools.AddPersistentListener(setting.tipsToggle.onValueChanged, setting.OnTipsButtonClicked);
            UnityEventTools.AddBoolPersistentListener(setting._ButtonVibratiOn.onClick, setting.OnVibrationSettingClicked, false);
            UnityEventTools.AddBoolPersistentListener(setting._ButtonVibratiOff.onClick, setting.OnVibrationSettingClicked, true);
        }

        /// <summary>The profile: its close button, the mode tabs and the three last-runs lines.</summary>
        private static void BuildPlayerProfilePopup(PlayerProfilePopup profile)
        {
            profile._TextButton = new[] { DialogButton(profile, "BtnClose", 0) };
            GameObject panel = profile._MainPanel.gameObject;
            UnityEventTools.AddPersistentListener(Child(panel, "BtnLegendTab").AddComponent<Button>().onClick, profile.OnLegend);
            UnityEventTools.AddPersistentListener(Child(panel, "BtnEventTab").AddComponent<Button>().onClick, profile.OnEvent);
            UnityEventTools.AddPersistentListener(Child(panel, "BtnSeasonTab").AddComponent<Button>().onClick, profile.OnClickOffLineMode);
            for (int i = 0; i < 3; i++)
            {
                profile.MatchRuns.Add(Child(profile._LegendModePanel, "TextMatchRuns" + i).AddComponent<Text>());
            }
        }

        /// <summary>
        /// A dialog button with its label and press animation; a result of 0 or more is what it answers through ButtonClick
        /// (-1: UiDialog matches it by its name).
        /// </summary>
        private static Text DialogButton(UiDialog dialog, string name, int result)
        {
            GameObject buttonObject = Child(dialog._MainPanel.gameObject, name);
            buttonObject.AddComponent<Image>();
            Button button = buttonObject.AddComponent<Button>();
            buttonObject.AddComponent<UiAnimationHandler>();
            if (result >= 0)
            {
                UnityEventTools.AddIntPersistentListener(button.onClick, dialog.ButtonClick, result);
            }
            return Child(buttonObject, "Text").AddComponent<Text>();
        }

        /// <summary>The debug overlay with its stats tab (the console's fps command), kept like the console.</summary>
        private static void BuildDebugTools()
        {
            GameObject debug = new GameObject("DebugUtilityManager");
            debug.SetActive(false);
            DebugUtilityManager tools = debug.AddComponent<DebugUtilityManager>();
            GameObject tabs = Child(debug, "TabBar");
            tabs.SetActive(false);
            Set(tools, "_SelectionTabBarGO", tabs);
            Set(tools, "_CurrSelectedTabButton", Child(tabs, DebugUtilityManager.DebugState.STATES).AddComponent<Button>());
            GameObject stats = Child(debug, "StatesContent");
            stats.SetActive(false);
            stats.AddComponent<StateContentManager>();
            Set(tools, "_StatesContentGO", stats);
            debug.SetActive(true);
        }
    }
}
