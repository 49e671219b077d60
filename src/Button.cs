using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace NextWar
{
    /// <summary>
    /// Definition of button from newdata XML file.
    /// </summary>
    public class ButtonDefinition : INamedDefinition
    {
        /// <summary>
        /// The name of the button.
        /// </summary>
        public String Name
        {
            get;
            set;
        }

        /// <summary>
        /// The name of the renderable object when it does not have focus.
        /// </summary>
        public String RenderableObjectName
        {
            get;
            set;
        }

        /// <summary>
        /// The renderable object when it does not have focus.
        /// </summary>
        public RenderableObject RenderableObject
        {
            get;
            set;
        }

        /// <summary>
        /// The name of the renderable object when it has focus.
        /// </summary>
        public String FocusRenderableObjectName
        {
            get;
            set;
        }

        /// <summary>
        /// The renderable object when it has focus.
        /// </summary>
        public RenderableObject FocusRenderableObject
        {
            get;
            set;
        }

        /// <summary>
        /// The string displayed in the centre of the button.
        /// </summary>
        public String Text
        {
            get;
            set;
        }

        /// <summary>
        /// The name of the font used by the button text.
        /// </summary>
        public String FontName
        {
            get;
            set;
        }

        /// <summary>
        /// The colour of the text.
        /// </summary>
        public Color TextColour
        {
            get;
            set;
        }

        /// <summary>
        /// The scale to apply to the button (both focus and non-focus versions).
        /// </summary>
        public float Scale
        {
            get;
            set;
        }
    }

    /// <summary>
    /// A generic on-scree button.
    /// </summary>
    public class Button
    {
        /// <summary>
        /// Static, so it is shared by all buttons. A focus move anywhere starts the delay for every
        /// button.
        /// </summary>
        public static int TransferFocusTime
        {
            get;
            set;
        }

        private Renderer renderer;
        private SoundManager soundManager;
        private InputManager inputManager;
        private ButtonDefinition def;

        private Vector2 position;
        private int z;
        private AnimationFloat glowAnimation;

        private const int TransferFocusDelay = 15; // In ticks
        private const int LoseFocusAnimTime = 10; // In ticks

        private bool hasFocus;
        public bool HasFocus
        {
            get
            {
                return hasFocus;
            }
            set
            {
                // The glow animation restarts only on a real change, so setting the same value
                // twice does nothing.
                if (hasFocus != value)
                {
                    hasFocus = value;
                    if (!hasFocus)
                    {
                        // On losing focus the glow fades from 1 to 0 over LoseFocusAnimTime ticks.
                        glowAnimation = new AnimationFloat(
                            new ControlPoint<float>(1, 0, TransitionType.Lerp),
                            new ControlPoint<float>(0, LoseFocusAnimTime, TransitionType.Lerp));
                    }
                    else
                    {
                        // null means a steady full glow while focused; see Draw.
                        glowAnimation = null;
                    }
                }
            }
        }

        /// <summary>
        /// Set to Button to shift focus to when DpadUp is pressed.
        /// </summary>
        public Button ButtonUp
        {
            get;
            set;
        }

        /// <summary>
        /// Set to Button to shift focus to when DpadDown is pressed.
        /// </summary>
        public Button ButtonDown
        {
            get;
            set;
        }

        /// <summary>
        /// Constructor for generic Button object.
        /// </summary>
        public Button(Renderer renderer, SoundManager soundManager,
            InputManager inputManager, ButtonDefinition def,
            Vector2 position, int z)
        {
            this.renderer = renderer;
            this.soundManager = soundManager;
            this.inputManager = inputManager;
            this.def = def;

            this.position = position;
            this.z = z;
            // hasFocus is already false here, so no fade is created and the button starts with no
            // glow.
            HasFocus = false;

            // The font is loaded here so it is ready before the first Draw.
            renderer.LoadFont(def.FontName);
        }

        private void TransferFocus(Button b)
        {
            // A null neighbour leaves focus where it is, so edge buttons just keep it.
            if (b != null && HasFocus)
            {
                // The target gains focus and the shared timestamp is reset. That stops the target
                // moving focus on again in the same frame, since its own Update then waits out the
                // delay.
                b.HasFocus = true;
                HasFocus = false;
                TransferFocusTime = Game.TickCount;
            }
        }

        /// <summary>
        /// Update animations, handle changing of focus.
        /// </summary>
        public void Update()
        {
            // Update animation
            if (glowAnimation != null)
            {
                glowAnimation.Update();
            }

            // Handle focus switching
            if (HasFocus
                && Game.TicksSince(TransferFocusTime) >= TransferFocusDelay)
            {
                if ((inputManager.IsButtonDown(Buttons.LeftThumbstickUp))
                    || (inputManager.IsButtonDown(Buttons.DPadUp)))
                {
                    TransferFocus(ButtonUp);
                }
                else if ((inputManager.IsButtonDown(Buttons.LeftThumbstickDown))
                    || (inputManager.IsButtonDown(Buttons.DPadDown)))
                {
                    TransferFocus(ButtonDown);
                }
            }
        }

        /// <summary>
        /// Returns true when button has focus and A is pressed.
        /// </summary>
        public bool IsPressed
        {
            get
            {
                return (HasFocus && inputManager.IsPressed(Buttons.A));
            }
        }

        /// <summary>
        /// Draw the button.
        /// </summary>
        public void Draw()
        {
            Draw(1);
        }

        /// <summary>
        /// Draws the button with some transparency.
        /// </summary>
        public void Draw(float alpha)
        {
            float glowAlpha = 0;
            if (glowAnimation != null)
            {
                glowAlpha = glowAnimation.Value;
            }
            else if (HasFocus)
            {
                glowAlpha = 1;
            }
            // The glow alpha is multiplied by the overall alpha, so a faded-out button shows no
            // glow.
            Color focusColour = new Color(1, 1, 1, glowAlpha * alpha);
            // Higher z is drawn further back. Text is at z, the glow at z+1 and the plain image at
            // z+2, so the glow shows over the plain image.
            renderer.DrawBuffered(def.FocusRenderableObject,
                def.Scale, 0, position, z + 1, focusColour, true);
            renderer.DrawBuffered(def.RenderableObject, def.Scale, 0, position, z + 2,
                new Color(Color.White, alpha), true);
            renderer.DrawTextBuffered(def.FontName, def.Text, position,
                new Color(def.TextColour, alpha), HTextAlignment.Centre, VTextAlignment.Centre, z, true);
        }
    }
}
