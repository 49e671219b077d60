/*
 * A yes/no confirmation popup that animates in, lets the player move between the two options and
 * animates out. Activate creates the opening animations, so it must be called before Update or
 * Draw, which both read them. Update advances the animations each tick and, while open, reads
 * stick input to switch options and A or B to start closing. It sets Closed once the closing
 * animations end, and the caller then reads ConfirmIndex. Draw renders the heading, wrapped
 * message, options and arrow faded by contentsAlpha, and the background scaled by backgroundSize.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace NextWar
{
    //
    // Xml serializable definition
    //
    public class ConfirmDialogDefinition
    {
        /// <summary>
        /// Each asset appears as a name and a loaded object; nothing in this class ties one to the
        /// other, so both must be set.
        /// </summary>
        public string BackgroundRenderableObjectName { get; set; }

        public RenderableObject BackgroundRenderableObject { get; set; }

        public string ArrowRenderableObjectName { get; set; }

        public RenderableObject ArrowRenderableObject { get; set; }

        public string HeadingFont { get; set; }

        public string TextFont { get; set; }
    }

    //
    // Class definition
    //
    class ConfirmDialog
    {
        /// <summary>
        /// Counted in ticks against Game.TicksSince(changeOptionTime): a switch at tick 100 blocks
        /// the next one until tick 115.
        /// </summary>
        const int ChangeOptionDelay = 15;
        private Renderer renderer;
        private SoundManager soundManager;
        private InputManager inputManager;
        private int changeOptionTime;
        private ConfirmDialogDefinition def;
        private AnimationFloat contentsAlpha;

        // Dialog box animation resize factors
        private AnimationVector2 backgroundSize;

        // Options
        private OnScreenInstruction selectInstruction
            = new OnScreenInstruction(Buttons.A, "Select");
        private OnScreenInstruction backInstruction
            = new OnScreenInstruction(Buttons.B, "Cancel");
        private bool closing;

        // Public variables
        public bool Closed { get; private set; }

        /// <summary>
        /// True highlights "Yes" and false "No". It defaults to false and Activate does not reset
        /// it, so an earlier choice carries over.
        /// </summary>
        public bool ConfirmIndex { get; set; }

        //
        // Constructor
        //
        public ConfirmDialog(
            Renderer renderer, SoundManager soundManager, InputManager inputManager,
            ConfirmDialogDefinition def)
        {
            this.renderer = renderer;
            this.soundManager = soundManager;
            this.inputManager = inputManager;
            this.def = def;

            // Load in on screen instructions
            Game.OnScreenInstructions.Add(selectInstruction);
            // The instructions are added in the constructor, and afterwards only their Enabled
            // flags change, in Update and Close.
            Game.OnScreenInstructions.Add(backInstruction);
        }

        //
        // Methods
        //
        public void Activate()
        {
            closing = false;
            Closed = false;

            // The contents stay fully transparent until time 12, when the background reaches full
            // size, then fade in by 20.
            contentsAlpha = new AnimationFloat(
                new ControlPoint<float>(0.0f, 0, TransitionType.Lerp),
                new ControlPoint<float>(0.0f, 12, TransitionType.Lerp),
                new ControlPoint<float>(1.0f, 20, TransitionType.Lerp));

            // The background first stretches to full width as a thin strip at 0.05 height by time
            // 6, then grows to full height by 12.
            backgroundSize = new AnimationVector2(
                new ControlPoint<Vector2>(new Vector2(0.0f, 0.0f), 0, TransitionType.Lerp),
                new ControlPoint<Vector2>(new Vector2(1.0f, 0.05f), 6, TransitionType.Lerp),
                new ControlPoint<Vector2>(new Vector2(1.0f, 1.0f), 12, TransitionType.Lerp));
        }

        public void Deactivate()
        {
        }

        //
        // Special Methods
        //
        private void Close()
        {
            // Setting closing stops Update from reading input and makes it wait for the closing
            // animations instead.
            closing = true;

            // Turn off on screen controls
            selectInstruction.Enabled = false;
            backInstruction.Enabled = false;

            // Dialog box animation
            contentsAlpha = new AnimationFloat(
                new ControlPoint<float>(1.0f, 0, TransitionType.Lerp),
                new ControlPoint<float>(0.0f, 5, TransitionType.Lerp));

            // Explode the text dialog box
            backgroundSize = new AnimationVector2(
                new ControlPoint<Vector2>(new Vector2(1.0f, 1.0f), 0, TransitionType.Lerp),
                new ControlPoint<Vector2>(new Vector2(1.0f, 0.05f), 6, TransitionType.Lerp),
                new ControlPoint<Vector2>(new Vector2(0.0f, 0.0f), 12, TransitionType.Lerp));
        }

        //
        // Drawing and Update Methods
        //
        public void Update()
        {
            // Update animation factors
            contentsAlpha.Update();
            backgroundSize.Update();

            if (closing)
            {
                // Closed only becomes true once both animations have finished, so the contents
                // have faded before the background has fully collapsed.
                if (contentsAlpha.Finished && backgroundSize.Finished)
                {
                    Closed = true;
                }
            }
            else
            {
                // Turn on on screen controls
                selectInstruction.Enabled = true;
                // These are re-enabled every open tick because Close turns them off.
                backInstruction.Enabled = true;

                // Look for left/right movement or selection
                if (Game.TicksSince(changeOptionTime) >= ChangeOptionDelay)
                {
                    // Each branch only moves toward the other option, matching the layout with Yes
                    // on the left: from No, pushing left selects Yes; from Yes, pushing right
                    // selects No. Both the stick past half deflection and the direction button are
                    // needed, and a push toward the current side neither switches nor restarts the
                    // delay.
                    if ((!ConfirmIndex && inputManager.ThumbSticks.Left.X < -0.5f &&
                         inputManager.IsButtonDown(Buttons.LeftThumbstickLeft)) ||
                        (ConfirmIndex && inputManager.ThumbSticks.Left.X > 0.5f &&
                         inputManager.IsButtonDown(Buttons.LeftThumbstickRight)))
                    {
                        ConfirmIndex = !ConfirmIndex;
                        changeOptionTime = Game.TickCount;
                    }
                }

                if (inputManager.IsPressed(Buttons.B))
                {
                    // Cancelling forces No, so a caller reading ConfirmIndex after Closed sees
                    // false; A closes with whichever option is highlighted.
                    ConfirmIndex = false;
                    Close();
                }
                else if (inputManager.IsPressed(Buttons.A))
                {
                    Close();
                }
            }
        }

        /// <summary>
        /// All positions are fixed screen coordinates; the message wraps inside a 350 by 116 box
        /// placed at (650, 360).
        /// </summary>
        public void Draw(string message)
        {
            // Fade in the text
            Color contentsColouration = new Color(Color.White, this.contentsAlpha.Value);
            // The option that is not highlighted is drawn light grey at three quarters of the
            // current fade.
            Color optionNotHighlighted = new Color(Color.LightGray, contentsAlpha.Value * 0.75f);

            // Draw text
            renderer.DrawTextBuffered(def.HeadingFont, "Confirm", new Vector2(459.0f, 252.0f),
                contentsColouration, HTextAlignment.Left, VTextAlignment.Top, 0, true);
            renderer.DrawWordWrappedTextBuffered(def.TextFont, message,
                new Vector2(650.0f, 360.0f), new Vector2(350.0f, 116.0f), contentsColouration,
                HTextAlignment.Left, VTextAlignment.Top, 0, true);

            renderer.DrawTextBuffered(def.TextFont, "Yes", new Vector2(620.0f, 440.0f),
                ConfirmIndex ? contentsColouration : optionNotHighlighted,
                HTextAlignment.Centre, VTextAlignment.Centre, 0, true);
            renderer.DrawTextBuffered(def.TextFont, "No", new Vector2(700.0f, 440.0f),
                !ConfirmIndex ? contentsColouration : optionNotHighlighted, 
                HTextAlignment.Centre, VTextAlignment.Centre, 0, true);

            // Draw arrow
            Vector2 arrowPosition =
                ConfirmIndex ? new Vector2(593.0f, 440.0f) : new Vector2(675.0f, 440.0f);
            // The arrow sits just left of the highlighted option: x 593 before Yes at 620, or x
            // 675 before No at 700.
            renderer.DrawBuffered(def.ArrowRenderableObject, 1.0f, 0.0f, arrowPosition, 0,
                contentsColouration, true);

            // Draw the popup
            renderer.DrawBuffered(def.BackgroundRenderableObject, this.backgroundSize.Value,
                0.0f, Game.ScreenCentre, 1, Color.White, true
            );
        }
    }
}
