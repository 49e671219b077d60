/*
 * Checks that start-up reaches the main menu with stored options loaded, an active player set, and
 * the menu's shell battle running. Options.dat is written with a different value in each field
 * before start, so each loaded value can be matched to its own field.
 */
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace NextWar.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartReachesMainMenuWithActivePlayerAndStoredOptions()
        {
            using (GameDriver driver = new GameDriver())
            {
                // The folder is created first, so the file can be written before the game has run.
                Directory.CreateDirectory(driver.ContainerFolder);
                File.WriteAllText(Path.Combine(driver.ContainerFolder, "Options.dat"),
                    "<?xml version=\"1.0\"?><Options><Brightness>3</Brightness><Contrast>4</Contrast><CameraSensitivity>5</CameraSensitivity>"
                    + "<MusicVolume>6</MusicVolume><SFXVolume>7</SFXVolume><RenderScale>8</RenderScale></Options>");

                driver.StartToMainMenu();

                InputManager input = (InputManager)driver.Field("inputManager");
                Assert.True(input.Initialised);
                Assert.Equal(PlayerIndex.One, input.ActivePlayer);
                Assert.Equal(7, Game.Options.SFXVolume);
                Assert.Equal(5, Game.Options.CameraSensitivity);
                // The main menu plays its battle on the shell map.
                Assert.Same(Game.GameData.ShellMap, Game.MissionState.Map.Type);

                // The menu's battle: cinematic tech centre and towers beside the path shoot down
                // the cinematic enemies.
                string[] cinematic = { "Cine_HumanHeadquarters", "Cine_TechCentre", "Cine_LaserTower", "Cine_AdvancedLaserTower",
                    "Cine_RailTower", "Cine_PrismTower", "Cine_EMPTower", "Cine_DoomTower" };
                // Equal on the sequences also checks the order of the structures in the list.
                Assert.Equal(cinematic, Game.MissionState.StructureList.Select(s => s.Type.Name));
                driver.RunUntil(() => Game.MissionState.UnitsDestroyed > 0, 1200);
            }
        }
    }
}
