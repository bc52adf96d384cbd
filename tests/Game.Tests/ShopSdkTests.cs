/*
 * Drives whole shop and reward flows in a running game. Each test builds a GameRun, reaches battle
 * or restarts with a changed save, clicks UI objects by path and waits with RunUntil until a popup
 * opens or a saved value changes, then asserts. Billing.Paid decides whether a store purchase
 * succeeds; every test that sets it puts it back to false in a finally block, so the next test
 * starts unpaid. Tests built with GameRun(false) write gifts.json or cargo.json into
 * run.DataFolder before calling Start, so the files are there when the game starts.
 */
using System;
using System.IO;
using System.Linq;
using CalviNor;
using Evsarix.Purchase;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

using static Game.Tests.GameRun;

namespace Game.Tests
{
    /// <summary>Video rewards, power core toys, event bundles, gifted credits, the
    /// gem store, restore purchases, the age gates and costumes, through the SDK stand-ins.</summary>
    public class ShopSdkTests
    {
        /// <summary>The text of an open simple popup with this title, or null.</summary>
        static string PopupText(string title)
        {
            // Only active SimplePopup clones whose title matches are kept, and the first
            // description found is returned; tests treat null as "not shown yet". If two open
            // popups share a title, the one that comes first in AllGameObjects wins.
            return Engine.AllGameObjects().Where(g => g.activeInHierarchy && g.name == "SimplePopup(Clone)")
                .Where(g => g.transform.Find("Frame/Title/titleText").GetComponent<Text>().text == title)
                .Select(g => g.transform.Find("Frame/descriptionText").GetComponent<Text>().text).FirstOrDefault();
        }

        [Fact]
        public void AWatchedVideoDoublesTheOfflineGoldThroughTheRewardPopup()
        {
            using (var run = new GameRun())
            {
                // The setter runs as part of the restart, before the game comes back; the next
                // line waits for both a positive OfflineBonus and the OfflineBonus button to be
                // open.
                run.RestartAway(1000, () => GameSave.IsShownHintsOffline = true);
                Assert.True(run.RunUntil(() => GameSave.OfflineBonus > 0 && Open("OfflineBonus(Clone)")));
                // Read before any click, because confirming the reward sets OfflineBonus to zero
                // (checked below).
                double bonus = GameSave.OfflineBonus;
                Click("OfflineBonus(Clone)");
                Assert.True(run.RunUntil(() => Open("OfflinePopup(Clone)"), 2f));
                Click("OfflinePopup(Clone)/Frame/freeVideoButton");
                Assert.True(run.RunUntil(() => Open("VideoRewardPopup(Clone)"), 5f));
                // The reward popup only counts once the video has run to its end.
                Assert.True(PluginWrapper.Instance.IsTakeoverEnd);
                Click("VideoRewardPopup(Clone)/Frame/comfirmButton");
                Assert.Equal(0, GameSave.OfflineBonus);
                // Doubling is checked with a little slack below twice the bonus: a bonus of 500
                // passes once gold reaches 995.
                Assert.True(run.RunUntil(() => DataCenter.Instance.MainCurrency >= bonus * 1.99, 10f));
            }
        }

        [Fact]
        public void AVideoForACoolingDownSkillEndsItsCooldown()
        {
            const int skill = 1;
            using (var run = new GameRun())
            {
                run.UntilBattle();
                // Level 1 is set so that the skill can be used at all.
                run.Restart(() => GameSave.SetActiveSkillLevel(skill, 1));
                // The first use starts the skill and its cooldown.
                ActionController.Instance.UseActiveSkill(skill);
                Assert.True(run.RunUntil(() => ActiveEffectController.Instance.VerifyCoolingDownSkill(skill), 5f));
                // A second use while cooling down offers a video instead of casting.
                ActionController.Instance.UseActiveSkill(skill);
                Assert.True(run.RunUntil(() => Open("VideoRewardPopup(Clone)"), 5f));
                Click("VideoRewardPopup(Clone)/Frame/comfirmButton");
                // Confirming the video reward makes the skill active again straight away.
                Assert.True(run.RunUntil(() => ActiveEffectController.Instance.VerifyActiveSkill(skill), 2f));
            }
        }

