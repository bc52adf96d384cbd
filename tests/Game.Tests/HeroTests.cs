/*
 * Drives the game through its UI to check hero behaviour. One test seeds the save with StartWith
 * so the hero starts evolved, past level 1000 and with every passive skill unlocked. It then tops
 * up the gold and uses the multi-buy button. The other test opens the first hero cell's detail
 * popup and compares its weapon text with the localized format filled from the save.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

using static Game.Tests.GameRun;

namespace Game.Tests
{
    /// <summary>An evolved hero's levels and the hero detail popup, from the heroes menu.</summary>
    public class HeroTests
    {
        [Fact]
        public void AnEvolvedHeroPastLevelOneThousandBuysTheLevelsItsGoldAffordsOnTheTenButton()
        {
            // The StartWith setup writes the save before the game starts, so the scene loads with
            // hero 1 already evolved once and at level 1005.
            using (var run = StartWith(() =>
            {
                GameSave.GeneralTutorial = -1;
                GameSave.TaskTutorial = -1;
                GameSave.SetHeroEvolveCount(1, 1);
                GameSave.SetHeroLevel(1, 1005);
                for (int i = 0; i < DataCenter.HeroDataDic[1].Skills.Count; i++) GameSave.UnlockPassiveSkill(1, i);
            }))
            {
                Hero hero = DataCenter.Instance.HeroDic[1];
                // GainMainCurrency takes a delta, so subtracting the current balance leaves
                // exactly 1.01 × GetPrice(3). That is just over the price of three levels, so the
                // ten button can only afford levels 1006 to 1008.
                SceneInstance<ActionController>.Instance.GainMainCurrency(hero.GetPrice(3) * 1.01 - DataCenter.Instance.MainCurrency);
                Click("Canvas/MenuButtons/ButtonBG/bg2/Heroes");
                run.Run(0.5f);
                Drag("HeroCell(Clone)/Upgrade/Button0", Enumerable.Repeat(100f, 24).ToArray()); // a hold brings the x10 and x100 buttons
                Click("HeroCell(Clone)/Upgrade/Button1");
                Assert.Equal(1008, hero.Level);
            }
        }

        [Fact]
        public void TheHeroDetailPopupShowsTheWeaponLevelText()
        {
            using (var run = new GameRun())
            {
                run.UntilBattle();
                Click("Canvas/MenuButtons/ButtonBG/bg2/Heroes");
                run.Run(0.5f);
                Click("HeroCell(Clone)");
                var popup = run.Shown<HeroPopup>();
                // The expected text fills the localized "txt_weapon_level" format with hero 1's
                // weapon level and its modifier as a percentage.
                string expected = string.Format(CalviNor.Localization.Get("txt_weapon_level"), GameSave.GetWeaponLevel(1), GameSave.GetWeaponModifier(1).ToPercentage());
                // Passing true to GetComponentsInChildren also searches inactive children, so the
                // text is found even if its object is hidden.
                Assert.Contains(popup.GetComponentsInChildren<Text>(true), t => t.name == "weaponButtonDesc" && t.text == expected);
            }
        }
    }
}
