using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace NextWar
{
    /// <summary>
    /// Describes all the settings loaded from the XML for the level selection
    /// dialog box. Note that while this is a class, it is so small it will not
    /// be a performance problem.
    /// </summary>
    public class SkirmishScreenDefinition
    {
        /// <summary>
        /// Name of the renderable object displayed in the background of the mission menu dialog.
        /// </summary>
        public String BackgroundRenderableObjectName
        {
            get;
            set;
        }

        /// <summary>
        /// The renderable object displayed in the background of the mission menu dialog.
        /// </summary>
        public RenderableObject BackgroundRenderableObject
        {
            get;
            set;
        }

        /// <summary>
        /// Name of the renderable object displayed behind the selected mission.
        /// </summary>
        public String SelectedRenderableObjectName
        {
            get;
            set;
        }

        /// <summary>
        /// The renderable object displayed behind the selected mission.
        /// </summary>
        public RenderableObject SelectedRenderableObject
        {
            get;
            set;
        }

        /// <summary>
        /// Name of the renderable object used by the select mission arrows.
        /// </summary>
        public String ArrowRenderableObjectName
        {
            get;
            set;
        }

        /// <summary>
        /// The renderable object used by the select mission arrows.
        /// </summary>
        public RenderableObject ArrowRenderableObject
        {
            get;
            set;
        }

        /// <summary>
        /// Name of the renderable object used by the select mission arrows with focus.
        /// </summary>
        public String ArrowGlowRenderableObjectName
        {
            get;
            set;
        }

        /// <summary>
        /// The renderable object used by the select mission arrows with focus.
        /// </summary>
        public RenderableObject ArrowGlowRenderableObject
        {
            get;
            set;
        }

        /// <summary>
        /// Name of the font used by the map list.
        /// </summary>
        public String MapListFont
        {
            get;
            set;
        }

        /// <summary>
        /// The font used by the heading text.
        /// </summary>
        public String HeadingFont
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Displays the screen to allow the choosing of a skirmish mission.
    /// </summary>
    class SkirmishScreen
    {
        /// <summary>
        /// Positions are on the 1280x720 screen grid.
        /// </summary>
        private static readonly Vector2 MinimapPos = new Vector2(488, 380);
        private static readonly Vector2 MapListPos = new Vector2(850, 165);
        private static readonly Vector2 HeadingPos = new Vector2(306, 126);
        private static readonly Vector2 Arrow1Pos = new Vector2(852, 126);
        private static readonly Vector2 Arrow2Pos = new Vector2(852, 591);

        /// <summary>
        /// In ticks: holding a direction moves the selection once every 15 ticks.
        /// </summary>
        private const int TransferFocusDelay = 15;

        private Renderer renderer;
        private SoundManager soundManager;
        private InputManager inputManager;
        private List<MapType> mapList;
        private int selectedIndex;
        private int transferFocusTime;
        private float textHeight;

        private SkirmishScreenDefinition def;

        private AnimationFloat contentsAlpha; // Fade in / out
        private AnimationVector2 backgroundSize; // Shutter effect
        private bool closing;

        /// <summary>
        /// The currently selected skirmish mission.
        /// </summary>
        public MapType SelectedMap
        {
            get;
            set;
        }

        /// <summary>
        /// "Start" button on-screen instruction.
        /// </summary>
        private OnScreenInstruction startInstruction
            = new OnScreenInstruction(Buttons.A, "Start");

        /// <summary>
        /// "Back" button on-screen instruction.
        /// </summary>
        private OnScreenInstruction backInstruction
            = new OnScreenInstruction(Buttons.B, "Back");

        /// <summary>
        /// Constructor for new skirmish screen. Buttons are not active
        /// until the screen is activated.
        /// </summary>
        /// <param name="renderer"></param>
        /// <param name="soundManager"></param>
        /// <param name="inputManager"></param>
        public SkirmishScreen(Renderer renderer, SoundManager soundManager,
            InputManager inputManager, SkirmishScreenDefinition def)
        {
            this.renderer = renderer;
            this.soundManager = soundManager;
            this.inputManager = inputManager;
            this.def = def;
            // The height of one map-list line, measured with a single tall glyph. It sets the row
            // spacing and the highlight size in Draw.
            this.textHeight = renderer.MeasureString(def.MapListFont, "|").Y;
            // Registered once at construction. They are enabled only when the opening animation
            // has finished.
            Game.OnScreenInstructions.Add(startInstruction);
            Game.OnScreenInstructions.Add(backInstruction);
        }

        /// <summary>
        /// Sets the list of skirmish missions.
        /// </summary>
        public void SetMapList(List<MapType> mapList)
        {
            this.mapList = mapList;
            // The list must hold at least one map; an empty list throws here.
            this.SelectedMap = mapList[0];
            this.selectedIndex = 0;
        }

        /// <summary>
        /// Set to true when the screen is closed.
        /// </summary>
        public bool Closed
        {
            get;
            private set;
        }

        /// <summary>
        /// Update some animations. Handle focus change and pressing of
        /// buttons.
        /// </summary>
        public void Update()
        {
            contentsAlpha.Update();
            backgroundSize.Update();

            if (closing)
            {
                // Set Closed to true when screen closed
                if (contentsAlpha.Finished && backgroundSize.Finished)
                {
                    // Closed is set only after both the fade and the shutter have finished, so the
                    // owner never switches screens mid-animation.
                    Closed = true;
                }
            }
            else
            {
                // Activate buttons when animation finished
                if (contentsAlpha.Finished && backgroundSize.Finished)
                {
                    // Set again on every frame after opening, so the buttons stay usable until B
                    // starts closing.
                    startInstruction.Enabled = true;
                    backInstruction.Enabled = true;
                }

                // Change focus button
                if (Game.TicksSince(transferFocusTime) >= TransferFocusDelay)
                {
                    if ((inputManager.IsButtonDown(Buttons.LeftThumbstickUp))
                        || (inputManager.IsButtonDown(Buttons.DPadUp)))
                    {
                        // Change selected mission
                        selectedIndex--;
                        transferFocusTime = Game.TickCount;
                    }
                    else if ((inputManager.IsButtonDown(Buttons.LeftThumbstickDown))
                        || (inputManager.IsButtonDown(Buttons.DPadDown)))
                    {
                        // Change selected mission
                        selectedIndex++;
                        transferFocusTime = Game.TickCount;
                    }
                }

                // Clamp index
                while (selectedIndex < 0) selectedIndex += mapList.Count;
                while (selectedIndex >= mapList.Count) selectedIndex -= mapList.Count;
                // SelectedMap always follows the wrapped index, so Draw and the caller agree.
                SelectedMap = mapList[selectedIndex];

                // Act on button presses
                if (inputManager.IsPressed(Buttons.B))
                {
                    // Buttons are disabled at once, so A or B cannot act again while the screen
                    // closes.
                    closing = true;
                    startInstruction.Enabled = false;
                    backInstruction.Enabled = false;
                    // Contents fade from 1 to 0 over 8 ticks. The background holds until tick 8,
                    // shrinks to a thin strip by tick 14 and vanishes by tick 20: the opening in
                    // reverse.
                    contentsAlpha = new AnimationFloat(
                        new ControlPoint<float>(1, 0, TransitionType.Lerp),
                        new ControlPoint<float>(0, 8, TransitionType.Lerp));
                    backgroundSize = new AnimationVector2(
                        new ControlPoint<Vector2>(new Vector2(1, 1), 0, TransitionType.Lerp),
                        new ControlPoint<Vector2>(new Vector2(1, 1), 8, TransitionType.Lerp),
                        new ControlPoint<Vector2>(new Vector2(1, 0.05f), 14, TransitionType.Lerp),
                        new ControlPoint<Vector2>(new Vector2(0, 0), 20, TransitionType.Lerp));
                }
            }
        }

        /// <summary>
        /// Call to activate screen.
        /// </summary>
        public void Activate()
        {
            closing = false;
            Closed = false;
            // Contents stay hidden until tick 12 and fade in by tick 20. By then the shutter has
            // opened, to a strip at tick 6 and full size at tick 12.
            contentsAlpha = new AnimationFloat(
                new ControlPoint<float>(0, 0, TransitionType.Lerp),
                new ControlPoint<float>(0, 12, TransitionType.Lerp),
                new ControlPoint<float>(1, 20, TransitionType.Lerp));
            backgroundSize = new AnimationVector2(
                new ControlPoint<Vector2>(new Vector2(0, 0), 0, TransitionType.Lerp),
                new ControlPoint<Vector2>(new Vector2(1, 0.05f), 6, TransitionType.Lerp),
                new ControlPoint<Vector2>(new Vector2(1, 1), 12, TransitionType.Lerp));
        }

        /// <summary>
        /// Call to deactivate the screen.
        /// </summary>
        public void Deactivate()
        {
            startInstruction.Enabled = false;
            backInstruction.Enabled = false;
        }

        /// <summary>
        /// Draw the skirmish screen.
        /// </summary>
        public void Draw()
        {
            // The same alpha applies to all contents, so they fade together.
            Color c = new Color(1, 1, 1, contentsAlpha.Value);

            renderer.DrawBuffered(SelectedMap.PreviewRenderableObject,
                384, 0, MinimapPos, 0, c, true);

            // The list text is rebuilt every frame, one line per map, in list order, so row N
            // lines up with selectedIndex N.
            string text = "";
            foreach (MapType mapType in mapList)
            {
                text += mapType.DisplayName;
                text += '\n';
            }

            renderer.DrawTextBuffered(def.MapListFont, text,
                MapListPos, c, HTextAlignment.Centre, VTextAlignment.Top, 0, true);

            renderer.DrawTextBuffered(def.HeadingFont, "Skirmish",
                HeadingPos, c, HTextAlignment.Left, VTextAlignment.Top, 0, true);

            // Only the thumbstick lights the arrows; the D-pad moves the selection without the
            // glow.
            if (inputManager.IsButtonDown(Buttons.LeftThumbstickUp))
            {
                renderer.DrawBuffered(def.ArrowGlowRenderableObject,
                    1, 0, Arrow1Pos, 0, c, true);
            }
            else
            {
                renderer.DrawBuffered(def.ArrowRenderableObject,
                    1, 0, Arrow1Pos, 0, c, true);
            }
            if (inputManager.IsButtonDown(Buttons.LeftThumbstickDown))
            {
                renderer.DrawBuffered(def.ArrowGlowRenderableObject,
                    1, 180, Arrow2Pos, 0, c, true);
            }
            else
            {
                renderer.DrawBuffered(def.ArrowRenderableObject,
                    1, 180, Arrow2Pos, 0, c, true);
            }

            // Scales the highlight to one text row. With a row height of 30 and an object 60 high,
            // the scale is 0.5.
            Vector2 selectedScale = new Vector2(1, textHeight
                / def.SelectedRenderableObject.Size.Y);
            // Centre of the selected row. With index 2 and row height 30, that is 75 below
            // MapListPos.
            Vector2 selectedPosition = MapListPos + new Vector2(0,
                selectedIndex * textHeight + (textHeight / 2));
            // Depth 1 puts the highlight behind the text at 0 and in front of the background at 2.
            renderer.DrawBuffered(def.SelectedRenderableObject,
                selectedScale, 0, selectedPosition, 1, c, true);

            // The background uses Color.White, not the fading colour; it opens and closes through
            // backgroundSize instead.
            renderer.DrawBuffered(def.BackgroundRenderableObject,
                backgroundSize.Value, 0, Game.ScreenCentre, 2, Color.White, true);
        }
    }
}
