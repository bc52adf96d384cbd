/*
 * Drives the artifact and weapon features end to end through GameRun. Each test seeds save values
 * in the StartWith callback, reaches a screen by clicking hierarchy paths or calling a component's
 * own handler, lets time pass with Run or RunUntil, and then checks DataCenter and GameSave. The
 * spin popups are started directly with StartSpin rather than through their buttons. Where an
 * amount comes from game data, the expected value is read before the action and compared after it:
 * the prestige bonus, the relic total and the sell price.
 */
using System;
using System.Linq;
using CalviNor;
using UnityEngine;
using Xunit;

using static Game.Tests.GameRun;

namespace Game.Tests
{
    /// <summary>Prestige, drawing, salvaging and browsing artifacts, drawing weapons and the
    /// weapon collection, from the host's start with the state set through the save before a restart.</summary>
    public class ArtifactWeaponTests
    {
        /// <summary>
        /// The tests that call this then click under Canvas/Menus/Artifacts, so they depend on menu
        /// index 3 showing that panel. The one-second run gives the switch time to take effect
        /// before the click.
        /// </summary>
        static void OpenArtifactMenu(GameRun run)
        {
            run.Find<MenuController>().SwitchMenu(3);
            run.Run(1f);
        }

        [Fact]
        public void TimeTravelGoesThroughThePrestigeSceneAndResetsTheRunWithTheRelics()
        {
            // Hero 0 at level 400 and 30 rounds played give a prestige bonus above zero, which the
            // next assertion requires before the skill is used.
            using (var run = StartWith(() => { GameSave.SetHeroLevel(0, 400); GameSave.TotalRound = 30; }))
            {
                long relics = DataCenter.Instance.GetPrestigeBonus(true);
                Assert.True(relics > 0);
                Click("Canvas/Menus/ActiveSkill/timeTravelSkillButton");
                run.Shown<PrestigePopup>().Comfirm();
                // The prestige goes through its own scene, and the five-second limit fails the
                // test if that scene never loads.
                Assert.True(run.RunUntil(() => Engine.SceneName == "PrestigeScene", 5f));
                run.UntilBattle();
                Assert.Equal(1, GameSave.PrestigeTimes);
                Assert.Equal(1, GameSave.GetHeroLevel(0));
                Assert.Equal(1, DataCenter.Instance.CurrentStage.CurrentRound);
                // RunUntil is used here instead of a direct check, so the relic total only has to
                // reach the bonus read before the prestige within ten seconds.
                Assert.True(run.RunUntil(() => DataCenter.Instance.Relics == relics, 10f));
                Assert.Empty(Engine.Errors);
            }
        }

        [Fact]
        public void DrawingAnArtifactSpendsRelicsAndShowsTheArtifactUntilConfirmed()
        {
            // 100 relics pay for one draw. Afterwards exactly one artifact is owned and the relics
            // are below 100, so the test never needs the price.
            using (var run = StartWith(() => GameSave.Relics = 100))
            {
                OpenArtifactMenu(run);
                Click("Canvas/Menus/Artifacts/ArtifactButton/LevelUpButton");
                run.Shown<SpinPopup>().StartSpin();
                Assert.Single(DataCenter.Instance.ArtifactsList);
                Assert.True(DataCenter.Instance.Relics < 100);
                // The result icon appears some time after the spin. Its name label must show the
                // localized name of the drawn artifact, the only entry of ArtifactsList.
                Assert.True(run.RunUntil(() => Engine.Find("Canvas/SpinResultHandler/resultIconEffect") != null, 3f));
                int id = DataCenter.Instance.ArtifactsList[0];
                Assert.Equal(Localization.Get(DataCenter.ArtifactDataDic[id].Name), Engine.Find("Canvas/SpinResultHandler/resultIconEffect/name").GetComponent<UnityEngine.UI.Text>().text);
                // Tapping the result is the confirmation: the spin popup closes, and only after
                // that is the artifact's saved level checked at 1.
                Click("Canvas/SpinResultHandler/resultIconEffect");
                Assert.True(run.RunUntil(() => run.Find<SpinPopup>() == null, 3f));
                Assert.Equal(1, GameSave.GetArtifactLevel(id));
            }
        }

        [Fact]
        public void SalvagingAnArtifactCostsGemsAndGivesRelicsBack()
        {
            // Relics pay for the draw and the 100 gems pay for salvaging. The draw is driven as in
            // the test above, but with fixed waits instead of RunUntil.
            using (var run = StartWith(() => { GameSave.Relics = 100; GameSave.PremiumCurrency = 100; }))
            {
                OpenArtifactMenu(run);
                Click("Canvas/Menus/Artifacts/ArtifactButton/LevelUpButton");
                run.Shown<SpinPopup>().StartSpin();
                run.Run(2f);
                Click("Canvas/SpinResultHandler/resultIconEffect");
                run.Run(1f);
                // The relic total is read after the draw has been paid, so the refund is measured
                // from here and not from the starting 100.
                long relics = DataCenter.Instance.Relics;
                int id = DataCenter.Instance.ArtifactsList[0];
                long gems, refund;
                // CheckSellArtifactPrice reports the gem price and the relic refund through its
                // out parameters. Exactly those amounts must move when the sell button is clicked;
                // for example, a price of 20 gems leaves 80.
                Assert.True(DataCenter.Instance.CheckSellArtifactPrice(id, out gems, out refund));
                // The cell's own click handler opens the artifact popup, and that popup's sell
                // button is then clicked by its path under the popup container.
                run.Shown<ArtifactCell>().OnCellButtonClick();
                run.Shown<ArtifactPopup>();
                Click("Canvas/PopupContainer/ArtifactPopup(Clone)/Frame/sellButton");
                Assert.Empty(DataCenter.Instance.ArtifactsList);
                Assert.Equal(0, GameSave.GetArtifactLevel(id));
                Assert.Equal(100 - gems, DataCenter.Instance.PremiumCurrency);
                Assert.Equal(relics + refund, DataCenter.Instance.Relics);
            }
        }

