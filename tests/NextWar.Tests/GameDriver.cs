using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NextWar.Tests
{
    /// <summary>
    /// Runs the real Game as Program.cs does, one frame a call, with the keyboard stand-in of the
    /// controller pressed by the test and the storage stand-in in a fresh temporary folder.
    /// </summary>
    public sealed class GameDriver : IDisposable
    {
        private readonly HashSet<Keys> held = new HashSet<Keys>();

        // The work that loader threads hand to the main thread, which MonoGame's own run loop
        // does after each frame.
        private static readonly Type threading = typeof(Microsoft.Xna.Framework.Game).Assembly.GetType("Microsoft.Xna.Framework.Threading");
        private static readonly MethodInfo runUiThreadWork = threading.GetMethod("Run", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static);

        public Game Game { get; private set; }

        public string StorageFolder { get; private set; }

        private readonly bool ownsStorage;

        /// <summary>
        /// A game on a fresh storage folder, or on the folder of an earlier game.
        /// </summary>
        public GameDriver(string storageFolder = null)
        {
            ownsStorage = storageFolder == null;
            StorageFolder = storageFolder ?? Path.Combine(Path.GetTempPath(), "nextwar-test-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("NEXTWAR_STORAGE", StorageFolder);
            GamePad.ReadKeyboard = () => new KeyboardState(new List<Keys>(held).ToArray());
            // The tick count and the buttons' shared focus timer start as in a new process.
            Game.TickCount = 0;
            Button.TransferFocusTime = 0;
            // MonoGame takes the first thread that touches it for the UI thread; xunit may run
            // the next test on another, which then owns the new game's window and device.
            threading.GetField("_mainThreadId", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Environment.CurrentManagedThreadId);
            Game = new Game();
            Game.IsFixedTimeStep = false;
            // Tests read no pixels: a small back buffer without multisampling keeps software
            // rendering quick. This handler runs after the game's own.
            GraphicsDeviceManager graphics = (GraphicsDeviceManager)Field("graphics");
            graphics.SynchronizeWithVerticalRetrace = false;
            graphics.PreparingDeviceSettings += (sender, e) =>
            {
                e.GraphicsDeviceInformation.PresentationParameters.MultiSampleCount = 0;
                e.GraphicsDeviceInformation.PresentationParameters.BackBufferWidth = 320;
                e.GraphicsDeviceInformation.PresentationParameters.BackBufferHeight = 180;
            };
        }

        /// <summary>
        /// The Options.dat/save files' folder, as the game's own code opens it.
        /// </summary>
        public string ContainerFolder
        {
            get { return Path.Combine(StorageFolder, "NextWar"); }
        }

        public string State
        {
            get { return Field("gameState").ToString(); }
        }

        public object Field(string name)
        {
            return typeof(Game).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).GetValue(Game);
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Frame();
            }
        }

        private void Frame()
        {
            Game.RunOneFrame();
            runUiThreadWork.Invoke(null, null);
        }

        /// <summary>
        /// Draws the game's current state as a frame does and reads back the 320x180 back buffer.
        /// </summary>
        public Color[] DrawFrame()
        {
            typeof(Game).GetMethod("Draw", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Game, new object[] { new GameTime() });
            Color[] pixels = new Color[320 * 180];
            Game.GraphicsDevice.GetBackBufferData(pixels);
            return pixels;
        }

        public void RunUntil(Func<bool> condition, int maxFrames = 20000)
        {
            for (int i = 0; i < maxFrames && !condition(); i++)
            {
                Frame();
            }
            Assert.True(condition(), "not reached; game state " + State);
        }

        public void Hold(Keys key, bool down)
        {
            if (down) held.Add(key); else held.Remove(key);
        }

        /// <summary>
        /// Presses and releases a key: the game reads a button press on its release.
        /// </summary>
        public void Press(Keys key, int framesAfter = 16)
        {
            Hold(key, true);
            Frames(2);
            Hold(key, false);
            Frames(framesAfter);
        }

        /// <summary>
        /// From the first frame through "Press Start" to the main menu over the shell battle.
        /// </summary>
        public void StartToMainMenu()
        {
            RunUntil(() => State == "StartScreen");
            Press(Keys.Enter);
            RunUntil(() => State == "MainMenu");
            // The menu's opening animation.
            Frames(90);
        }

        /// <summary>
        /// From the main menu through the skirmish screen into the first map's mission.
        /// </summary>
        public void StartSkirmish()
        {
            StartToMainMenu();
            Press(Keys.Down);
            Press(Keys.Space, 120);
            Press(Keys.Space);
            RunUntil(() => State == "InGame");
        }

        /// <summary>
        /// Start opens the pause menu; its buttons run Save, Load, How To Play, Options,
        /// Surrender, Resume. Returns after the opening animation.
        /// </summary>
        public void Pause()
        {
            Press(Keys.Enter);
            Assert.Equal("InGameMenu", State);
            Frames(90);
        }

        /// <summary>
        /// Holds keys together for some frames, then releases them.
        /// </summary>
        public void Hold(int frames, params Keys[] keys)
        {
            foreach (Keys key in keys) Hold(key, true);
            Frames(frames);
            foreach (Keys key in keys) Hold(key, false);
        }

        public void Dispose()
        {
            Game.Dispose();
            GamePad.ReadKeyboard = Keyboard.GetState;
            if (ownsStorage && Directory.Exists(StorageFolder)) Directory.Delete(StorageFolder, true);
        }
    }
}
