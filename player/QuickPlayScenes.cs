// The Quick Play part of the scenes: the Home screens that set up a quick match (team selection, target screen) and the
// match scene, ballphysics, with the game's real components, the HUD prefabs and the geometry the jobs need.
using System;
using System.Collections.Generic;
using ss;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// The Quick Play tile of Home's middle panel and the two Quick Play screens under UiHome (both start inactive: the
        /// tile's button switches the team selection on, its Next button the target screen, as the scene wires them), and
        /// Home's controller toggle (on: the keyboard and joystick play the shots).
        /// </summary>
        private static void BuildQuickPlayScreens(GameObject root, UiHome home, GameObject middlePanel)
        {
            home.controller.onValueChanged.AddListener(on => home.OnValueChanged());

            GameObject selectionObject = Child(root, "UIQuickPlayModeTeamSelection");
            selectionObject.SetActive(false);
            UIQuickPlayModeTeamSelection selection = selectionObject.AddComponent<UIQuickPlayModeTeamSelection>();
            selection._myTeam = BuildSelector(selectionObject, "MyTeam", selection.MyTeamIndex);
            selection._oppTeam = BuildSelector(selectionObject, "OppTeam", selection.OppTeamIndex);
            selection._stadium = BuildSelector(selectionObject, "Stadium", null);
            selection._oversToggleGroup = ToggleGroup(selectionObject, "Overs2", "Overs5", "Overs10");
            selection._difficultyGroup = ToggleGroup(selectionObject, "Easy", "Medium", "Hard");
            selection._timeOfDayToggleGroup = ToggleGroup(selectionObject, "Day", "Night");

            GameObject targetObject = Child(root, "UIQuickPlayModeTargetScreen");
            targetObject.SetActive(false);
            UIQuickPlayModeTargetScreen target = targetObject.AddComponent<UIQuickPlayModeTargetScreen>();
            target.uiTeamSelection = selection;
            target._SeasonModeTeam = Engine.BuildAsset("PfQuickPlayModeTeam", go =>
            {
                go.AddComponent<RectTransform>();
                go.AddComponent<QuickPlayModeTeam>();
            })
                .GetComponent<QuickPlayModeTeam>();

            Button(middlePanel, "BtnQuickPlay", home.OnCLickQuickPlay, () => selectionObject.SetActive(true));
            Button(selectionObject, "BtnNext", selection.OnNextClick, () => targetObject.SetActive(true));
            Button(selectionObject, "BtnBack", selection.OnBack);
        }

        /// <summary>A selector with its two arrow buttons (Name + "Next", Name + "Previous"); onChange follows each step.</summary>
        private static Selector BuildSelector(GameObject parent, string name, UnityAction onChange)
        {
            Selector selector = Child(parent, name).AddComponent<Selector>();
            selector.rightArrowButton = Button(parent, name + "Next", selector.Next, onChange);
            selector.leftArrowButton = Button(parent, name + "Previous", selector.Previous, onChange);
            return selector;
        }

        /// <summary>Toggles of which one is on at a time (the scene's toggle group), the first one on.</summary>
        private static Toggle[] ToggleGroup(GameObject parent, params string[] names)
        {
            Toggle[] toggles = new Toggle[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                GameObject toggleObject = Child(parent, names[i]);
                toggles[i] = toggleObject.AddComponent<Toggle>();
                Child(toggleObject, "Label").AddComponent<Text>().text = names[i];
            }
            toggles[0].isOn = true;
            foreach (Toggle toggle in toggles)
            {
                Toggle self = toggle;
                self.onValueChanged.AddListener(on =>
                {
                    if (on)
                    {
                        Array.ForEach(toggles, other => other.isOn = other == self);
                    }
                    else if (Array.TrueForAll(toggles, other => !other.isOn))
                    {
                        self.isOn = true;
                    }
                });
            }
            return toggles;
        }

        /// <summary>A button under parent whose onClick runs the given handlers in order, as the scene wires it.</summary>
        private static Button Button(GameObject parent, string name, params UnityAction[] handlers)
        {
            GameObject buttonObject = Child(parent, name);
            buttonObject.AddComponent<Image>();
            Button button = buttonObject.AddComponent<Button>();
            foreach (UnityAction handler in handlers)
            {
                if (handler != null)
                {
                    button.onClick.AddListener(handler);
                }
            }
            return button;
        }
    }
}
