// The event mode's part of the scenes: the event the game knows (its EventSpecificFTUE asset), the events tab, the team
// selection and the standing under UiHome, and the event match's canvas (HUD, won, lost and tied screens).
using ss;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// The event the game knows, with no event schedule from a server: two overs against Australia at Eden Gardens,
        /// 10 trophies, 100 coins, 2 gems and 20 XP for a win.
        /// </summary>
        private static EventSpecificFTUE EventParams()
        {
            EventSpecificFTUE cup = ScriptableObject.CreateInstance<EventSpecificFTUE>();
            cup._FTUE_EventName = "Champions Cup";
            cup._FTUE_EventId = "EVENT_01";
            cup._FTUE_Event_Detail_Data = new EventSpecificFTUE.EventDetail { _StadiumName = "EdenGardens", _TeamId = 2, _OverLimits = 2 };
            cup._FTUE_Match_Reward_Data = new EventSpecificFTUE.MatchReward
            {
                _BaseTrophy = 10, _BaseGrind = 100, _BasePremium = 2, _BaseXP = 20, _TrophyMultipler = 1, _CurrencyMultipler = 1
            };
            return cup;
        }

        /// <summary>
        /// The events tab (its enter, play and standing buttons), the team selection (the card tile, the play and recharge
        /// buttons) and the standing (the player's row, the retry on its message): UiHome's child screens, hidden until
        /// shown. They are switched on once Home is there (they join it when they wake), and start before it does: Home's
        /// start screen after an event match is one of them.
        /// </summary>
        private static GameObject[] BuildEventScreens(GameObject root)
        {
            GameObject[] screens = { Child(root, "UiEvents"), Child(root, "UiEventCricketerSelection"), Child(root, "UiEventLeaderBoard") };
            foreach (GameObject screen in screens)
            {
                screen.SetActive(false);
            }
            UiEvents events = screens[0].AddComponent<UiEvents>();
            events._StartDeActive = true;
            events._ButtonEnter.onClick.AddListener(events.OnEnter);
            events._ButtonPlay.onClick.AddListener(events.OnPlay);
            events._ButtonLeaderBoard.onClick.AddListener(events.OnLeaderBoard);

            UiEventCricketerSelection selection = screens[1].AddComponent<UiEventCricketerSelection>();
            selection._StartDeActive = true;
            selection._PfCard = Engine.BuildAsset("PfEventCard", go => go.AddComponent<Text>()).GetComponent<Text>();
            selection._Content = Child(selection.gameObject, "Content").transform;
            Set(selection, "_TextPlay", Child(Button(selection.gameObject, "BtnEventMatch", selection.OnPlay).gameObject, "_TextPlay").AddComponent<Text>());
            Button(selection.gameObject, "BtnRechargeAll", selection.OnRechargeAll);

            UiEventLeaderBoard board = screens[2].AddComponent<UiEventLeaderBoard>();
            board._StartDeActive = true;
            Set(board, "_UserRankBlock", Child(board.gameObject, "UserRank").AddComponent<UiLeaderBoardRankBlock>());
            board._TextMessage.gameObject.AddComponent<Button>().onClick.AddListener(board.OnRetry);
            return screens;
        }

        /// <summary>
        /// The event match's canvas (UiEventGame; it puts its screens under itself when the game has loaded): the HUD
        /// with the score and controls of UIHudPlaceHolder and UIHudHeader, and the won, lost and tied screens.
        /// </summary>
        private static void BuildEventGame(UiEventGame ui, GameManager manager)
        {
            ui._RefGameManager = manager;
            ui._PfHud = Engine.BuildAsset("PfUiEventModeHud", go =>
            {
                go.AddComponent<RectTransform>();
                UiEventModeHUD hud = go.AddComponent<UiEventModeHUD>();
                UIHudPlaceHolder holder = hud._MainPanel.AddComponent<UIHudPlaceHolder>();
                UIHudHeader header = holder._PanelHeader.AddComponent<UIHudHeader>();
                header._RunButton.gameObject.name = "BtnRun";
                header._CancelRunButton.gameObject.name = "BtnCancelRun";
                header._DiveRunButton.gameObject.name = "BtnDive";
                header._BowlButton.gameObject.name = "BtnBowl";
                header._LoftRunButton.gameObject.name = "BtnLoft";
                // The loft button's label says what a tap does (UIHudHeader.Loft reads it).
                header._LoftRunButton.GetComponentInChildren<Text>().text = "POWER ON";
                UnityEventTools.AddPersistentListener(header._RunButton.onClick, header.Run);
                UnityEventTools.AddPersistentListener(header._CancelRunButton.onClick, header.CancelRun);
                UnityEventTools.AddPersistentListener(header._DiveRunButton.onClick, header.Dive);
                UnityEventTools.AddPersistentListener(header._BowlButton.onClick, header.Bowl);
                UnityEventTools.AddPersistentListener(header._LoftRunButton.onClick, header.Loft);
                UnityEventTools.AddPersistentListener(Child(go, "BtnPause").AddComponent<Button>().onClick, hud.OnPause);
            });
            ui._PfResultWin = EventResult("PfUiEventModeWin", GameResult.WON);
            ui._PfResultLose = EventResult("PfUiEventModeLose", GameResult.LOST);
            ui._PfResultDraw = EventResult("PfUiEventModeDraw", GameResult.TIE);
        }

        private static GameObject EventResult(string name, GameResult result)
        {
            return Engine.BuildAsset(name, go =>
            {
                go.AddComponent<RectTransform>();
                UiEventModeResult screen = go.AddComponent<UiEventModeResult>();
                screen._Result = result;
                screen._StartDeActive = true;
                UnityEventTools.AddPersistentListener(Child(go, "BtnEventContinue").AddComponent<Button>().onClick, screen.OnContinue);
            });
        }
    }
}
