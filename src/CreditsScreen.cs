using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace NextWar
{
    /// <summary>
    /// Described details of the credits from the XML file.
    /// </summary>
    public class CreditsScreenDefinition
    {
        /// <summary>
        /// Name of the font used by the heading.
        /// </summary>
        public string HeadingFont
        {
            get;
            set;
        }

        /// <summary>
        /// Name of the font used by the main text.
        /// </summary>
        public string TextFont
        {
            get;
            set;
        }

        /// <summary>
        /// Name of the font used by the first title.
        /// </summary>
        public string TextFontBig
        {
            get;
            set;
        }

        /// <summary>
        /// The first piece of credit text.
        /// </summary>
        public string CreditsText1
        {
            get;
            set;
        }

        /// <summary>
        /// The second piece of credit text.
        /// </summary>
        public string CreditsText2
        {
            get;
            set;
        }

        /// <summary>
        /// The third piece of credit text.
        /// </summary>
        public string CreditsText3
        {
            get;
            set;
        }

        /// <summary>
        /// Name of the renderable object used as the background.
        /// </summary>
        public String BackgroundRenderableObjectName
        {
            get;
            set;
        }

        /// <summary>
        /// The renderable used as the background.
        /// </summary>
        public RenderableObject BackgroundRenderableObject
        {
            get;
            set;
        }
    }

    class CreditsScreen
    {
        private Renderer renderer;
        private SoundManager soundManager;
        private InputManager inputManager;

        private CreditsScreenDefinition def;

        private AnimationFloat contentsAlpha; // Fade in / out
        private bool closing;

        public bool Closed
        {
            get;
            private set;
        }

        /// <summary>
        /// "Back" button on-screen instruction.
        /// </summary>
        private OnScreenInstruction backInstruction
            = new OnScreenInstruction(Buttons.B, "Back");

        public CreditsScreen(Renderer renderer, SoundManager soundManager,
            InputManager inputManager, CreditsScreenDefinition def)
        {
            this.renderer = renderer;
            this.soundManager = soundManager;
            this.inputManager = inputManager;
            this.def = def;
            Game.OnScreenInstructions.Add(backInstruction);
        }

        public void Activate()
        {
            closing = false;
            Closed = false;
            // Fades in over 60 ticks. Closing uses the same length.
            contentsAlpha = new AnimationFloat(
                new ControlPoint<float>(0, 0, TransitionType.Lerp),
                new ControlPoint<float>(1, 60, TransitionType.Lerp));
        }

        public void Deactivate()
        {
            backInstruction.Enabled = false;
        }

        public void Update()
        {
            contentsAlpha.Update();

            if (closing)
            {
                if (contentsAlpha.Finished)
                {
                    Closed = true;
                }
            }
            else
            {

                // Enabled on every frame while open, including during the fade-in, so B can
                // interrupt the fade-in.
                backInstruction.Enabled = true;

                if (inputManager.IsPressed(Buttons.B))
                {
                    // Fades out from full alpha, even if the fade-in had not finished.
                    contentsAlpha = new AnimationFloat(
                        new ControlPoint<float>(1, 0, TransitionType.Lerp),
                        new ControlPoint<float>(0, 60, TransitionType.Lerp));
                    closing = true;
                    backInstruction.Enabled = false;
                }
            }
        }

        public void Draw()
        {
            // The single alpha is shared by the text and the background, so they fade as one.
            Color colour = new Color(Color.White, contentsAlpha.Value);
            // The heading position is scaled by 1.25, putting it at (80,45).
            Vector2 scale = new Vector2(1.25f, 1.25f);

            renderer.DrawTextBuffered(def.HeadingFont, "Credits",
                new Vector2(64, 36) * scale, colour,
                HTextAlignment.Left, VTextAlignment.Top, 0, true);

            // Centred horizontally on the 1280-wide screen, at x=640.
            renderer.DrawWordWrappedTextBuffered(def.TextFontBig, def.CreditsText1,
				new Vector2(Game.WindowWidth / 2.0f, 275),
                new Vector2(1000, 300), colour,
                HTextAlignment.Centre, VTextAlignment.Centre, 0, true);

            // Two 500-wide columns, centred at x=352 and x=928, one on each side of the screen
            // centre.
            renderer.DrawWordWrappedTextBuffered(def.TextFont, def.CreditsText2,
				new Vector2(352, 475),
                new Vector2(500, 400), colour,
                HTextAlignment.Centre, VTextAlignment.Centre, 0, true);

            renderer.DrawWordWrappedTextBuffered(def.TextFont, def.CreditsText3,
                new Vector2(928, 475),
                new Vector2(500, 400), colour,
                HTextAlignment.Centre, VTextAlignment.Centre, 0, true);

            // Depth 1 keeps the background behind the text, which is drawn at depth 0.
            renderer.DrawBuffered(def.BackgroundRenderableObject,
                1, 0, Game.ScreenCentre, 1, colour, true);
        }
    }
}