        [Fact]
        public void AGiftInTheSdkInboxIsCachedAndGrantedAsGems()
        {
            // Not started yet, so the inbox file can be written first.
            using (var run = new GameRun(false))
            {
                Directory.CreateDirectory(run.DataFolder);
                // One gift worth 100 gems.
                File.WriteAllText(Path.Combine(run.DataFolder, "gifts.json"), "[{\"id\": \"g1\", \"source\": \"support\", \"text\": \"Sorry\", \"items\": {\"Gems\": 100}}]");
                run.Start();
                run.UntilBattle();
                Assert.True(run.RunUntil(() => DataCenter.Instance.PremiumCurrency == 100, 10f));
                // After the grant, the in-memory cache, the saved cache and the inbox file are all
                // emptied, so a restart would not grant the gift again.
                Assert.Empty(PluginWrapper.Instance.CachedRemoteCredits.RemoteCreditList);
                Assert.Equal(string.Empty, GameSave.CachedRemoteCredits);
                Assert.Equal("[]", File.ReadAllText(Path.Combine(run.DataFolder, "gifts.json")));
            }
        }

        [Fact]
        public void AGemPackFromTheStoreFailsUnpaidAndIsGrantedWhenPaid()
        {
            using (var run = new GameRun())
            {
                run.UntilBattle();
                // The store is opened only once in-app purchases report available.
                Assert.True(run.RunUntil(() => PluginWrapper.Instance.CheckIsIAPAvailable()));
                PopupManager.Instance.ShowGemShopPopup();
                Assert.True(run.RunUntil(() => Open("StorePopup(Clone)"), 2f));
                // While unpaid, a pack buy ends in the failure popup and grants no gems.
                Click("StorePopup(Clone)/Frame/Cells/Cell0");
                Assert.True(run.RunUntil(() => PopupText("Purchase failed") != null, 5f));
                Assert.Equal(0, DataCenter.Instance.PremiumCurrency);
                Billing.Paid = true;
                try
                {
                    // Cell1 is a different pack from Cell0; once paid, it grants 550 gems.
                    Click("StorePopup(Clone)/Frame/Cells/Cell1");
                    Assert.True(run.RunUntil(() => DataCenter.Instance.PremiumCurrency == 550, 5f));
                }
                finally
                {
                    Billing.Paid = false;
                }
            }
        }

        [Fact]
        public void RestoreFindsNothingUnpaidAndGivesBackABoughtDoubleGold()
        {
            using (var run = new GameRun())
            {
                run.UntilBattle();
                Assert.True(run.RunUntil(() => PluginWrapper.Instance.CheckIsIAPAvailable()));
                SceneInstance<MainUIController>.Instance.ShowSetting();
                Assert.True(run.RunUntil(() => run.Find<SettingMenu>() != null, 2f));
                // With nothing bought yet, restore shows the "nothing to restore" text.
                run.Find<SettingMenu>().RestorePurchase();
                Assert.True(run.RunUntil(() => PopupText("Restore Purchases") == "There is nothing to restore.", 5f));
                // Dismissed so that the later restore popup is the only one with this title.
                Click("SimplePopup(Clone)/Frame/confirmButton");
                Billing.Paid = true;
                try
                {
                    // Package 9 is the permanent double gold; buying it sets the multiplier to 2.
                    ActionController.Instance.PurchasePackage(9);
                    Assert.True(run.RunUntil(() => GameSave.StoreGoldPermanentMultiplier == 2, 5f));
                }
                finally
                {
                    Billing.Paid = false;
                }
                // Reset by hand so that only a restore can bring the multiplier back to 2.
                GameSave.StoreGoldPermanentMultiplier = 1;
                run.Run(1f);
                run.Find<SettingMenu>().RestorePurchase();
                Assert.True(run.RunUntil(() => GameSave.StoreGoldPermanentMultiplier == 2, 5f));
                // The restore popup names what it gave back.
                Assert.Contains("Double Gold", PopupText("Restore Purchases"));
            }
        }

