/*
 * Runs the options menu. It has nine rows: six sliders with values from 0 to 20, then Default,
 * Confirm and Back. A yes/no prompt confirms a reset or the discarding of changes. Activate
 * restarts the opening animation and takes a snapshot of Game.Options as origOptions. Update runs
 * once per tick. It moves the focus, changes values, writes each change straight to Game.Options
 * and drives the prompt. Leaving without saving restores the snapshot. Close starts the reverse
 * animation, and Closed turns true only when both animations have finished. Draw renders rows,
 * sliders, arrows, the prompt and the scaled background from the same state.
 */
using System;
using System.Xml.Serialization;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace NextWar
{
	class OptionsScreen
	{
		/// <summary>
		/// None means normal row navigation. Default and Back mean the yes/no prompt is shown, and
		/// they select which action A carries out on Yes.
		/// </summary>
		private enum ConfirmStates
		{
			None,
			Default,
			Back
		}

		/// <summary>
		/// Tick intervals checked with Game.TicksSince. A held direction therefore repeats every 15
		/// ticks instead of every tick.
		/// </summary>
		private const int TransferFocusDelay = 15;
		private const int ChangeOptionDelay = 15;

		private Renderer renderer;
		private SoundManager soundManager;
		private InputManager inputManager;

		private OptionsScreenDefinition def;
		private AnimationFloat contentsAlpha;
		private AnimationVector2 backgroundSize;

		private Options options;
		private Options origOptions;

		private ConfirmStates confirmState = ConfirmStates.None;

		public bool Closed { get; private set; }
		private bool closing = false;

		/// <summary>
		/// Rows 0 to 5 are sliders, 6 is Default, 7 is Confirm and 8 is Back. confirmIndex true
		/// means Yes is highlighted and false means No.
		/// </summary>
		private int selectedIndex = 0;
		private bool confirmIndex = false;

		private OnScreenInstruction selectInstruction = new OnScreenInstruction(Buttons.A, "Select");
		private OnScreenInstruction backInstruction = new OnScreenInstruction(Buttons.B, "Back");

		/// <summary>
		/// Game.TickCount values from the last focus move and the last accepted value change, used
		/// to throttle repeats.
		/// </summary>
		private int transferFocusTime;
		private int changeOptionTime;

		/// <summary>
		/// Vertical positions of the nine rows, indexed by selectedIndex. The larger step from 415
		/// to 465 separates the sliders from the action rows.
		/// </summary>
		float[] textPos = new float[] { 255, 287, 319, 351, 383, 415, 465, 495, 525 };

		public OptionsScreen(Renderer renderer, SoundManager soundManager, InputManager inputManager, OptionsScreenDefinition def)
		{
			this.renderer = renderer;
			this.soundManager = soundManager;
			this.inputManager = inputManager;

			this.def = def;

			options = Game.Options;
			Game.OnScreenInstructions.Add(selectInstruction);
			Game.OnScreenInstructions.Add(backInstruction);
		}

		public void Activate()
		{
			closing = false;
			Closed = false;
			
			// The text stays at alpha 0 until control point 12, which is when the background
			// reaches full size. It then fades in by 20. The background opens to full width and 5%
			// height by 6, then to full height by 12.
			contentsAlpha = new AnimationFloat(
				new ControlPoint<float>(0, 0),
				new ControlPoint<float>(0, 12),
				new ControlPoint<float>(1, 20));

			backgroundSize = new AnimationVector2(
				new ControlPoint<Vector2>(new Vector2(0, 0), 0),
				new ControlPoint<Vector2>(new Vector2(1, 0.05f), 6),
				new ControlPoint<Vector2>(new Vector2(1, 1), 12));
			
			options = Game.Options;
			// origOptions is the baseline that Equals compares against to decide whether Back must
			// ask first, and it is written back when changes are discarded.
			origOptions = Game.Options;
		}

		public void Deactivate()
		{
		}

		/// <summary>
		/// Hides both prompts and plays the opening animation in reverse: the text fades out by 5
		/// and the background collapses in height, then width, by 12.
		/// </summary>
		private void Close()
		{
			closing = true;

			selectInstruction.Enabled = false;
			backInstruction.Enabled = false;

			contentsAlpha = new AnimationFloat(new ControlPoint<float>(1, 0), new ControlPoint<float>(0, 5));
			backgroundSize = new AnimationVector2(new ControlPoint<Vector2>(new Vector2(1, 1), 0), new ControlPoint<Vector2>(new Vector2(1, 0.05f), 6), new ControlPoint<Vector2>(new Vector2(0, 0), 12));
		}

		public void Update()
		{
			// Both animations advance on every call, including during closing and while the prompt
			// is open.
			contentsAlpha.Update();
			backgroundSize.Update();

			if (closing)
			{
				if (contentsAlpha.Finished && backgroundSize.Finished)
				{
					Closed = true;
					return;
				}
			}
			else
			{
				if (confirmState == ConfirmStates.None)
				{
					// The Back prompt appears only after the opening animation has finished.
					if (contentsAlpha.Finished && backgroundSize.Finished)
						backInstruction.Enabled = true;

					if (Game.TicksSince(transferFocusTime) >= TransferFocusDelay)
					{
						// Because && binds tighter than ||, this means: stick past 0.5 together
						// with LeftThumbstickUp held, or DPadUp alone. Resetting transferFocusTime
						// throttles held input.
						if (inputManager.ThumbSticks.Left.Y > 0.5f && inputManager.IsButtonDown(Buttons.LeftThumbstickUp) || inputManager.IsButtonDown(Buttons.DPadUp))
						{
							selectedIndex -= 1;
							transferFocusTime = Game.TickCount;
						}
						else if (inputManager.ThumbSticks.Left.Y < -0.5f && inputManager.IsButtonDown(Buttons.LeftThumbstickDown) || inputManager.IsButtonDown(Buttons.DPadDown))
						{
							selectedIndex += 1;
							transferFocusTime = Game.TickCount;
						}
					}

					// Wraps across all nine rows: up from 0 gives -1, which becomes 8, and down
					// from 8 gives 9, which becomes 0.
					while (selectedIndex < 0)
						selectedIndex += 9;
					while (selectedIndex >= 9)
						selectedIndex -= 9;

					// A does nothing on rows 0 to 5, so the Select prompt shows only on Default,
					// Confirm and Back.
					selectInstruction.Enabled = selectedIndex > 5;

					// With no changes, B closes at once. Otherwise it opens the Back prompt, the
					// same as pressing A on row 8.
					if (inputManager.IsPressed(Buttons.B))
					{
						if (!options.Equals(origOptions))
							confirmState = ConfirmStates.Back;
						else
							Close();
					}
					if (inputManager.IsPressed(Buttons.A))
					{
						if (selectedIndex == 6)	// Default
							confirmState = ConfirmStates.Default;
						else if (selectedIndex == 7)
						{
							// Confirm keeps the live values, saves them and closes without a
							// prompt.
							Game.Options = options;
							Game.SaveOptions();
							Close();
						}
						else if (selectedIndex == 8)
						{
							if (!options.Equals(origOptions))
								confirmState = ConfirmStates.Back;
							else
								Close();
						}
					}

					// Rows 6 to 8 match no case in the switch below, so left and right change
					// nothing there, but Game.Options is still reassigned.
					if (Game.TicksSince(changeOptionTime) >= ChangeOptionDelay)
					{
						int dir = 0;
						if (inputManager.ThumbSticks.Left.X < -0.5f && inputManager.IsButtonDown(Buttons.LeftThumbstickLeft) || inputManager.IsButtonDown(Buttons.DPadLeft))
							dir = -1;
						else if (inputManager.ThumbSticks.Left.X > 0.5f && inputManager.IsButtonDown(Buttons.LeftThumbstickRight) || inputManager.IsButtonDown(Buttons.DPadRight))
							dir = 1;

						if (dir != 0)
						{
							switch (selectedIndex)
							{
								// The value changes first and is clamped afterwards. The timer
								// restarts only if the new value is within 0 to 20. For example,
								// pressing right at 20 gives 21, the check fails, and the value is
								// clamped back to 20 without restarting the throttle.
								case 0: options.CameraSensitivity += dir;
									if (options.CameraSensitivity >= 0 && options.CameraSensitivity <= 20)
										changeOptionTime = Game.TickCount;
									options.CameraSensitivity = GameMath.Clamp(options.CameraSensitivity, 0, 20);
									break;
								case 1: options.Brightness += dir;
									if (options.Brightness >= 0 && options.Brightness <= 20)
										changeOptionTime = Game.TickCount;
									options.Brightness = GameMath.Clamp(options.Brightness, 0, 20);
									break;
								case 2: options.Contrast += dir;
									if (options.Contrast >= 0 && options.Contrast <= 20)
										changeOptionTime = Game.TickCount;
									options.Contrast = GameMath.Clamp(options.Contrast, 0, 20);
									break;
								case 3: options.MusicVolume += dir; 
									if (options.MusicVolume >= 0 && options.MusicVolume <= 20)
										changeOptionTime = Game.TickCount;
									options.MusicVolume = GameMath.Clamp(options.MusicVolume, 0, 20);
									break;
								case 4: options.SFXVolume += dir; 
									if (options.SFXVolume >= 0 && options.SFXVolume <= 20)
										changeOptionTime = Game.TickCount;
									options.SFXVolume = GameMath.Clamp(options.SFXVolume, 0, 20);
									break;
								case 5: options.RenderScale += dir; 
									if (options.RenderScale >= 0 && options.RenderScale <= 20)
										changeOptionTime = Game.TickCount;
									options.RenderScale = GameMath.Clamp(options.RenderScale, 0, 20);
									break;
							}

							// Changes apply immediately to Game.Options while the menu is open.
							// Discarding changes later restores origOptions.
							Game.Options = options;
						}
					}
				}
				else
				{
					// The Select prompt stays on during the yes/no prompt, whatever row is
					// focused.
					selectInstruction.Enabled = true;
					if (Game.TicksSince(changeOptionTime) >= ChangeOptionDelay)
					{
						// The left stick moves the choice: left is accepted only when No is
						// highlighted, and right only when Yes is highlighted.
						if (!confirmIndex && inputManager.ThumbSticks.Left.X < -0.5f && inputManager.IsButtonDown(Buttons.LeftThumbstickLeft) ||
							confirmIndex && inputManager.ThumbSticks.Left.X > 0.5f && inputManager.IsButtonDown(Buttons.LeftThumbstickRight))
						{
							confirmIndex = !confirmIndex;
							changeOptionTime = Game.TickCount;
						}
					}

					// B closes the prompt with no action, and return skips the A handling for this
					// tick.
					if (inputManager.IsPressed(Buttons.B))
					{
						confirmState = ConfirmStates.None;
						return;
					}
					if (inputManager.IsPressed(Buttons.A))
					{
						switch (confirmState)
						{
							case ConfirmStates.Default:
								if (confirmIndex)
								{
									// The reset sets all six values to 10, the middle of 0 to 20,
									// and applies them live. They are not saved and origOptions is
									// unchanged, so leaving afterwards still counts as a change.
									options = new Options();
									options.Brightness = 10;
									options.Contrast = 10;
									options.CameraSensitivity = 10;
									options.MusicVolume = 10;
									options.SFXVolume = 10;
									options.RenderScale = 10;

									Game.Options = options;
								}
								break;
							case ConfirmStates.Back:
								if (confirmIndex)
								{
									// Writing back the snapshot undoes the live edits before
									// closing.
									Game.Options = origOptions;
									Close();
								}
								break;
						}
						// Any A press closes the prompt, whether Yes or No is chosen. confirmIndex
						// is not reset, so the next prompt opens on the last choice.
						confirmState = ConfirmStates.None;
					}
				}
			}
		}

		public void Draw()
		{
			Color contentsColour = new Color(Color.White, contentsAlpha.Value);
			// Rows without focus are drawn light grey at 75% of the current text alpha.
			Color greyColour = new Color(Color.LightGray, contentsAlpha.Value * 0.75f);

			renderer.DrawTextBuffered(def.HeadingFont, "Options", new Vector2(412, 182), contentsColour, HTextAlignment.Left, VTextAlignment.Top, 0, true);

			renderer.DrawTextBuffered(def.TextFont, "Camera Sensitivity", new Vector2(439, textPos[0]), selectedIndex == 0 ? contentsColour : greyColour, HTextAlignment.Left, VTextAlignment.Centre, 0, true);
			// Each slider draws value+1 rectangles 10 px apart, starting at x=663. A value of 0
			// shows one rectangle, and 20 shows 21 rectangles ending at x=863.
			for (int i = 0; i < options.CameraSensitivity + 1; ++i)
				renderer.DrawBuffered(def.RectangleRenderableObject, 1, 0, new Vector2(663 + i * 10, textPos[0]), 0, selectedIndex == 0 ? contentsColour : greyColour, true);

			renderer.DrawTextBuffered(def.TextFont, "Brightness", new Vector2(439, textPos[1]), selectedIndex == 1 ? contentsColour : greyColour, HTextAlignment.Left, VTextAlignment.Centre, 0, true);
			for (int i = 0; i < options.Brightness + 1; ++i)
				renderer.DrawBuffered(def.RectangleRenderableObject, 1, 0, new Vector2(663 + i * 10, textPos[1]), 0, selectedIndex == 1 ? contentsColour : greyColour, true);

			renderer.DrawTextBuffered(def.TextFont, "Contrast", new Vector2(439, textPos[2]), selectedIndex == 2 ? contentsColour : greyColour, HTextAlignment.Left, VTextAlignment.Centre, 0, true);
			for (int i = 0; i < options.Contrast + 1; ++i)
				renderer.DrawBuffered(def.RectangleRenderableObject, 1, 0, new Vector2(663 + i * 10, textPos[2]), 0, selectedIndex == 2 ? contentsColour : greyColour, true);

			renderer.DrawTextBuffered(def.TextFont, "Music Volume", new Vector2(439, textPos[3]), selectedIndex == 3 ? contentsColour : greyColour, HTextAlignment.Left, VTextAlignment.Centre, 0, true);
			for (int i = 0; i < options.MusicVolume + 1; ++i)
				renderer.DrawBuffered(def.RectangleRenderableObject, 1, 0, new Vector2(663 + i * 10, textPos[3]), 0, selectedIndex == 3 ? contentsColour : greyColour, true);

			renderer.DrawTextBuffered(def.TextFont, "SFX Volume", new Vector2(439, textPos[4]), selectedIndex == 4 ? contentsColour : greyColour, HTextAlignment.Left, VTextAlignment.Centre, 0, true);
			for (int i = 0; i < options.SFXVolume + 1; ++i)
				renderer.DrawBuffered(def.RectangleRenderableObject, 1, 0, new Vector2(663 + i * 10, textPos[4]), 0, selectedIndex == 4 ? contentsColour : greyColour, true);

			renderer.DrawTextBuffered(def.TextFont, "Render Scale", new Vector2(439, textPos[5]), selectedIndex == 5 ? contentsColour : greyColour, HTextAlignment.Left, VTextAlignment.Centre, 0, true);
			for (int i = 0; i < options.RenderScale + 1; ++i)
				renderer.DrawBuffered(def.RectangleRenderableObject, 1, 0, new Vector2(663 + i * 10, textPos[5]), 0, selectedIndex == 5 ? contentsColour : greyColour, true);

			renderer.DrawTextBuffered(def.TextFont, "Default", new Vector2(439, textPos[6]), selectedIndex == 6 ? contentsColour : greyColour, HTextAlignment.Left, VTextAlignment.Centre, 0, true);
			renderer.DrawTextBuffered(def.TextFont, "Confirm", new Vector2(439, textPos[7]), selectedIndex == 7 ? contentsColour : greyColour, HTextAlignment.Left, VTextAlignment.Centre, 0, true);
			renderer.DrawTextBuffered(def.TextFont, "Back", new Vector2(439, textPos[8]), selectedIndex == 8 ? contentsColour : greyColour, HTextAlignment.Left, VTextAlignment.Centre, 0, true);

			// On the focused slider, the left arrow (rotated 180) is hidden at 0 and the right
			// arrow is hidden at 20, which marks the clamp limits.
			switch (selectedIndex)
			{
				case 0:
					if (options.CameraSensitivity != 0)
						renderer.DrawBuffered(def.ArrowRenderableObject, 1, 180, new Vector2(645, textPos[0]), 0, contentsColour, true);
					if (options.CameraSensitivity != 20)
						renderer.DrawBuffered(def.ArrowRenderableObject, 1, 0, new Vector2(880, textPos[0]), 0, contentsColour, true);
					break;
				case 1:
					if (options.Brightness != 0)
						renderer.DrawBuffered(def.ArrowRenderableObject, 1, 180, new Vector2(645, textPos[1]), 0, contentsColour, true);
					if (options.Brightness != 20)
						renderer.DrawBuffered(def.ArrowRenderableObject, 1, 0, new Vector2(880, textPos[1]), 0, contentsColour, true);
					break;
				case 2:
					if (options.Contrast != 0)
						renderer.DrawBuffered(def.ArrowRenderableObject, 1, 180, new Vector2(645, textPos[2]), 0, contentsColour, true);
					if (options.Contrast != 20)
						renderer.DrawBuffered(def.ArrowRenderableObject, 1, 0, new Vector2(880, textPos[2]), 0, contentsColour, true);
					break;
				case 3:
					if (options.MusicVolume != 0)
						renderer.DrawBuffered(def.ArrowRenderableObject, 1, 180, new Vector2(645, textPos[3]), 0, contentsColour, true);
					if (options.MusicVolume != 20)
						renderer.DrawBuffered(def.ArrowRenderableObject, 1, 0, new Vector2(880, textPos[3]), 0, contentsColour, true);
					break;
				case 4:
					if (options.SFXVolume != 0)
						renderer.DrawBuffered(def.ArrowRenderableObject, 1, 180, new Vector2(645, textPos[4]), 0, contentsColour, true);
					if (options.SFXVolume != 20)
						renderer.DrawBuffered(def.ArrowRenderableObject, 1, 0, new Vector2(880, textPos[4]), 0, contentsColour, true);
					break;
				case 5:
					if (options.RenderScale != 0)
						renderer.DrawBuffered(def.ArrowRenderableObject, 1, 180, new Vector2(645, textPos[5]), 0, contentsColour, true);
					if (options.RenderScale != 20)
						renderer.DrawBuffered(def.ArrowRenderableObject, 1, 0, new Vector2(880, textPos[5]), 0, contentsColour, true);
					break;
			}
			// The focus arrow sits left of the row text at x=421, and selectedIndex is always a
			// valid index into textPos.
			renderer.DrawBuffered(def.ArrowRenderableObject, 1, 0, new Vector2(421, textPos[selectedIndex]), 0, contentsColour, true);

			switch (confirmState)
			{
				case ConfirmStates.Default:
					// The prompt message is centred at (720, 475), above the Yes and No options at
					// y=520. An arrow at x=653 or x=735 marks the current choice.
					renderer.DrawTextBuffered(def.TextFont, "This will reset all values to default.\nAre you sure?", new Vector2(430 + 290, 455 + 20), contentsColour, HTextAlignment.Centre, VTextAlignment.Centre, 0, true);
					break;
				case ConfirmStates.Back:
					renderer.DrawTextBuffered(def.TextFont, "You will lose all changes made here.\nAre you sure?", new Vector2(430 + 290, 455 + 20), contentsColour, HTextAlignment.Centre, VTextAlignment.Centre, 0, true);
					break;
			}
			if (confirmState != ConfirmStates.None)
			{
				renderer.DrawTextBuffered(def.TextFont, "Yes", new Vector2(680, 520), confirmIndex ? contentsColour : greyColour, HTextAlignment.Centre, VTextAlignment.Centre, 0, true);
				renderer.DrawTextBuffered(def.TextFont, "No", new Vector2(760, 520), !confirmIndex ? contentsColour : greyColour, HTextAlignment.Centre, VTextAlignment.Centre, 0, true);
				Vector2 arrowPos = confirmIndex ? new Vector2(653, 520) : new Vector2(735, 520);
				renderer.DrawBuffered(def.ArrowRenderableObject, 1, 0, arrowPos, 0, contentsColour, true);
			}

			// The background scale comes from backgroundSize, so it follows the opening and
			// closing animation. It is drawn in full white, not faded with the text.
			renderer.DrawBuffered(def.BackgroundRenderableObject, backgroundSize.Value, 0, Game.ScreenCentre, 2, Color.White, true);
		}
	}
}
