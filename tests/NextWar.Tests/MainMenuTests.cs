using System.Reflection;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace NextWar.Tests
{
    public class MainMenuTests
    {
        private static object Private(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        private static bool ExitRequested(GameDriver driver)
        {
            // MonoGame hands Exit to its platform on the next frame.
            object platform = typeof(Microsoft.Xna.Framework.Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(driver.Game);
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
                driver.Press(Keys.Space, 30);
                Assert.True((bool)Private(menu, "inConfirmDialog"));

                driver.Press(Keys.Space, 30);
                Assert.False((bool)Private(menu, "inConfirmDialog"));
                Assert.False(ExitRequested(driver));

                driver.Press(Keys.Space, 30);
                driver.Press(Keys.Left);
                driver.Press(Keys.Space, 30);
                Assert.True(ExitRequested(driver));
            }
        }
    }
}