        [Fact]
        public void WithAnInvalidAgeAPurchaseWaitsForTheMathGate()
        {
            using (var run = new GameRun())
            {
                run.UntilBattle();
                Assert.True(run.RunUntil(() => PluginWrapper.Instance.CheckIsIAPAvailable()));
                // What BirthdayPopup.EnterGame passes on for a birthday under 13.
                PluginWrapper.Instance.SetAgePolicyByCOPPA(false);
                PopupManager.Instance.ShowGemShopPopup();
                Assert.True(run.RunUntil(() => Open("StorePopup(Clone)"), 2f));
                Click("StorePopup(Clone)/Frame/Cells/Cell0");
                // With the age policy off, a buy opens the math gate instead of going to the
                // store.
                Assert.True(run.RunUntil(() => Open("MathGatePopup(Clone)"), 2f));
                // Gives the popup time to fill its formula text.
                run.Run(0.5f);
                // Split on spaces, so "3 + 4" gives "3", "+" and "4", and the answer is 3 + 4 = 7.
                string[] formula = Engine.Find("MathGatePopup(Clone)/formulaString").GetComponent<Text>().text.Split(' ');
                int answer = int.Parse(formula[0]) + int.Parse(formula[2]);
                // Clicks one numbered button per digit: 12 clicks numberButtons1, then
                // numberButtons2.
                Action<int> type = n => { foreach (char d in n.ToString()) Click("MathGatePopup(Clone)/numberButtons" + d); };
                // Deliberately one too many, so the gate must refuse.
                type(answer + 1);
                Click("MathGatePopup(Clone)/Frame/enterButton");
                Assert.NotNull(PopupText("Sorry"));
                // Two backspaces clear the wrong entry only if it has at most two digits.
                Click("MathGatePopup(Clone)/Frame/backspaceButton");
                Click("MathGatePopup(Clone)/Frame/backspaceButton");
                type(answer);
                Click("MathGatePopup(Clone)/Frame/enterButton");
                // The right answer lets the purchase go ahead; unpaid, it then fails as usual.
                Assert.True(run.RunUntil(() => PopupText("Purchase failed") != null, 5f));
            }
        }

        [Fact]
        public void TheBundleButtonLeadsToTheShopWhoseBundleCellBuysTheBundle()
        {
            using (var run = new GameRun(false))
            {
                Directory.CreateDirectory(run.DataFolder);
                // Turns bundles on, with the event ending three days from now in local time.
                File.WriteAllText(Path.Combine(run.DataFolder, "cargo.json"), "{\"ActiveBundles\": true, \"EventEndDate\": \"" + DateTime.Now.AddDays(3).ToString("yyyy-MM-dd HH:mm:ss") + "\"}");
                run.Start();
                run.UntilBattle();
                Assert.True(run.RunUntil(() => PluginWrapper.Instance.ActiveBundles && PluginWrapper.Instance.CheckIsIAPAvailable()));
                run.Run(1f);
                // A little under three days remain once the game is running, so the timer shows
                // whole days as "2d".
                Assert.StartsWith("2d ", Engine.Find("Canvas/BundleButton/timerText").GetComponent<TMPro.TextMeshProUGUI>().text);
                Click("Canvas/BundleButton");
                Assert.True(run.RunUntil(() => Open("BundleNotificationPopup(Clone)"), 2f));
                Click("BundleNotificationPopup(Clone)/Frame/goButton");
                Assert.True(run.RunUntil(() => Open("Canvas/Menus/ShopMenu/ShopEffect/BundleCell(Clone)"), 2f));
                // The first buy, unpaid, must fail.
                run.Find<BundleCell>().OnButtonClick();
                Assert.True(run.RunUntil(() => PopupText("Purchase failed") != null, 5f));
                Billing.Paid = true;
                try
                {
                    run.Find<BundleCell>().OnButtonClick();
                    Assert.True(run.RunUntil(() => GameSave.GetEaster2017BundlePurchased(20), 5f));
                }
                finally
                {
                    Billing.Paid = false;
                }
                // The bundle grants 500 gems.
                Assert.Equal(500, DataCenter.Instance.PremiumCurrency);
                // A bought bundle can't be bought again: its button is disabled.
                Assert.False(Engine.Find("Canvas/Menus/ShopMenu/ShopEffect/BundleCell(Clone)/Button").GetComponent<Button>().interactable);
            }
        }

