/*
 * Drives the running game through GameDriver with simulated key presses to check the main menu's
 * Exit confirmation, the Options screen and the trial-mode Purchase Game flow. Each test calls
 * StartToMainMenu, moves the focus with the arrow keys and activates with Space. Results are read
 * back from private fields through reflection, from Options.dat in the driver's container folder,
 * from the drawn frame, and from static state such as SoundEffect.MasterVolume and
 * Guide.IsTrialMode. Guide's trial flag is static, so the trial test sets it back in a finally
 * block.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace NextWar.Tests
{
    public class MainMenuTests
    {
        /// <summary>
        /// Reads a non-public instance field of the object's runtime type by name; GetField returns
        /// null for an unknown name, so a misspelt name fails here with a NullReferenceException.
        /// </summary>
        private static object Private(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        private static bool ExitRequested(GameDriver driver)
        {
            // MonoGame hands Exit to its platform on the next frame.
            object platform = typeof(Microsoft.Xna.Framework.Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(driver.Game);
            // _isExiting is an int, so any count above zero counts as a pending exit.
            return (int)Private(platform, "_isExiting") > 0;
        }

        [Fact]
        public void ExitAsksToConfirmNoReturnsAndYesEndsTheGame()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.StartToMainMenu();
                MainMenu menu = (MainMenu)driver.Field("mainMenu");
                // Campaign, Skirmish, How To Play, Options, Credits, Exit.
                for (int i = 0; i < 5; i++) driver.Press(Keys.Down);
                // Space on Exit opens a confirm dialog instead of leaving the game.
                driver.Press(Keys.Space, 30);
                Assert.True((bool)Private(menu, "inConfirmDialog"));

                // The dialog's focus starts on No, so Space here closes it with no exit requested.
                driver.Press(Keys.Space, 30);
                Assert.False((bool)Private(menu, "inConfirmDialog"));
                Assert.False(ExitRequested(driver));

                driver.Press(Keys.Space, 30);
                // Left moves the dialog's focus from No to Yes.
                driver.Press(Keys.Left);
                driver.Press(Keys.Space, 30);
                Assert.True(ExitRequested(driver));
            }
        }
    
        [Fact]
        public void OptionsConfirmedAreWrittenToOptionsDatAndTakeEffect()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.StartToMainMenu();
                // Campaign, Skirmish, How To Play, Options.
                for (int i = 0; i < 3; i++) driver.Press(Keys.Down);
                driver.Press(Keys.Space, 120);
                // Camera Sensitivity, Brightness, Contrast, Music Volume, SFX Volume.
                for (int i = 0; i < 4; i++) driver.Press(Keys.Down);
                // Three Rights on SFX Volume take it from 10 to 13, while Music Volume keeps its
                // value of 10.
                for (int i = 0; i < 3; i++) driver.Press(Keys.Right);
                // Render Scale, Default, Confirm.
                for (int i = 0; i < 3; i++) driver.Press(Keys.Down);
                // Space on Confirm saves the options; the file is read straight afterwards, so the
                // save happens within this press.
                driver.Press(Keys.Space);

                using (FileStream file = File.OpenRead(Path.Combine(driver.ContainerFolder, "Options.dat")))
                {
                    // The file is read with the same XmlSerializer type the game writes, so a
                    // renamed or retyped Options property would break this step.
                    Options saved = (Options)new XmlSerializer(typeof(Options)).Deserialize(file);
                    Assert.Equal(13, saved.SFXVolume);
                    Assert.Equal(10, saved.MusicVolume);
                }
                // Master volume is SFXVolume out of 20: 13 / 20 = 0.65, compared to three decimal
                // places.
                Assert.Equal(13 / 20f, SoundEffect.MasterVolume, 3);
            }
        }

        private static double MeanLight(Color[] frame)
        {
            // Sums R, G and B per pixel, giving 0 to 765, and averages that over every pixel of
            // the frame.
            return frame.Average(c => c.R + c.G + c.B);
        }

        [Fact]
        public void BrightnessAndRenderScaleChangeThePresentedFrameAtOnce()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.StartToMainMenu();
                for (int i = 0; i < 3; i++) driver.Press(Keys.Down);
                driver.Press(Keys.Space, 120);
                double before = MeanLight(driver.DrawFrame());

                // Brightness 20 lightens every pixel of the frame, which at Render Scale 10
                // reaches 16 pixels from the sides of the 320 wide back buffer.
                driver.Press(Keys.Down);
                for (int i = 0; i < 10; i++) driver.Press(Keys.Right);
                Color[] lighter = driver.DrawFrame();
                // Ten steps of Brightness must raise the mean by more than 100 of those 765
                // levels.
                Assert.True(MeanLight(lighter) > before + 100);
                // Index 90 * 320 + 24 is row 90, column 24, inside the 16-pixel side margin left
                // at Render Scale 10, so it must not be black.
                Assert.NotEqual(Color.Black, lighter[90 * 320 + 24]);

                // Render Scale 0 shrinks the frame to 80 %, inside a 32 pixel black border.
                for (int i = 0; i < 4; i++) driver.Press(Keys.Down);
                // The four Downs pass Contrast, Music Volume and SFX Volume to reach Render Scale.
                for (int i = 0; i < 10; i++) driver.Press(Keys.Left);
                Color border = driver.DrawFrame()[90 * 320 + 24];
                // Alpha is dropped, so only the pixel's colour is compared with black.
                Assert.Equal(Color.Black, new Color(border.R, border.G, border.B));
            }
        }

        [Fact]
        public void TrialPurchaseWithoutProfileShowsErrorAndMenuRebuildsWhenTrialEnds()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.StartToMainMenu();
                MainMenu menu = (MainMenu)driver.Field("mainMenu");
                // The test run starts in trial mode, so the menu is built with Purchase Game.
                Assert.True((bool)Private(menu, "trialMode"));

                // Up from Campaign wraps to Purchase Game.
                driver.Press(Keys.Up);
                driver.Press(Keys.Space, 30);
                // With no signed-in profile, the purchase shows a message box and trial mode stays
                // on.
                Assert.True((bool)Private(menu, "inMessageBox"));
                Assert.True(Guide.IsTrialMode);
                driver.Press(Keys.Space, 30);
                Assert.False((bool)Private(menu, "inMessageBox"));

                try
                {
                    Guide.SetTrialModeForTest(false);
                    // Two frames let the menu notice the change and rebuild its buttons.
                    driver.Frames(2);
                    Assert.False((bool)Private(menu, "trialMode"));
                    Button campaign = (Button)Private(menu, "campaignButton");
                    // Once rebuilt, Up from Campaign wraps to Exit, because Purchase Game is gone.
                    Assert.Same(Private(menu, "exitButton"), campaign.ButtonUp);
                }
                finally
                {
                    // Put back so later tests start in trial mode as this one expects.
                    Guide.SetTrialModeForTest(true);
                }
            }
        }
    }
}
