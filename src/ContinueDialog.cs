/*
 * A four-button campaign menu (continue, new, load, back) that opens with a timed grow-and-fade
 * animation, records the choice, then plays a closing animation. Activate must run before Update
 * or Draw, because it creates the two animations both methods read. Update advances the animations
 * and polls buttons only while open. A press stores the choice in State and starts Close, and
 * Closed turns true once both closing animations finish.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace NextWar
{
    class ContinueDialog
    {
        public enum States
        {
            Continue,
            New,
            Load,
            Back
        }

        /// <summary>
        /// All four buttons share this depth value, while Draw passes 10 for the background and 11
        /// for the title.
        /// </summary>
        private const int ButtonZ = 0;

        private Renderer renderer;
        private SoundManager soundManager;
        private InputManager inputManager;
        private ContinueDialogDefinition def;

        private AnimationFloat contentsAlpha;
        private AnimationVector2 backgroundSize;

        private Button continueButton;
        private Button newCampaignButton;
        private Button loadButton;
        private Button backButton;

        private bool closing;

        /// <summary>
        /// Stays true after the dialog closes, until the next Activate resets it.
        /// </summary>
        public bool Closed { get; private set; }
        public States State { get; set; }

        public ContinueDialog(Renderer renderer, SoundManager soundManager, InputManager inputManager, 
            ContinueDialogDefinition def)
        {
            this.renderer = renderer;
            this.soundManager = soundManager;
            this.inputManager = inputManager;
            this.def = def;

            // The buttons are spaced 75 units apart around the screen centre, at vertical offsets
            // -112.5, -37.5, +37.5 and +112.5.
            continueButton = new Button(renderer, soundManager, inputManager, def.ContinueButton,
                Game.ScreenCentre + new Vector2(0f, -37.5f * 3f), ButtonZ);
            newCampaignButton = new Button(renderer, soundManager, inputManager, def.NewCampaignButton,
                Game.ScreenCentre + new Vector2(0f, -37.5f), ButtonZ);
            loadButton = new Button(renderer, soundManager, inputManager, def.LoadButton,
                Game.ScreenCentre + new Vector2(0f, 37.5f), ButtonZ);
            backButton = new Button(renderer, soundManager, inputManager, def.BackButton,
                Game.ScreenCentre + new Vector2(0f, 37.5f * 3f), ButtonZ);

            // The up and down links form a loop, so pressing up on Continue moves to Back and
            // pressing down on Back returns to Continue.
            continueButton.ButtonUp = backButton;
            continueButton.ButtonDown = newCampaignButton;

            newCampaignButton.ButtonUp = continueButton;
            newCampaignButton.ButtonDown = loadButton;

            loadButton.ButtonUp = newCampaignButton;
            loadButton.ButtonDown = backButton;

            backButton.ButtonUp = loadButton;
            backButton.ButtonDown = continueButton;

            // Focus is set only here in the constructor; Activate leaves it as it is.
            continueButton.HasFocus = true;
        }

        public void Activate()
        {
            closing = false;
            Closed = false;

            // Alpha stays at 0 until time 12, when the background has finished opening, and then
            // rises to 1 by time 20.
            contentsAlpha = new AnimationFloat(new ControlPoint<float>[]
            {
                new ControlPoint<float>(0f, 0, TransitionType.Lerp),
                new ControlPoint<float>(0f, 12, TransitionType.Lerp),
                new ControlPoint<float>(1f, 20, TransitionType.Lerp)
            });

            // The background first widens to full width at 5% height by time 6, then grows to full
            // height by time 12.
            backgroundSize = new AnimationVector2(new ControlPoint<Vector2>[]
            {
                new ControlPoint<Vector2>(new Vector2(0f), 0, TransitionType.Lerp),
                new ControlPoint<Vector2>(new Vector2(1f, 0.05f), 6, TransitionType.Lerp),
                new ControlPoint<Vector2>(new Vector2(1f), 12, TransitionType.Lerp)
            });
        }

        public void Deactivate()
        {
        }

        private void Close()
        {
            closing = true;
            
            // Closing fades the contents out over 5 time units while the background reverses its
            // opening: it collapses to a 5% high strip by 6, then to nothing by 12.
            contentsAlpha = new AnimationFloat(new ControlPoint<float>[]
            {
                new ControlPoint<float>(1f, 0, TransitionType.Lerp),
                new ControlPoint<float>(0f, 5, TransitionType.Lerp)
            });

            backgroundSize = new AnimationVector2(new ControlPoint<Vector2>[]
            {
                new ControlPoint<Vector2>(new Vector2(1f), 0, TransitionType.Lerp),
                new ControlPoint<Vector2>(new Vector2(1f, 0.05f), 6, TransitionType.Lerp),
                new ControlPoint<Vector2>(new Vector2(0f), 12, TransitionType.Lerp)
            });
        }

        public void Update()
        {
            contentsAlpha.Update();
            backgroundSize.Update();

            if (closing)
            {
                // Both animations must report Finished before Closed is set, so State is already
                // final by the time Closed turns true.
                if (contentsAlpha.Finished && backgroundSize.Finished)
                {
                    Closed = true;
                }
            }
            else
            {
                continueButton.Update();
                newCampaignButton.Update();
                loadButton.Update();
                backButton.Update();

                // The checks run in this order, so if several buttons report pressed in one
                // update, the earlier one wins.
                if (continueButton.IsPressed)
                {
                    State = States.Continue;
                    Close();
                }
                else if (newCampaignButton.IsPressed)
                {
                    State = States.New;
                    Close();
                }
                else if (loadButton.IsPressed)
                {
                    State = States.Load;
                    Close();
                }
                else if (backButton.IsPressed || inputManager.IsPressed(Buttons.B) || inputManager.IsPressed(Buttons.Back))
                {
                    State = States.Back;
                    Close();
                }
            }
        }

        /// <summary>
        /// Draw does not check closing, so the buttons and title fade out with contentsAlpha while
        /// the dialog closes.
        /// </summary>
        public void Draw()
        {
            continueButton.Draw(contentsAlpha.Value);
            newCampaignButton.Draw(contentsAlpha.Value);
            loadButton.Draw(contentsAlpha.Value);
            backButton.Draw(contentsAlpha.Value);

            renderer.DrawBuffered(def.BackgroundRenderableObject, backgroundSize.Value, 0f, Game.ScreenCentre, 
                10, Color.White, true);

            // The title sits at a fixed (640, 100), not relative to Game.ScreenCentre like the
            // buttons and background.
            renderer.DrawTextBuffered(def.TitleFont, "Campaign", new Vector2(640f, 100f),
                new Color(Color.White, contentsAlpha.Value), HTextAlignment.Centre,
                VTextAlignment.Centre, 11, true);
        }
    }
}
