/*
 * Checks the in-game pause menu through GameDriver. Pausing must freeze the tick count and spawn
 * timer, Surrender must end in defeat, play time must not count twice, and a save must survive
 * into a later run. Buttons are chosen by counting Down presses from the top of the menu. The save
 * test gives two drivers one shared storage folder, so the second game reads what the first wrote.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace NextWar.Tests
{
    public class InGameMenuTests
    {
        /// <summary>
        /// Counts follow the menu's order (Save, Load, How To Play, Options, Surrender, Resume), so
        /// 0 picks Save, 4 Surrender and 5 Resume.
        /// </summary>
        private static void ChooseButton(GameDriver driver, int downPresses, int framesAfter = 120)
        {
            for (int i = 0; i < downPresses; i++) driver.Press(Keys.Down);
            // Sub-screens open after the menu's 72-tick closing animation.
            driver.Press(Keys.Space, framesAfter);
        }

        [Fact]
        public void PauseStopsTheTickCountAndResumeRestoresIt()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.StartSkirmish();
                int lastSpawnWave = Game.MissionState.LastSpawnWaveTime;
                driver.Pause();
                // Reads the game's private pauseTime, the tick count at which the pause began.
                int pausedAt = (int)driver.Field("pauseTime");
                driver.Frames(300);

                // A framesAfter of 0 lets RunUntil stop as soon as play resumes, so few extra
                // ticks pass before the check.
                ChooseButton(driver, 5, 0);
                driver.RunUntil(() => driver.State == "InGame", 200);
                // More than 300 frames passed while paused, yet the tick count may sit at most 2
                // ticks past the pause point.
                Assert.InRange(Game.TickCount - pausedAt, 0, 2);
                // The spawn timer is unchanged, so no wave was brought forward by the pause.
                Assert.Equal(lastSpawnWave, Game.MissionState.LastSpawnWaveTime);
            }
        }

        [Fact]
        public void SurrenderAfterItsConfirmEndsInDefeat()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.StartSkirmish();
                driver.Pause();
                ChooseButton(driver, 4);
                // Left moves the confirm prompt's selection and Space accepts it.
                driver.Press(Keys.Left);
                driver.Press(Keys.Space);
                driver.RunUntil(() => driver.State == "ScoreScreen", 200);
                Assert.False((bool)driver.Field("victory"));
            }
        }

        [Fact]
        public void PlayTimeCountsTheMissionOnceAcrossAPause()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.StartSkirmish();
                TimeSpan before = Game.PlayTime;
                driver.Frames(100);
                driver.Pause();
                ChooseButton(driver, 5);
                driver.RunUntil(() => driver.State == "InGame", 200);
                driver.Frames(100);
                // A decimal damage of a million destroys the headquarters at once and ends the
                // mission in defeat.
                Game.MissionState.StructureList.Find(s => s.Type.IsHeadquarters).Damage(1000000m, 1m);
                driver.RunUntil(() => driver.State == "ScoreScreen", 10);
                // Before the mend the time up to the pause was counted twice.
                Assert.InRange((Game.PlayTime - before - Game.MissionState.TimeTaken).TotalMilliseconds, -1, 1);
            }
        }

        [Fact]
        public void GameSavedInOneRunIsListedAndLoadedByTheNext()
        {
            // A driver given a folder does not delete it on Dispose, so the finally block does.
            string storage = Path.Combine(Path.GetTempPath(), "nextwar-test-" + Guid.NewGuid().ToString("N"));
            try
            {
                using (GameDriver first = new GameDriver(storage))
                {
                    first.StartSkirmish();
                    // A sector no fresh game would have, so finding it after loading proves it
                    // came from the file.
                    Game.CampaignState.CurrentSector = 3;
                    first.Pause();
                    ChooseButton(first, 0);
                    // The first slot after the autosave is preselected; A writes it.
                    first.Press(Keys.Space, 30);
                    Assert.True(File.Exists(Path.Combine(first.ContainerFolder, "save1.sav")));
                }

                using (GameDriver second = new GameDriver(storage))
                {
                    second.StartToMainMenu();
                    // The second run starts at sector 0, so the 3 asserted after loading must come
                    // from the save.
                    Assert.Equal(0, Game.CampaignState.CurrentSector);
                    // Campaign with saves present: Continue, New Campaign, Load.
                    second.Press(Keys.Space, 120);
                    // From Continue, two Down presses reach Load.
                    ChooseButton(second, 2);
                    second.Frames(60);
                    MainMenu menu = (MainMenu)second.Field("mainMenu");
                    Assert.Equal(MainMenu.Screen.Load, menu.CurrentScreen);
                    // The newest save is preselected; Start loads it.
                    second.Press(Keys.Enter, 60);
                    Assert.Equal(MainMenu.Screen.GalaxyMap, menu.CurrentScreen);
                    Assert.Equal(3, Game.CampaignState.CurrentSector);
                    // The save also carries the last mission's name.
                    Assert.Equal("Capella", Game.LastMission);
                }
            }
            finally
            {
                Directory.Delete(storage, true);
            }
        }
    }
}
