// Stand-in for the Xbox 360 controller: reads the real pad when one is connected, else maps the
// keyboard to the first player's pad (the README lists the keys; Left Shift halves the left
// stick's sideways push, for the directions between the eight arrow-key ones). Tests set
// ReadKeyboard.
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace NextWar
{
    public static class GamePad
    {
        public static Func<KeyboardState> ReadKeyboard = Keyboard.GetState;

        private static readonly Keys[] keys =
        {
            Keys.Space, Keys.Escape, Keys.X, Keys.Y, Keys.Enter, Keys.Back, Keys.Q, Keys.E,
            Keys.T, Keys.G, Keys.F, Keys.H, Keys.LeftControl, Keys.RightControl
        };

        private static readonly Buttons[] buttons =
        {
            Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.Start, Buttons.Back, Buttons.LeftShoulder, Buttons.RightShoulder,
            Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight, Buttons.LeftStick, Buttons.RightStick
        };

        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            GamePadState pad = Microsoft.Xna.Framework.Input.GamePad.GetState(playerIndex);
            // Unlike XNA, which gives every player the pad's own reading, this stub replaces a
            // disconnected first pad with a state built from the keyboard. Other players still get
            // the real reading, even when it is disconnected.
            if (pad.IsConnected || playerIndex != PlayerIndex.One)
            {
                return pad;
            }

            KeyboardState keyboard = ReadKeyboard();
            Buttons pressed = 0;
            for (int i = 0; i < keys.Length; i++)
            {
                if (keyboard.IsKeyDown(keys[i]))
                {
                    pressed |= buttons[i];
                }
            }
            return new GamePadState(
                new GamePadThumbSticks(Axes(keyboard, Keys.Left, Keys.Right, Keys.Down, Keys.Up) * (keyboard.IsKeyDown(Keys.LeftShift) ? new Vector2(0.5f, 1f) : Vector2.One),
                    Axes(keyboard, Keys.J, Keys.L, Keys.K, Keys.I)),
                new GamePadTriggers(keyboard.IsKeyDown(Keys.Z) ? 1f : 0f, keyboard.IsKeyDown(Keys.C) ? 1f : 0f),
                new GamePadButtons(pressed),
                new GamePadDPad(State(keyboard, Keys.T), State(keyboard, Keys.G), State(keyboard, Keys.F), State(keyboard, Keys.H)));
        }

        private static ButtonState State(KeyboardState keyboard, Keys key)
        {
            return keyboard.IsKeyDown(key) ? ButtonState.Pressed : ButtonState.Released;
        }

        private static Vector2 Axes(KeyboardState keyboard, Keys left, Keys right, Keys down, Keys up)
        {
            return new Vector2((keyboard.IsKeyDown(right) ? 1f : 0f) - (keyboard.IsKeyDown(left) ? 1f : 0f),
                (keyboard.IsKeyDown(up) ? 1f : 0f) - (keyboard.IsKeyDown(down) ? 1f : 0f));
        }
    }
}
