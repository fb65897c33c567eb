// The season (fixture) mode's part of the scenes: its fixture screen under UiHome (screen 51) with the fixture tile, and the
// popups it opens (change team, buy the missing coins, the match reward).
using System;
using I2.Loc;
using ss;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// The fixture screen, a child of the Home screen (it joins it in its Awake and hides itself in Start): the timeline
        /// of fixture tiles (a pager over its children) and the change-team button; the team selection and target screens.
        /// </summary>
        private static void BuildSeasonScreens(GameObject root)
        {
            UISeasonModeFixture fixture = Child(root, "UISeasonModeFixture").AddComponent<UISeasonModeFixture>();
            fixture._StartDeActive = true;
            HorizontalScrollSnap timeline = Child(fixture.gameObject, "Timeline").AddComponent<HorizontalScrollSnap>();
            Set(fixture, "_HorizontalScrollSnap", timeline);
            Set(fixture, "_FixtureTimelineContainer", timeline.transform);
            UnityEventTools.AddPersistentListener(fixture._ChangeTeamButton.onClick, fixture.OnClickChangeTeam);
            Set(fixture, "_SeasonFixturePrefab", sFixtureTile);

            // The quick play team selection is the season's team screen too, and the target screen its match start.
            // Home shows them by id, so they join it once the scene has loaded: they wake once, still hidden. The
            // season's own Next button chooses the team.
            GameObject selection = root.transform.Find("UIQuickPlayModeTeamSelection").gameObject;
            GameObject target = root.transform.Find("UIQuickPlayModeTargetScreen").gameObject;
            Action<Scene, LoadSceneMode> wake = null;
            wake = (scene, mode) =>
            {
                SceneManager.sceneLoaded -= wake;
                foreach (GameObject screen in new[] { selection, target })
                {
                    screen.SetActive(true);
                    screen.SetActive(false);
                }
            };
            SceneManager.sceneLoaded += wake;
            UIQuickPlayModeTeamSelection teams = selection.GetComponent<UIQuickPlayModeTeamSelection>();
            Button next = Child(selection, "BtnSeasonNext").AddComponent<Button>();
            Set(teams, "_NextButtonText", Child(next.gameObject, "_NextButtonText").AddComponent<Text>());
            UnityEventTools.AddPersistentListener(next.onClick, teams.OnNextClick);
        }

        private static GameObject sFixtureTile;

        /// <summary>
        /// The fixture tile: the entry fee in a panel of its own (a fixture in progress hides it), the reward count on the
        /// reward's background, the won and lock badges on theirs, the play button; and the top bar's image (the fixture
        /// screen switches its raycast target).
        /// </summary>
        private static void BuildSeasonAssets()
        {
            sFixtureTile = Engine.BuildAsset("PfSeasonModeFixture", go =>
            {
                go.AddComponent<RectTransform>();
                SeasonModeFixture tile = go.AddComponent<SeasonModeFixture>();
                tile._EntryItemCountText.transform.SetParent(Child(go, "EntryFee").transform, false);
                tile._RewardItemCountText.transform.SetParent(tile._RewardTextBG.transform, false);
                tile._WonStatusImage.transform.SetParent(tile._WonOrLockStatusBG.transform, false);
                tile._LockStatusImage.transform.SetParent(tile._WonOrLockStatusBG.transform, false);
                tile._RewardTitleText.gameObject.AddComponent<Localize>().Term = LocalizationKey.KEY_REWARD.ToString();
                Button play = Child(go, "BtnPlay").AddComponent<Button>();
                UnityEventTools.AddPersistentListener(play.onClick, tile.OnClickPlayButton);
            });
            sTopBar.gameObject.AddComponent<Image>();
        }

        /// <summary>The season's popups: their buttons answer what the fixture screen reads (1 and 2).</summary>
        private static Action<UiDialog> SeasonDialogParts(string name)
        {
            switch (name)
            {
                case "PfChangeTeamConfirmationPopup":
                    return dialog => dialog._TextButton = new[] { DialogButton(dialog, "BtnCancel", 1), DialogButton(dialog, "BtnConfirm", 2) };
                case "PfPurchaseItemPopup":
                    return dialog =>
                    {
                        dialog._TextButton = new[] { DialogButton(dialog, "BtnBuy", 1), DialogButton(dialog, "BtnClose", 2) };
                        dialog._TextTitle.gameObject.AddComponent<Localize>().Term = LocalizationKey.KEY_NOCOIN_PURCHASE_POPUP_TITLE.ToString();
                        dialog._TextBody.gameObject.AddComponent<Localize>().Term = LocalizationKey.KEY_NOCOIN_PURCHASE_POPUP_INFO.ToString();
                    };
                case "PfSeasonModeRewardPopup":
                    return dialog =>
                    {
                        SeasonModeRewardPopup reward = (SeasonModeRewardPopup)dialog;
                        reward._TextButton = new[] { DialogButton(dialog, "BtnClaim", 1) };
                        Set(reward, "_SeasonRewardBlock", Engine.BuildAsset("PfSeasonRewardBlock", go => go.AddComponent<PfSeasonRewardBlock>()));
                    };
                default:
                    return null;
            }
        }
    }
}