        [Fact]
        public void TheArtifactListShowsEachTappedArtifactOnItsDetailPage()
        {
            // No save values are seeded. The icons indexed below must still exist, so a new game's
            // list needs at least eleven ArtifactIcon objects.
            using (var run = new GameRun())
            {
                run.UntilBattle();
                OpenArtifactMenu(run);
                Click("Canvas/Menus/Artifacts/ArtifactListButton");
                run.Shown<ArtifactListPopup>();
                run.Run(1f);
                var name = "Canvas/PopupContainer/ArtifactListPopup(Clone)/Frame/DetailPage/artifactName";
                foreach (int index in new[] { 3, 10 })
                {
                    // Indices 3 and 10 pick icons by their position in the FindObjectsOfType
                    // result, not by artifact id. The expected name comes from
                    // ArtifactListPopup.SelectedArtifactId, so the test does not depend on which
                    // artifacts those are.
                    ArtifactIcon icon = UnityEngine.Object.FindObjectsOfType<ArtifactIcon>()[index];
                    icon.OnClick();
                    run.Run(1f);
                    Assert.Equal(Localization.Get(DataCenter.ArtifactDataDic[ArtifactListPopup.SelectedArtifactId].Name), Engine.Find(name).GetComponent<UnityEngine.UI.Text>().text);
                    run.Find<ArtifactListPopup>().Back();
                    run.Run(1f);
                }
            }
        }

        [Fact]
        public void DrawingWeaponsWithFewHeroesLevelsTheWeaponsAndOffersToDrawAgain()
        {
            // Twelve weapon points, worked through: the first spin leaves 2 points and 10 weapon
            // levels in total, so it spent 10 points at one level each. The spin offered again
            // spends the last 2, giving 0 points and 12 levels.
            using (var run = StartWith(() => GameSave.WeaponPoints = 12))
            {
                Click("Canvas/MainUI/rewardButtonGroup/WeaponUpgrade(Clone)");
                run.Shown<WeaponSpinPopup>().StartSpin();
                Assert.Equal(2, DataCenter.Instance.WeaponPoint);
                Assert.Equal(10, DataCenter.WeaponDataDic.Keys.Sum(GameSave.GetWeaponLevel));
                Assert.True(run.RunUntil(() => Engine.Find("Canvas/SpinResultHandler/weaponResultMenu/weaponResultCenterPoint") != null, 3f));
                run.Run(3f);
                Click("Canvas/SpinResultHandler/weaponResultMenu/showResultPopup");
                run.Shown<WeaponResultPopup>();
                run.Run(1f);
                Click("Canvas/SpinResultHandler/resultCanvas/WeaponResultPopup(Clone)/Frame/spinAgainButton");
                run.Run(1f);
                run.Find<WeaponSpinPopup>().StartSpin();
                Assert.Equal(0, DataCenter.Instance.WeaponPoint);
                Assert.Equal(12, DataCenter.WeaponDataDic.Keys.Sum(GameSave.GetWeaponLevel));
                run.Run(3f);
                // Only errors that mention TankCenter fail this test; other logged errors are not
                // checked here.
                Assert.DoesNotContain(Engine.Errors, e => e.Contains("TankCenter"));
            }
        }

        [Fact]
        public void TheCollectionLevelRisesOnlyWithTheLastWeaponToo()
        {
            // The last weapon's id is taken as the count of WeaponDataDic, so ids are expected to
            // run from 1 to that count. Every other weapon is set to level 20 before the restart.
            int last = DataCenter.WeaponDataDic.Count;
            using (var run = StartWith(() => { for (int id = 1; id < last; id++) GameSave.SetWeaponLevel(id, 20); GameSave.WeaponPoints = 12; }))
            {
                Click("Canvas/MainUI/rewardButtonGroup/WeaponUpgrade(Clone)");
                run.Shown<WeaponSpinPopup>().StartSpin();
                // Only the last weapon was left unset, so its level after the spin, not the
                // others' 20, is what the collection level must match.
                Assert.Equal(GameSave.GetWeaponLevel(last), GameSave.WeaponCollectionLevel);
            }
        }

        [Fact]
        public void TheWeaponCollectionListsTheWeaponsAndShowsATappedWeaponsDetails()
        {
            using (var run = StartWith(() => GameSave.SetWeaponLevel(3, 2)))
            {
                // A WeaponCell is instantiated from Resources under the canvas only so that its
                // ShowWeaponListPopup can be called; no menu navigation is needed.
                var cell = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Cells/WeaponCell"), Engine.Find("Canvas").transform);
                cell.GetComponent<WeaponCell>().ShowWeaponListPopup();
                run.Shown<WeaponListPopup>();
                run.Run(1f);
                var icons = UnityEngine.Object.FindObjectsOfType<WeaponListIcon>();
                // The list must hold one WeaponListIcon for each entry of WeaponDataDic. The icon
                // is then found by Id, not by position.
                Assert.Equal(DataCenter.WeaponDataDic.Count, icons.Length);
                icons.First(i => i.Id == 3).ShowWeaponDetail();
                run.Shown<WeaponDetailPopup>();
                // Weapon 3 was saved at level 2, so its detail popup's level text reads "2". This
                // popup is found at the root of the hierarchy, not under Canvas.
                Assert.Equal("2", Engine.Find("WeaponDetailPopup(Clone)/weaponLevel").GetComponent<UnityEngine.UI.Text>().text);
            }
        }
    }
}
