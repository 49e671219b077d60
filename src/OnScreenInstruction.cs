/*
 * Shows a controller-button prompt with a text label. The prompt grows and fades in when Enabled
 * turns on, and shrinks and fades out when it turns off. Update must be called every tick. It
 * compares Enabled with the value it saw on the previous tick, replaces both animations with fresh
 * two-point curves on a change, then advances them. Draw reads the current animation values, picks
 * the icon for the button and scales the label with the same size factor.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace NextWar
{
    public class OnScreenInstruction
    {
        /// <summary>
        /// Time of the second control point in each transition curve, which is the length of every
        /// grow, shrink and fade.
        /// </summary>
        const int TransitionTime = 5;

        public bool Enabled { get; set; }
        public Buttons Button { get; set; }
        public string Text { get; set; }
        /// <summary>
        /// These start with no control points. They stay in use until Enabled first differs from
        /// prevEnabled.
        /// </summary>
        AnimationFloat sizeAnimation = new AnimationFloat(null);
        AnimationFloat alphaAnimation = new AnimationFloat(null);
        bool prevEnabled;
        /// <summary>
        /// Translucent white, with an alpha of 64 out of 255.
        /// </summary>
        public static Color DisabledColor = new Color(255, 255, 255, 64);

        /// <summary>
        /// Leaves every property at its default: Enabled false, the default button, and null Text.
        /// </summary>
        public OnScreenInstruction()
        {

        }

        public OnScreenInstruction(Buttons button, string text)
        {
            Enabled = false;
            Button = button;
            Text = text;
        }

        public void Update()
        {
            // Restarting only on a change lets a transition play through. Rebuilding the curves
            // every tick would hold them at their first point.
            if (prevEnabled != Enabled)
            {
                if (Enabled)
                {
                    // Enabling grows the size from 0.2 to 1 and the alpha from 0 to 1 over
                    // TransitionTime.
                    sizeAnimation = new AnimationFloat(new ControlPoint<float>[]
                    {
                        new ControlPoint<float>(0.2f, 0, TransitionType.Lerp),
                        new ControlPoint<float>(1, TransitionTime, TransitionType.Lerp)
                    });
                    alphaAnimation = new AnimationFloat(new ControlPoint<float>[]
                    {
                        new ControlPoint<float>(0, 0, TransitionType.Lerp),
                        new ControlPoint<float>(1, TransitionTime, TransitionType.Lerp)
                    });
                }
                else
                {
                    // Disabling runs the reverse curves, shrinking to 0.2 and fading to 0.
                    sizeAnimation = new AnimationFloat(new ControlPoint<float>[]
                    {
                        new ControlPoint<float>(1, 0, TransitionType.Lerp),
                        new ControlPoint<float>(0.2f, TransitionTime, TransitionType.Lerp)
                    });
                    alphaAnimation = new AnimationFloat(new ControlPoint<float>[]
                    {
                        new ControlPoint<float>(1, 0, TransitionType.Lerp),
                        new ControlPoint<float>(0, TransitionTime, TransitionType.Lerp)
                    });
                }
            }
            // Stored after the comparison, so the next tick sees this tick's state.
            prevEnabled = Enabled;
            sizeAnimation.Update();
            alphaAnimation.Update();
        }

        public void Draw(Renderer renderer, Vector2 imagePos, Vector2 textOffset, HTextAlignment hTextAlign)
        {
            // Draws at depth 0.
            Draw(renderer, imagePos, textOffset, hTextAlign, 0);
        }

        public void Draw(Renderer renderer, Vector2 imagePos, Vector2 textOffset, HTextAlignment hTextAlign, int z)
        {
            // A disabled prompt is still drawn while it fades out. It is skipped only once its
            // alpha reaches 0.
            if (!Enabled && alphaAnimation.Value == 0)
            {
                return;
            }
            // White with the animated alpha, shared by the icon and the label so both fade
            // together.
            var color = new Color(Color.White, alphaAnimation.Value);
            var size = sizeAnimation.Value;

            // Buttons with no case here draw no icon, but the label is still drawn.
            switch (Button)
            {
                case Buttons.A:
                    renderer.DrawBuffered(Game.GameData.AButtonRenderableObject, size, 0, imagePos, z, color, true);
                    break;
                case Buttons.B:
                    renderer.DrawBuffered(Game.GameData.BButtonRenderableObject, size, 0, imagePos, z, color, true);
                    break;
                case Buttons.X:
                    renderer.DrawBuffered(Game.GameData.XButtonRenderableObject, size, 0, imagePos, z, color, true);
                    break;
                case Buttons.Y:
                    renderer.DrawBuffered(Game.GameData.YButtonRenderableObject, size, 0, imagePos, z, color, true);
                    break;

                case Buttons.Start:
                    renderer.DrawBuffered(Game.GameData.StartButtonRenderableObject, size, 0, imagePos, z, color, true);
                    break;
                case Buttons.Back:
                    renderer.DrawBuffered(Game.GameData.BackButtonRenderableObject, size, 0, imagePos, z, color, true);
                    break;

                case Buttons.LeftShoulder:
                    renderer.DrawBuffered(Game.GameData.LBumperRenderableObject, size, 0, imagePos, z, color, true);
                    break;
                case Buttons.RightShoulder:
                    renderer.DrawBuffered(Game.GameData.RBumperRenderableObject, size, 0, imagePos, z, color, true);
                    break;

                case Buttons.DPadUp:
                    renderer.DrawBuffered(Game.GameData.DPadUpRenderableObject, size, 0, imagePos, z, color, true);
                    break;
                case Buttons.DPadRight:
                    // Right, down and left reuse the up icon, rotated by 90, 180 and 270.
                    renderer.DrawBuffered(Game.GameData.DPadUpRenderableObject, size, 90, imagePos, z, color, true);
                    break;
                case Buttons.DPadDown:
                    renderer.DrawBuffered(Game.GameData.DPadUpRenderableObject, size, 180, imagePos, z, color, true);
                    break;
                case Buttons.DPadLeft:
                    renderer.DrawBuffered(Game.GameData.DPadUpRenderableObject, size, 270, imagePos, z, color, true);
                    break;
            }

            // The label is drawn at three quarters of the icon's animated size, vertically centred
            // on imagePos plus textOffset.
            renderer.DrawTextBuffered(Game.GameData.OnScreenInstructionFont, Text, new Vector2(0.75f) * size, imagePos + textOffset, color, hTextAlign, VTextAlignment.Centre, z, true);
        }
    }
}
