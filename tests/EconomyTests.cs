// The economy: the wallet in the top bar (kept across restarts), the store (screen 5) and its purchases, energy, XP and
// level-up, the player cards (screen 9). Credits stand for the match rewards that call the same ProfileManager methods.
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class EconomyTests : GameTestBase
    {
        private static ProfileManager Profile
        {
            get { return ProfileManager.Instance; }
        }

        /// <summary>Runs the typed commands with a second of game time after each; returns what the last `screen` printed.</summary>
        private string Do(params string[] commands)
        {
            foreach (string command in commands)
            {
                // A second of game time after each command lets its popups and tweens settle
                // before the next one.
                Type(command, "wait 1");
            }
            return Type("screen");
        }

        private static void ShowWallet()
        {
            Object.FindObjectOfType<UiTopBar>().OnUserProfileDataUpdate(false);
        }

        [Fact]
        public void ANewWalletShowsInTheTopBarAndIsKeptAcrossARestart()
        {
            BootToHome();
            string screen = Type("screen");
            Assert.Contains("[_TextLevelNo] 1", screen);
            Assert.Contains("[_TextLevelName] Rookie", screen);
            Assert.Contains("[_TextGrindCurrency] 0", screen);
            Assert.Equal(5, Profile.GetCurrEnergy());

            Profile.AddGrindCurrency(450, true, false);
            Profile.AddPremiumCurrency(12);
            Profile.AddReputationPoint(20);
            Profile.AddXp(30);
            // 5 - 2 leaves 3 of 5 energy, the three green segments checked after the restart.
            Assert.True(Profile.ConsumeEnergy(2));
            Restart();
            BootToHome();

            screen = Type("screen");
            Assert.Contains("[_TextGrindCurrency] 450", screen);
            Assert.Contains("[_TextPremiumCurrency] 12", screen);
            Assert.Contains("[_TextRP] 20", screen);
            Assert.Contains("[_TextLevelXp] 30", screen);
            // Level 1 needs 100 XP, so 30 shows as 30 /100.
            Assert.Contains("[_TextLevelXpReq] /100", screen);
            Assert.Equal(new[] { true, true, true, false, false },
                Object.FindObjectOfType<UiTopBar>()._EnergyBarList.ConvertAll(s => s.color == Object.FindObjectOfType<UiTopBar>()._ColorGreen).ToArray());
        }

        [Fact]
        public void TheStoreListsItsProductsByCategoryAndABuyPaysAndLandsInTheInventory()
        {
            BootToHome();
            Profile.AddGrindCurrency(500);
            string screen = Do("click UiHome.OnClickStore");
            Assert.Contains("[KEY_STORE_ITEMS] Items", screen);
            // Each store line is "[product id] name  price".
            Assert.Contains("[1023] Event Tickets x3  300 Coins", screen);
            Assert.Contains("[1011] Handful of Gems  IN_APP", screen);

            Assert.Contains("[_PriceTxt] 300", Do("press 1023"));
            Assert.Contains("Do you want to buy this item?", Do("press btn_ok"));
            // The second OK confirms; the extra second lets the purchase land.
            screen = Do("press btn_ok", "wait 1");
            Assert.Contains("[_ItemCountText] x3", screen);
            // 500 - 300 = 200.
            Assert.Contains("[_TextGrindCurrency] 200", screen);
            Assert.Contains("[_TextEventTicket] 3", screen);

            Restart();
            BootToHome();
            // Product 1023 lands as three of item 907, and the product itself is also recorded in
            // the inventory.
            Assert.Equal(3, Profile.GetInventoryItemCount(907));
            Assert.True(Profile.IsInventoryHasItem(1023));
            Assert.Contains("[_TextGrindCurrency] 200", Type("screen"));
        }

        [Fact]
        public void APurchaseShortOfTheBalanceOrInRealMoneyIsRefusedAndTakesNothing()
        {
            BootToHome();
            // 299 is one short of the 300 price.
            Profile.AddGrindCurrency(299);
            Profile.AddPremiumCurrency(50);
            Do("click UiHome.OnClickStore", "press 1023", "press btn_ok");
            string screen = Do("press btn_ok");
            Assert.Contains("[_TextTitle] Not Enough Coins", screen);
            Assert.Equal(299, Profile.GetCurrGrindCurrencyCnt());
            Assert.Equal(0, Profile.GetInventoryItemCount(907));

            // 1011 is an IN_APP product; the real-money purchase is reported unpaid and takes no
            // gems.
            screen = Do("press btn_ok", "press 1011", "press btn_ok");
            Assert.Contains("The purchase was not paid.", screen);
            Assert.Equal(50, Profile.GetCurrPremiumCurrencyCnt());
            Assert.False(Profile.IsInventoryHasItem(1011));
            // 51 is one more gem than the 50 held, so nothing is taken.
            Assert.False(Profile.ConsumePremiumCurrency(51));
            Assert.False(Profile.ConsumeItemFromInvetory(907, 1, false));
        }

        [Fact]
        public void EnergySpentByMatchesIsRefilledWithGemsFromTheTopBarAndAdsGiveNone()
        {
            BootToHome();
            Assert.True(Profile.ConsumeEnergy(5));
            // With 0 energy left any further spend is refused.
            Assert.False(Profile.ConsumeEnergy(1));
            // Energy was changed on ProfileManager directly, so the top bar is refreshed by hand
            // before its button is pressed.
            ShowWallet();
            Assert.Contains("[_TextTitle] Out of Energy", Do("press _BtnEnergy"));

            Assert.Contains("No ads are available right now.", Do("press btn_ok"));
            Do("wait 2", "press btn_cancel");
            Assert.Equal(0, Profile.GetCurrEnergy());

            Profile.AddPremiumCurrency(4);
            // The refill costs 3 gems here: 4 before, 1 after.
            string screen = Do("press btn_cancel");
            Assert.Equal(5, Profile.GetCurrEnergy());
            Assert.Contains("[_TextPremiumCurrency] 1", screen);
            Assert.DoesNotContain("Out of Energy", screen);
            Assert.Contains("Your energy is already full.", Do("press _BtnEnergy"));
        }

        [Fact]
        public void XpLevelsUpOnceWithItsRewardTheCallbackAndThePopup()
        {
            BootToHome();
            int levelUps = 0;
            ProfileManager.OnProfileLevelUpEvent counter = () => levelUps++;
            ProfileManager.RegisterOnLevelupCallback(counter);
            // Energy drops to 2, so the level-up refill back to 5 can be seen.
            Assert.True(Profile.ConsumeEnergy(3));
            Profile.AddXp(99);
            // 99 + 21 = 120 XP: level 1's 100 is passed once, leaving 20 on level 2, and a single
            // level-up.
            Profile.AddXp(21);
            ProfileManager.UnRegisterOnLevelupCallback(counter);
            Assert.Equal(1, levelUps);
            Assert.Equal(5, Profile.GetCurrEnergy());
            // The level-up reward: 5 gems and one of item 907.
            Assert.Equal(5, Profile.GetCurrPremiumCurrencyCnt());
            Assert.Equal(1, Profile.GetInventoryItemCount(907));

            // The level-up popup waits for the Home screen.
            string screen = Do("click UiHome.OnClickHome", "wait 2");
            Assert.Contains("[_TextTitle] Level Up!", screen);
            Assert.Contains("[_TextGems] 5", screen);
            Assert.Contains("[_TextLevelXp] 20", screen);
            screen = Do("press btn_ok", "click UiHome.OnClickHome");
            Assert.DoesNotContain("Level Up!", screen);
            Assert.Contains("[_TextLevelNo] 2", screen);
        }

        [Fact]
        public void PlayerCardsShowOwnedAndNotOwnedWithBadgesAndABoughtCardIsOwned()
        {
            BootToHome();
            string screen = Do("click UiHome.OnClickPlayerCards");
            Assert.Contains("[KEY_STORE_OWNED] Owned", screen);
            Assert.Contains("[101] Quentin Foxcombe  FREE  COMMON", screen);
            Assert.Contains("[113] Ulric Brambleton  1600 Coins  RARE", screen);
            Assert.Contains("[116] Bexley Yarrowby  250 Gems  LEGENDARY", screen);
            Do("press 113");
            // GameObject.Find gives null when no such object exists, and a null UnityEngine.Object
            // reads as false.
            Assert.False(GameObject.Find("btn_ok"), "a card above the player's level has a Buy button");

            Profile.AddXp(450);
            // Exactly card 113's price of 1600 coins, so the balance ends at 0.
            Profile.AddGrindCurrency(1600);
            Assert.Contains(Profile.GetNotOwnedCricketerCards(), c => c.pProduct._ProductId == 113 && c.pIsBadgeAvailableForPurchase);
            Assert.Contains("[_TextTitle] Ulric Brambleton", Do("press btn_yes", "press 113", "press btn_ok", "press btn_ok"));
            screen = Do("press btn_ok");
            // The bought card moves to the owned list with its NEW badge.
            Assert.Contains("[113] Ulric Brambleton  1600 Coins  RARE  NEW", screen);
            Assert.Equal(0, Profile.GetCurrGrindCurrencyCnt());

            Restart();
            BootToHome();
            Assert.Contains(Profile.GetOwnedCricketerCards(), c => c.pProduct._ProductId == 113 && c.pIsBadgeNewCardShowing);
        }
    }
}
