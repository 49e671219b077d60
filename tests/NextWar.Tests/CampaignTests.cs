/*
 * Drives the real game through GameDriver to check campaign progress: winning a mission makes its
 * star system friendly and advances the sector, and Continue restores a saved campaign. The
 * helpers reach private fields by reflection. WinSystem forces a win by marking every wave spawned
 * and clearing all units. ScoreScreenOK waits out the score screen and returns to the menu. The
 * assertions read the game's static CampaignState and MissionState, so each test runs its own
 * driver from a fresh start.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace NextWar.Tests
{
    public class CampaignTests
    {
        private static GalaxyMap GalaxyMapOf(MainMenu menu)
        {
            // GetField returns null for a missing or renamed field, so a renamed galaxyMap field
            // fails here with a NullReferenceException.
            return (GalaxyMap)typeof(MainMenu).GetField("galaxyMap", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(menu);
        }

        /// <summary>
        /// With the system under the galaxy map's cursor selected, Start launches its mission,
        /// which is then won by clearing its waves; A on the score screen goes back.
        /// </summary>
        private static void WinSystem(GameDriver driver, MainMenu menu, StarSystem system)
        {
            // Setting the selection directly skips steering the map cursor with the stick.
            GalaxyMapOf(menu).SelectedSystem = system;
            driver.Press(Keys.Enter);
            driver.RunUntil(() => driver.State == "InGame");
            Assert.True(Game.MissionState.IsCampaignMission);
            // With SpawnWave equal to the spawn list count no waves remain, and with the unit list
            // empty no enemies remain. The 10-frame cap means the game must detect the win almost
            // at once.
            Game.MissionState.SpawnWave = Game.MissionState.Map.Type.SpawnList.Count;
            Game.MissionState.UnitList.Clear();
            driver.RunUntil(() => driver.State == "ScoreScreen", 10);
        }

        private static void ScoreScreenOK(GameDriver driver)
        {
            object scoreScreen = driver.Field("scoreScreen");
            // Polls the score screen's private stage counter each frame until it reaches 30, so
            // the Space press arrives only after that point.
            driver.RunUntil(() => (int)scoreScreen.GetType().GetField("stage", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(scoreScreen) >= 30);
            driver.Press(Keys.Space);
            driver.RunUntil(() => driver.State == "MainMenu");
            // Gives the menu 120 more frames after the state switches before the caller checks its
            // screen or presses again.
            driver.Frames(120);
        }

        [Fact]
        public void WonMissionMakesItsSystemFriendlyAndTheNextSectorOpensOnlyWhenAllAreWon()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.StartToMainMenu();
                MainMenu menu = (MainMenu)driver.Field("mainMenu");
                // No saves: Campaign opens the galaxy map on its introduction; A dismisses it and
                // the first sector opens.
                driver.Press(Keys.Space, 120);
                Assert.Equal(MainMenu.Screen.GalaxyMap, menu.CurrentScreen);
                driver.Press(Keys.Space, 120);
                // Before any win only the first sector is open.
                Assert.Equal(1, Game.CampaignState.CurrentSector);

                WinSystem(driver, menu, StarSystem.Capella);
                Assert.True(Game.CampaignState.StarSystemState[(int)StarSystem.Capella].IsFriendly);
                // One win moves the campaign from sector 1 to 2, so Capella is the first sector's
                // only system.
                Assert.Equal(2, Game.CampaignState.CurrentSector);
                ScoreScreenOK(driver);
                Assert.Equal(MainMenu.Screen.GalaxyMap, menu.CurrentScreen);

                // Arcturus is one of four systems of the second sector.
                WinSystem(driver, menu, StarSystem.Arcturus);
                Assert.True(Game.CampaignState.StarSystemState[(int)StarSystem.Arcturus].IsFriendly);
                // Winning one of the second sector's four systems leaves the sector at 2.
                Assert.Equal(2, Game.CampaignState.CurrentSector);
            }
        }

        [Fact]
        public void ContinueResumesTheLatestSavedCampaign()
        {
            using (GameDriver driver = new GameDriver())
            {
                CampaignState saved = new CampaignState { CurrentSector = 2 };
                saved.StarSystemState[(int)StarSystem.Capella].IsFriendly = true;
                // Vega and Sol shorten every build in the campaign's missions.
                saved.StarSystemState[(int)StarSystem.Vega].IsFriendly = true;
                saved.StarSystemState[(int)StarSystem.Sol].IsFriendly = true;
                Directory.CreateDirectory(driver.ContainerFolder);
                // The save is written before the game starts, so the menu finds it when it looks
                // for saves. Its Timestamp of now makes it the latest.
                using (FileStream file = File.Create(Path.Combine(driver.ContainerFolder, "save4.sav")))
                {
                    new XmlSerializer(typeof(SaveGame)).Serialize(file, new SaveGame
                    {
                        CampaignState = saved, PlayTime = TimeSpan.FromMinutes(5), Timestamp = DateTime.Now, LastMission = "Capella"
                    });
                }

                driver.StartToMainMenu();
                MainMenu menu = (MainMenu)driver.Field("mainMenu");
                driver.Press(Keys.Space, 120);
                // With a save present, the same Space press that opened the galaxy map in the
                // other test opens the Continue screen.
                Assert.Equal(MainMenu.Screen.Continue, menu.CurrentScreen);
                driver.Press(Keys.Space, 60);
                Assert.Equal(MainMenu.Screen.GalaxyMap, menu.CurrentScreen);
                Assert.Equal(2, Game.CampaignState.CurrentSector);
                Assert.True(Game.CampaignState.StarSystemState[(int)StarSystem.Capella].IsFriendly);
                // Play time comes from the save rather than starting at zero.
                Assert.Equal(TimeSpan.FromMinutes(5), Game.PlayTime);

                // A tower built faster still finishes at full health.
                GalaxyMapOf(menu).SelectedSystem = StarSystem.Arcturus;
                driver.Press(Keys.Enter);
                driver.RunUntil(() => driver.State == "InGame");
                driver.Hold(10, Keys.Left);
                SkirmishTests.BuildLaserTower(driver);
                Structure tower = Game.MissionState.StructureList.Single(s => s.Type.Name == "LaserTower");
                // Allows up to 1000 frames for construction, then checks that the faster build
                // still ends at the type's MaxHealth.
                driver.RunUntil(() => !tower.IsConstructing, 1000);
                Assert.Equal(tower.Type.MaxHealth, tower.Health);
            }
        }
    }
}
