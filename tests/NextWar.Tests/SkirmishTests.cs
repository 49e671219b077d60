using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace NextWar.Tests
{
    public class SkirmishTests
    {
        private static Game.GlobalMissionState Mission
        {
            get { return Game.MissionState; }
        }

        /// <summary>
        /// Y on the tile under the cursor, then A with the stick towards the ring's laser tower.
        /// </summary>
        internal static void BuildLaserTower(GameDriver driver)
        {
            driver.Press(Keys.Y, 10);
            PressTowardsFirstSlot(driver);
            driver.Frames(10);
        }

        /// <summary>
        /// A with the stick held down and left, towards the open ring's first slot.
        /// </summary>
        private static void PressTowardsFirstSlot(GameDriver driver)
        {
            driver.Hold(Keys.Down, true);
            driver.Hold(Keys.Left, true);
            driver.Press(Keys.Space, 2);
            driver.Hold(Keys.Down, false);
            driver.Hold(Keys.Left, false);
        }

        [Fact]
        public void TowerIsBuiltOnWalkableGroundForItsCostAndRefusedElsewhere()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.StartSkirmish();
                Assert.Equal("Capella", Game.LastMission);

                // The cursor starts on the path, where nothing may be built.
                BuildLaserTower(driver);
                Assert.Single(Mission.StructureList);

                // Ten frames of the left stick move the view to a walkable tile.
                driver.Hold(10, Keys.Left);
                decimal spentBefore = Mission.CreditsSpent;
                BuildLaserTower(driver);
                Structure tower = Mission.StructureList.Single(s => s.Type.Name == "LaserTower");
                Assert.True(Mission.Map.IsTileWalkable(tower.Position));
                driver.RunUntil(() => !tower.IsConstructing, 1000);
                Assert.Equal(tower.Type.Cost, Mission.CreditsSpent - spentBefore);
                Assert.Equal(1, Mission.TowersBuilt);

                // With no credits a new tower's construction does not advance. Credits are held
                // at zero, as the first tower's kills and each wave's interest would pay some.
                Mission.HumanPlayer.Credits = 0m;
                driver.Hold(10, Keys.Down);
                BuildLaserTower(driver);
                Structure unpaid = Mission.StructureList.Last();
                for (int i = 0; i < 200; i++)
                {
                    Mission.HumanPlayer.Credits = 0m;
                    driver.Frames(1);
                }
                Assert.True(unpaid.IsConstructing);
                Assert.Equal(0f, unpaid.CompleteFrac);
            }
        }

        [Fact]
        public void WaveSentEarlyIsShotDownAndPaysCredits()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.StartSkirmish();

                // The sidebar's interest readout is the percent that the first wave's start pays.
                object renderer = driver.Field("renderer");
                driver.Game.DrawInterest(Vector2.Zero, 1f, 0);
                System.Collections.IList drawn = (System.Collections.IList)renderer.GetType().GetField("items", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(renderer);
                object readout = drawn[drawn.Count - 1];
                Assert.Equal("3%", readout.GetType().GetField("Text").GetValue(readout));
                decimal creditsAtStart = Mission.HumanPlayer.Credits;
                driver.Press(Keys.Back);
                Assert.Equal(creditsAtStart * 1.03m, Mission.HumanPlayer.Credits);

                driver.Hold(10, Keys.Left);
                driver.Hold(20, Keys.Up);
                BuildLaserTower(driver);
                driver.Press(Keys.Back);
                Assert.True(Mission.UnitList.Count > 0);
                decimal creditsBefore = Mission.HumanPlayer.Credits;
                decimal collectedBefore = Mission.CreditsCollected;
                driver.RunUntil(() => Mission.UnitsDestroyed > 0, 3000);
                Assert.True(Mission.CreditsCollected > collectedBefore);
                Assert.True(Mission.HumanPlayer.Credits > creditsBefore - 100m);
            }
        }

        [Fact]
        public void AnUndefendedHeadquartersFallsToTheWavesAndClearingTheWavesIsAVictory()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.StartSkirmish();
                // Left alone, the waves that reach the headquarters destroy it. Units that get
                // through pay no kill cash: credits grow only by each wave's interest.
                decimal credits = Mission.HumanPlayer.Credits;
                driver.RunUntil(() =>
                {
                    if (Mission.HumanPlayer.Credits != credits) Assert.Equal(credits * 1.03m, credits = Mission.HumanPlayer.Credits);
                    return driver.State == "ScoreScreen";
                }, 4000);
                Assert.False((bool)driver.Field("victory"));
                Assert.DoesNotContain(Mission.StructureList, s => s.Type.IsHeadquarters);

                // The score screen's OK goes back to the menu over the shell battle and writes the
                // autosave.
                object scoreScreen = driver.Field("scoreScreen");
                driver.RunUntil(() => (int)scoreScreen.GetType().GetField("stage", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(scoreScreen) >= 30);
                driver.Press(Keys.Space);
                driver.RunUntil(() => driver.State == "MainMenu");
                Assert.True(System.IO.File.Exists(System.IO.Path.Combine(driver.ContainerFolder, "save0.sav")));

                // The menu keeps its focus on Skirmish.
                driver.Frames(90);
                driver.Press(Keys.Space, 120);
                driver.Press(Keys.Space);
                driver.RunUntil(() => driver.State == "InGame");
                Mission.SpawnWave = Mission.Map.Type.SpawnList.Count;
                Mission.UnitList.Clear();
                driver.RunUntil(() => driver.State == "ScoreScreen", 10);
                Assert.True((bool)driver.Field("victory"));
            }
        }

        [Fact]
        public void PathArrowsAreDrawnUntilTheLeftStickHidesThem()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.StartSkirmish();
                Assert.True(Game.DrawPathArrows);
                driver.Press(Keys.LeftControl, 1);
                Assert.False(Game.DrawPathArrows);
                Color[] hidden = driver.DrawFrame();
                Assert.Equal(hidden, driver.DrawFrame());
                // The same state with the lettered path's arrows drawn.
                Game.DrawPathArrows = true;
                Assert.NotEqual(hidden, driver.DrawFrame());
            }
        }

        /// <summary>
        /// A finished structure of the tile ring's slot, placed on the tile under the cursor.
        /// </summary>
        private static Structure Place(GameDriver driver, int slot, Vector2 offset)
        {
            StructureType type = Game.GameData.TileCommandSet.CommandButtonArray[slot].Definition.Structure;
            Structure structure = new Structure((Renderer)driver.Field("renderer"), (SoundManager)driver.Field("soundManager"),
                (InputManager)driver.Field("inputManager"), type, new Vector2(224f, 224f) + offset, 0f);
            structure.IsConstructing = false;
            Mission.StructureList.Add(structure);
            return structure;
        }

        [Fact]
        public void UpgradedPrismTowerHitsHarderAndUnitsSpawnWhereAsked()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.StartSkirmish();
                Structure prism = Place(driver, 2, Vector2.Zero);
                prism.UpgradeList.Add(prism.Type.Weapon.CumulativeWeaponUpgrade.Upgrade0);

                UnitType type = Mission.Map.Type.SpawnList[0].UnitType;
                type.MaxHealth = 100000m;
                type.Shield = null;
                Vector2 at = prism.Position + new Vector2(100f, 0f);
                Game.SpawnUnit((Renderer)driver.Field("renderer"), (SoundManager)driver.Field("soundManager"), (InputManager)driver.Field("inputManager"), type, at, 0f);
                Unit unit = Mission.UnitList.Single();
                Assert.Equal(at, unit.Position);
                unit.Path = new List<Vector2> { at + new Vector2(0f, 1000f) };

                driver.RunUntil(() => unit.Health < type.MaxHealth, 300);
                Assert.Equal(prism.Type.Weapon.PrimaryDamage * 1.5m, type.MaxHealth - unit.Health);
            }
        }

        [Fact]
        public void CommandMenuSkipsEmptySlotsAndActsOnlyOnLiveSelections()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.StartSkirmish();
                List<IBuildable> selected = (List<IBuildable>)driver.Field("currentlySelected");
                CommandMenu menu = (CommandMenu)driver.Field("commandMenu");

                // A finished laser tower beside one still building, whose command set has empty
                // slots where the finished one has its upgrades.
                Structure building = Place(driver, 0, new Vector2(64f, 0f));
                building.IsConstructing = true;
                Mission.HumanPlayer.Credits = 0m;
                selected.Add(building);
                selected.Add(Place(driver, 0, Vector2.Zero));
                driver.Press(Keys.X, 10);
                Assert.Equal(CommandMenuStatus.SelectObject, menu.Status);
                driver.Press(Keys.Escape);

                // A tech centre destroyed while its menu is open researches nothing.
                Mission.HumanPlayer.Credits = 5000m;
                selected.Clear();
                Structure techCentre = Place(driver, 5, new Vector2(0f, 128f));
                selected.Add(techCentre);
                driver.Press(Keys.X, 10);
                techCentre.Health = 0m;
                PressTowardsFirstSlot(driver);
                Assert.Empty(techCentre.UpgradeBuildQueue);
            }
        }

        [Fact]
        public void ResearchedTowerUpgradeRaisesItsDamage()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.StartSkirmish();
                driver.Hold(10, Keys.Left);
                BuildLaserTower(driver);
                Structure tower = Mission.StructureList.Single(s => s.Type.Name == "LaserTower");
                driver.RunUntil(() => !tower.IsConstructing, 1000);
                decimal damageBefore = tower.CalculateCumulativeDamageMultiplier();

                // A on the tower selects it; X opens its commands; the first upgrade sits left.
                driver.Press(Keys.Space);
                Assert.True(tower.IsSelected);
                driver.Press(Keys.X, 10);
                driver.Hold(Keys.Left, true);
                driver.Press(Keys.Space, 2);
                driver.Hold(Keys.Left, false);
                driver.RunUntil(() => tower.UpgradeList.Any(u => u.Name == "LaserTower1Upgrade"), 2000);
                Assert.True(tower.CalculateCumulativeDamageMultiplier() > damageBefore);
            }
        }
    }
}
