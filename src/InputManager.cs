/*
 * Follows one gamepad, bound to whichever player first holds Start, and turns its raw states into
 * queries for the rest of the game. WaitForStartButton must return true before Update is called,
 * because Update throws until then. Each Update keeps the previous state, reads a new one (or an
 * empty one while the Guide is shown) and records which buttons were just released. IsPressed
 * reports those releases, while the other queries read the current state straight through.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;

namespace NextWar
{
    public class InputManager
    {
        private GameCamera camera;

        private GamePadState prevState;
        private GamePadState state;

        /// <summary>
        /// One flag per button bit: index i stands for the Buttons value 2 to the power i, so the
        /// 31 slots cover bits 0 to 30. A flag is true only for the Update in which that button
        /// went from down to up.
        /// </summary>
        private bool[] buttonPressStatus;

        public bool Initialised { get; private set; }

        public PlayerIndex ActivePlayer { get; set; }

        public bool IsConnected
        {
            get
            {
                // Reads the state from the last Update; before the first Update the state is a
                // default struct, so this reports false.
                return this.state.IsConnected;
            }
        }

        public Vector2 CursorPos { get; set; }

        public InputManager(GameCamera camera)
        {
            this.camera = camera;
            this.CursorPos = Game.ScreenCentre;
            this.buttonPressStatus = new bool[31];
        }

        /// <summary>
        /// Counts doublings from 1 until it reaches the value, so 16 gives 4. The value must be a
        /// single flag bit, because the loop only ends on an exact match.
        /// </summary>
        private int GetIndexFromEnum(Buttons b)
        {
            int i = 0;
            int cur = 1;
            while (cur != (int)b)
            {
                cur *= 2;
                i++;
            }
            return i;
        }

        /// <summary>
        /// Inverse of GetIndexFromEnum: index 4 gives 1 doubled four times, which is 16.
        /// </summary>
        private Buttons GetEnumFromIndex(int i)
        {
            int cur = 1;
            for (int j = 0; j < i; j++)
            {
                cur *= 2;
            }
            return (Buttons)cur;
        }

        public void Update()
        {
            if (!Initialised)
            {
                throw new Exception("Not initialised - call WaitForStartButton first.");
            }

            // Shifting the state before reading a new one is what lets the loop below compare this
            // frame with the last.
            this.prevState = this.state;

            if (Guide.IsVisible)
            {
                // While the Guide is open an empty state is used for both frames, so the game sees
                // no input and a button held as it opens does not read as pressed.
                this.prevState = this.state = new GamePadState();
            }
            else
            {
                this.state = GamePad.GetState(ActivePlayer);
            }

            // Buttons that are currently held keep their flag unchanged. IsPressed also checks
            // that the button is up, so a leftover flag cannot report while the button is down.
            for (int i = 0; i < this.buttonPressStatus.Length; i++)
            {
                if (this.state.IsButtonUp(GetEnumFromIndex(i)))
                {
                    if (this.prevState.IsButtonDown(GetEnumFromIndex(i)))
                    {
                        this.buttonPressStatus[i] = true;
                    }
                    else
                    {
                        this.buttonPressStatus[i] = false;
                    }
                }
            }
        }

        /// <summary>
        /// Clears every release flag, so later IsPressed calls before the next Update see nothing.
        /// </summary>
        public void ResetButtonPressStatus()
        {
            for (int i = 0; i < this.buttonPressStatus.Length; i++)
            {
                this.buttonPressStatus[i] = false;
            }
        }

        /// <summary>
        /// Polls the pad directly rather than through Update, since Update refuses to run until
        /// this has set Initialised.
        /// </summary>
        private bool CheckPressedStartButton(PlayerIndex playerIndex)
        {
            GamePadState startState = GamePad.GetState(playerIndex);
            if (startState.IsButtonDown(Buttons.Start))
            {
                ActivePlayer = playerIndex;
                Initialised = true;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks pads One to Four in that order and binds the first with Start held. Returns false
        /// if none is held, so callers poll it each frame until it succeeds.
        /// </summary>
        public bool WaitForStartButton()
        {
            if (CheckPressedStartButton(PlayerIndex.One))
            {
                return true;
            }
            if (CheckPressedStartButton(PlayerIndex.Two))
            {
                return true;
            }
            if (CheckPressedStartButton(PlayerIndex.Three))
            {
                return true;
            }
            if (CheckPressedStartButton(PlayerIndex.Four))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True only on the frame a button is released, not while it is held: if the button is
        /// pressed in one frame and let go in the next, the Update after the release sets the flag.
        /// </summary>
        public bool IsPressed(Buttons button)
        {
            if (this.buttonPressStatus[GetIndexFromEnum(button)] && this.state.IsButtonUp(button))
            {
                return true;
            }

            return false;
        }

        public bool IsButtonDown(Buttons button)
        {
            return this.state.IsButtonDown(button);
        }

        public bool IsButtonUp(Buttons button)
        {
            return this.state.IsButtonUp(button);
        }

        /// <summary>
        /// Each axis is tested on its own against 0.5, so a diagonal of 0.4 on both axes does not
        /// count even though its length is about 0.57.
        /// </summary>
        public bool IsLeftStickPastDeadZone()
        {
            GamePadThumbSticks sticks = this.ThumbSticks;
            if (Math.Abs(sticks.Left.Y) > 0.5f || Math.Abs(this.ThumbSticks.Left.X) > 0.5f)
            {
                return true;
            }

            return false;
        }

        public bool IsRightStickPastDeadZone()
        {
            GamePadThumbSticks sticks = this.ThumbSticks;
            if (Math.Abs(sticks.Right.Y) > 0.5f || Math.Abs(this.ThumbSticks.Right.X) > 0.5f)
            {
                return true;
            }

            return false;
        }

        public GamePadTriggers Triggers
        {
            get
            {
                return this.state.Triggers;
            }
        }

        public GamePadThumbSticks ThumbSticks
        {
            get
            {
                return this.state.ThumbSticks;
            }
        }
    }
}