        [Fact]
        public void AScannedPowerCoreIsRewardedWhenThePopupClosesAndRaisesTheMasterDamage()
        {
            using (var run = new GameRun())
            {
                run.UntilBattle();
                Click("Canvas/PowerCore/PowerCoreButton");
                Assert.True(run.RunUntil(() => Open("PowerCorePopup(Clone)"), 2f));
                // Lets the popup finish opening before its buttons are clicked.
                run.Run(0.5f);
                var popup = run.Find<PowerCorePopup>();
                // Picking the master opens that hero's page, where the scan button is.
                Click("PowerCorePopup(Clone)/Frame/MainPage/heroIconList0/masterButton");
                Assert.Equal(PowerCorePopup.PowerCorePopupPage.HeroPage, popup.CurrentPage);
                // Read before the scan, to compare with the damage after the reward.
                double tapDamage = DataCenter.Instance.GetTapDamage();
                // No toy before the device's camera: the scan finds nothing.
                Click("PowerCorePopup(Clone)/Frame/HeroPage/scanButton");
                run.Run(0.5f);
                Assert.Equal(PowerCorePopup.PowerCorePopupPage.HeroPage, popup.CurrentPage);
                // The toy file now holds the first power core's SKU, so the next scan finds that
                // toy.
                File.WriteAllText(Path.Combine(run.DataFolder, "toy.txt"), DataCenter.PowerCoreDataDic[0].SKU);
                Click("PowerCorePopup(Clone)/Frame/HeroPage/scanButton");
                run.Run(0.5f);
                Assert.Equal(PowerCorePopup.PowerCorePopupPage.RewardPage, popup.CurrentPage);
                // Collecting the reward returns to the main page, but nothing is granted yet.
                Click("PowerCorePopup(Clone)/Frame/RewardPage/rewardButton");
                Assert.Equal(PowerCorePopup.PowerCorePopupPage.MainPage, popup.CurrentPage);
                // Closing the popup grants the reward: a 0.5 modifier for core 0, one toy counted
                // and a higher tap damage.
                Click("PowerCorePopup(Clone)/Frame/closeButton");
                Assert.Equal(0.5f, GameSave.GetPowerCoreDamageModifier(0));
                Assert.Equal(1, GameSave.PowerCoreToysCount);
                Assert.True(DataCenter.Instance.GetTapDamage() > tapDamage);
                run.Run(1f);
                Click("Canvas/PowerCore/PowerCoreButton");
                run.Run(0.5f);
                Click("PowerCorePopup(Clone)/Frame/MainPage/heroIconList0/masterButton");
                Click("PowerCorePopup(Clone)/Frame/HeroPage/scanButton");
                run.Run(0.5f);
                // Scanning the same toy a second time lands on the fail page.
                Assert.Equal(PowerCorePopup.PowerCorePopupPage.FailPage, run.Find<PowerCorePopup>().CurrentPage);
                Assert.Empty(Engine.Errors);
            }
        }

        [Fact]
        public void ACostumeIsPreviewedUnlockedWithGemsAndGivesItsBonus()
        {
            using (var run = new GameRun())
            {
                run.UntilBattle();
                // Level 50 is set by restart, so that the customization cell can be used.
                run.Restart(() => GameSave.SetHeroLevel(0, 50));
                // 150 gems, so after a 100-gem unlock, 50 remain (checked below).
                ActionController.Instance.GainPremiumCurrency(150);
                Click("Canvas/MenuButtons/ButtonBG/bg1/MainHero");
                run.Run(0.5f);
                Click("Canvas/Menus/MainHeroMenu/CustomizationCell");
                Assert.True(run.RunUntil(() => Open("CustomizationPopup(Clone)"), 2f));
                run.Run(0.5f);
                // The last category, "effect": tap damage.
                Engine.Find("CustomizationPopup(Clone)/Frame/Menu/Buttons").GetComponentsInChildren<SpriteToggle>().Last().isOn = true;
                // Waits until both the menu and its parts have switched to the effect category.
                Assert.True(run.RunUntil(() => CustomizationMenuController.Instance.CurrentCatergory == "effect"
                    && run.Find<CustomizationPart>().Data.Catergory == "effect", 3f));
                CustomizationPart part = Engine.Find("CustomizationPopup(Clone)/Frame/Menu/Parts").GetComponentsInChildren<CustomizationPart>()
                    .Single(p => p.Data.Mark == "effect_01");
                double tapDamage = DataCenter.Instance.GetTapDamage();
                // Selecting only previews the part; the saved choice stays effect_00 until it is
                // unlocked.
                part.SelectionToggle.isOn = true;
                Assert.True(part.IsPreviewing);
                Assert.Equal("effect_00", GameSave.GetSelectedCustomization("effect"));
                part.transform.Find("unlockButton").GetComponent<Button>().onClick.Invoke();
                Assert.True(run.RunUntil(() => Open("CustomizationConfirmPopup(Clone)"), 2f));
                Click("CustomizationConfirmPopup(Clone)/Frame/confirmButton");
                // 150 - 100 = 50 gems left.
                Assert.Equal(50, DataCenter.Instance.PremiumCurrency);
                Assert.True(DataCenter.Instance.VellafenCustomization[part.Data.SaveCode]);
                Assert.Equal("effect_01", GameSave.GetSelectedCustomization("effect"));
                // Compared to four decimal places.
                Assert.Equal(0.1f, DataCenter.Instance.CustomizationEffect.GetEffectModifier("effect"), 4);
                Assert.True(DataCenter.Instance.GetTapDamage() > tapDamage);
                Assert.Empty(Engine.Errors);
            }
        }
    }
}
