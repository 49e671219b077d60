/*
 * Runs a save-game screen. The player browses save slots through a four-slot window, then writes
 * the current campaign into one slot. Activate must run before Update or Draw, because it loads
 * SaveGames and creates both animations. Update is called once per tick and acts in exactly one
 * state, checked in this order: closing, confirm dialog, message box, browsing. Writing a save to
 * a slot that is already in use first goes through the confirm dialog. Every save attempt then
 * shows the message box, and closing that box starts the close animation. Closed turns true only
 * once that animation finishes. Draw reads the same state to render dialogs, slots and details.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace NextWar
{
	public class SaveScreen
	{
		/// <summary>
		/// Minimum ticks between slot moves, compared with Game.TicksSince; holding a direction
		/// moves one slot every 15 ticks.
		/// </summary>
		private const int TransferFocusDelay = 15;

		private Renderer renderer;
		private SoundManager soundManager;
		private InputManager inputManager;
		/// <summary>
		/// Tick of the last slot move; it gates the next move against TransferFocusDelay.
		/// </summary>
		private int transferFocusTime;
		private SaveScreenDefinition def;
		private GalaxyMapDefinition gm;
		private ConfirmDialog confirmDialog;
		private MessageBox messageBox;

		// In/out animations
		private AnimationFloat contentsAlpha;
		/// <summary>
		/// Activate and Close each replace both animations; Update advances them and reads
		/// Finished.
		/// </summary>
		private AnimationVector2 backgroundSize;
		private bool closing;

		// Save slots
		private int scrollIndex;
		/// <summary>
		/// Ticks of the last left/right move; Draw fades each arrow glow from these.
		/// </summary>
		private int leftArrowHighlightTime;
		private int rightArrowHighlightTime;
		private MapType[] mapTypes;

		// Confirm dialog
		private bool inConfirmDialog;

		// Message box
		private bool inMessageBox;
		/// <summary>
		/// Result of the last SaveToFile; Draw uses it to choose the success or error message.
		/// </summary>
		private bool saveSuccess;

		public bool Closed
		{
			get;
			private set;
		}
		/// <summary>
		/// Slot 0 is the auto-save: it can be viewed but never saved into.
		/// </summary>
		public int SelectedIndex
		{
			get;
			set;
		}
		public SaveGame[] SaveGames
		{
			get;
			set;
		}

		// On-screen instructions
		private OnScreenInstruction selectInstruction = new OnScreenInstruction(Buttons.A, "Select");
		private OnScreenInstruction backInstruction = new OnScreenInstruction(Buttons.B, "Back");

		/// <summary>
		/// The instructions are added to the shared Game.OnScreenInstructions list only here;
		/// afterwards they are only shown or hidden through Enabled.
		/// </summary>
		public SaveScreen(Renderer renderer, SoundManager soundManager, InputManager inputManager, SaveScreenDefinition def, GalaxyMapDefinition galaxyMapDefinition, ConfirmDialogDefinition confirmDialogDefinition, MessageBoxDefinition messageBoxDefinition, MapType[] mapTypes)
		{
			this.renderer = renderer;
			this.soundManager = soundManager;
			this.inputManager = inputManager;
			this.def = def;
			gm = galaxyMapDefinition;
			this.mapTypes = mapTypes;
			confirmDialog = new ConfirmDialog(renderer, soundManager, inputManager, confirmDialogDefinition);
			messageBox = new MessageBox(renderer, soundManager, inputManager, messageBoxDefinition);

			// On-screen instruction
			Game.OnScreenInstructions.Add(selectInstruction);
			Game.OnScreenInstructions.Add(backInstruction);
		}

		/// <summary>
		/// Resets the state flags, restarts the opening animation, reloads the saves and picks the
		/// starting slot.
		/// </summary>
		public void Activate()
		{
			// Setup animations
			closing = false;
			Closed = false;

			// Confirm dialog
			inConfirmDialog = false;

			// Sequence (animation, delay, animation...)
			contentsAlpha = new AnimationFloat(
				new ControlPoint<float>(0.0f, 0, TransitionType.Lerp),
				new ControlPoint<float>(0.0f, 12, TransitionType.Lerp),
				new ControlPoint<float>(1.0f, 20, TransitionType.Lerp));
			// The panel grows as a full-width strip by time 6, then to full height by 12.
			// contentsAlpha holds 0 until 12 and reaches 1 by 20, so text fades in only after the
			// panel is fully open.
			backgroundSize = new AnimationVector2(
				new ControlPoint<Vector2>(new Vector2(0.0f, 0.0f), 0, TransitionType.Lerp),
				new ControlPoint<Vector2>(new Vector2(1.0f, 0.05f), 6, TransitionType.Lerp),
				new ControlPoint<Vector2>(new Vector2(1.0f, 1.0f), 12, TransitionType.Lerp));

			// Saved games
			SaveGames = Game.GetSavedGames(inputManager);

			// Select empty slot, or default to oldest save
			bool emptyFound = false;
			// The search starts at 1 so the auto-save slot is never chosen as a target.
			for (int i = 1; i < SaveGames.Length; ++i)
			{
				if (SaveGames[i] == null)
				{
					SelectedIndex = i;
					emptyFound = true;
					break;
				}
			}
			if (emptyFound == false)
			{
				int oldestIndex = 1;
				for (int i = 1; i < SaveGames.Length; ++i)
				{
					if (SaveGames[i] != null)
					{
						// Keeps the earliest Timestamp. If slots 1 to 3 hold saves and slot 2 is
						// oldest, oldestIndex ends at 2.
						if (SaveGames[oldestIndex] == null || SaveGames[i].Timestamp < SaveGames[oldestIndex].Timestamp)
						{
							oldestIndex = i;
						}
					}
				}
				SelectedIndex = oldestIndex;
			}
		}
		public void Deactivate()
		{
		}

		/// <summary>
		/// Hides both instructions and plays the opening in reverse. Contents fade out by 5, and
		/// the panel shrinks to a strip by 6 and to nothing by 12.
		/// </summary>
		private void Close()
		{
			// Start closing animation
			closing = true;
			selectInstruction.Enabled = false;
			backInstruction.Enabled = false;
			contentsAlpha = new AnimationFloat(
				new ControlPoint<float>(1.0f, 0, TransitionType.Lerp),
				new ControlPoint<float>(0.0f, 5, TransitionType.Lerp));
			backgroundSize = new AnimationVector2(
				new ControlPoint<Vector2>(new Vector2(1.0f, 1.0f), 0, TransitionType.Lerp),
				new ControlPoint<Vector2>(new Vector2(1.0f, 0.05f), 6, TransitionType.Lerp),
				new ControlPoint<Vector2>(new Vector2(0.0f, 0.0f), 12, TransitionType.Lerp));
		}
		/// <summary>
		/// Builds a SaveGame from the current Game state and writes it to SelectedIndex, whether
		/// the slot is empty or confirmed for overwrite.
		/// </summary>
		private void Save()
		{
			// Save the game
			SaveGame s = new SaveGame();
			s.CampaignState = Game.CampaignState;
			s.PlayTime = Game.PlayTime;
			// Activate's oldest-slot search compares this Timestamp, so a fresh save becomes the
			// last pick for overwriting.
			s.Timestamp = DateTime.Now;
			s.LastMission = Game.LastMission;
			// The message box opens whether or not the write succeeded; only the text Draw shows
			// differs.
			saveSuccess = Game.SaveToFile(inputManager, s, SelectedIndex, null);

			// Display message box
			inMessageBox = true;
			messageBox.Activate();
		}

		private bool ScrollLeft()
		{
			// A stick must pass -0.5 on X and report the direction button, so small tilts are
			// ignored; the D-pad works alone.
			return (inputManager.ThumbSticks.Left.X < -0.5f && inputManager.IsButtonDown(Buttons.LeftThumbstickLeft))
				|| inputManager.IsButtonDown(Buttons.DPadLeft);
		}
		private bool ScrollRight()
		{
			return (inputManager.ThumbSticks.Left.X > 0.5f && inputManager.IsButtonDown(Buttons.LeftThumbstickRight))
				|| inputManager.IsButtonDown(Buttons.DPadRight);
		}

		public void Update()
		{
			// Update tweens
			contentsAlpha.Update();
			// The tweens advance every tick in every state, so an opening animation keeps playing
			// behind a dialog.
			backgroundSize.Update();

			if (closing)
			{
				// Wait for animations to finish
				if (contentsAlpha.Finished && backgroundSize.Finished)
				{
					Closed = true;
				}
			}
			else if (inConfirmDialog)
			{
				backInstruction.Enabled = false;
				selectInstruction.Enabled = false;

				// Update confirmation dialog
				confirmDialog.Update();
				// The dialog is deactivated before its ConfirmIndex is read; a true value means
				// the overwrite was accepted.
				if (confirmDialog.Closed == true)
				{
					confirmDialog.Deactivate();
					inConfirmDialog = false;

					// Save
					if (confirmDialog.ConfirmIndex == true)
					{
						// Save opens the message box, so the next ticks run the message-box
						// branch.
						Save();
					}
				}
			}
			else if (inMessageBox)
			{
				backInstruction.Enabled = false;
				selectInstruction.Enabled = false;

				// Update message box
				messageBox.Update();
				if (messageBox.Closed == true)
				{
					messageBox.Deactivate();
					// Closing the message box always closes the screen, after both success and
					// error.
					inMessageBox = false;

					// Close
					Close();
				}
			}
			else
			{
				if (contentsAlpha.Finished && backgroundSize.Finished)
				{
					// Back becomes available only once the opening animation has finished; Select
					// stays off on the auto-save slot.
					backInstruction.Enabled = true;
				}
				selectInstruction.Enabled = (SelectedIndex == 0 ? false : true);

				// Check scroll delay
				if (Game.TicksSince(transferFocusTime) >= TransferFocusDelay)
				{
					// Left wins when both directions are held; a move at either end does nothing
					// and leaves the delay timer unchanged.
					if (ScrollLeft())
					{
						if (SelectedIndex != 0)
						{
							SelectedIndex--;
							transferFocusTime = Game.TickCount;

							leftArrowHighlightTime = Game.TickCount;
						}
					}
					else if (ScrollRight())
					{
						// Slots run from 0 to 9, so Draw reads SaveGames indices up to 9.
						if (SelectedIndex != 9)
						{
							SelectedIndex++;
							transferFocusTime = Game.TickCount;

							rightArrowHighlightTime = Game.TickCount;
						}
					}
				}

				// Move window for selected index
				while (SelectedIndex < scrollIndex)
				{
					scrollIndex--;
				}
				// The window keeps scrollIndex <= SelectedIndex < scrollIndex + 4. From
				// scrollIndex 0, selecting slot 6 steps scrollIndex to 3, which shows slots 3 to
				// 6.
				while (SelectedIndex >= scrollIndex + 4)
				{
					scrollIndex++;
				}

				// Close screen
				if (inputManager.IsPressed(Buttons.B))
				{
					Close();
				}

				// Save
				if (inputManager.IsPressed(Buttons.A))
				{
					// An occupied slot goes through the confirm dialog first; an empty slot saves
					// at once.
					if (SelectedIndex != 0)
					{
						if (SaveGames[SelectedIndex] != null)
						{
							// Show confirmation dialog
							inConfirmDialog = true;
							confirmDialog.Activate();
						}
						else
						{
							Save();
						}
					}
				}
			}
		}
		/// <summary>
		/// Queues buffered draws each frame. Contents use contentsAlpha as their alpha, and the
		/// panel uses backgroundSize as its scale.
		/// </summary>
		public void Draw()
		{
			Color c = new Color(Color.White, contentsAlpha.Value);

			// Draw confirm dialog
			if (inConfirmDialog == true)
			{
				// The dialogs are drawn alongside the slots rather than instead of them, because
				// the rest of Draw always runs.
				confirmDialog.Draw("This will overwrite an existing saved game.\n\nAre you sure?");
			}

			// Draw message box
			if (inMessageBox == true)
			{
				if (saveSuccess == true)
				{
					messageBox.Draw("Save", "Game save successful.");
				}
				else
				{
					messageBox.Draw("Save", "Error saving game.");
				}
			}

			// Base depth: arrows sit at z + 1 with their glows at z, and the panel uses z + 2 in
			// plain White, so it never fades and only scales.
			int z = 10;

			// Render heading
			renderer.DrawTextBuffered(def.HeadingFont,
				"Save",
				new Vector2(310.0f, 158.0f),
				c,
				HTextAlignment.Left,
				VTextAlignment.Top,
				z,
				true);

			// Render left arrow
			int timeSinceLeftArrowHighlight = Game.TicksSince(leftArrowHighlightTime);
			int leftArrowHighlightDuration = GameMath.ToTicks(0.25f);
			// The glow fades linearly over 0.25 s after a move: halfway through, its alpha is 0.5
			// × contentsAlpha.
			Color ca = new Color(c, (1.0f - GameMath.Clamp((float)timeSinceLeftArrowHighlight / (float)leftArrowHighlightDuration, 0.0f, 1.0f)) * contentsAlpha.Value);
			renderer.DrawBuffered(def.ArrowRenderableObject,
				1.0f,
				-90.0f,
				new Vector2(340.0f, 505.0f),
				z + 1,
				c,
				true);
			renderer.DrawBuffered(def.ArrowGlowRenderableObject,
				1.0f,
				-90.0f,
				new Vector2(340.0f, 505.0f),
				z,
				ca,
				true);

			// Render right arrow
			int timeSinceRightArrowHighlight = Game.TicksSince(rightArrowHighlightTime);
			int rightArrowHighlightDuration = GameMath.ToTicks(0.25f);
			Color cb = new Color(c, (1.0f - GameMath.Clamp((float)timeSinceRightArrowHighlight / (float)rightArrowHighlightDuration, 0.0f, 1.0f)) * contentsAlpha.Value);
			renderer.DrawBuffered(def.ArrowRenderableObject,
				1.0f,
				90.0f,
				new Vector2(940.0f, 505.0f),
				z + 1,
				c,
				true);
			renderer.DrawBuffered(def.ArrowGlowRenderableObject,
				1.0f,
				90.0f,
				new Vector2(940.0f, 505.0f),
				z,
				cb,
				true);

			// Render save games
			for (int i = scrollIndex; i < scrollIndex + 4; ++i)
			{
				if (SaveGames[i] != null)
				{
					// Slot columns are 138 apart: the galaxy icon sits at 400, the map preview at
					// 464 and labels at 432. For the third visible slot (offset 2), the label is
					// at x = 708.
					Vector2 p = new Vector2(400.0f + 138.0f * (i - scrollIndex), 505.0f);
					Vector2 q = new Vector2(464.0f + 138.0f * (i - scrollIndex), 505.0f);

					// Render galaxy map
					RenderableObject ro = null;
					Vector2 scale;
					switch (SaveGames[i].CampaignState.CurrentSector)
					{
					case 0: ro = gm.Stage0RenderableObject; break;
					case 1: ro = gm.Stage1RenderableObject; break;
					case 2: ro = gm.Stage2RenderableObject; break;
					case 3: ro = gm.Stage3RenderableObject; break;
					case 4: ro = gm.Stage4RenderableObject; break;
					case 5: ro = gm.Stage5RenderableObject; break;
					case 6: ro = gm.Stage6RenderableObject; break;
					}
					// Dividing 64 by Size fits any sprite into a 64×64 box.
					scale = new Vector2(64.0f, 64.0f) / ro.Size;
					renderer.DrawBuffered(ro,
						scale,
						0.0f,
						p,
						z + 1,
						c,
						true);

					// Render map preview
					foreach (MapType mt in mapTypes)
					{
						// Only the first map whose DisplayName equals LastMission is drawn; with
						// no match, no preview appears.
						if (mt.DisplayName == SaveGames[i].LastMission && mt.PreviewRenderableObject != null)
						{
							scale = new Vector2(64.0f, 64.0f) / mt.PreviewRenderableObject.Size;
							renderer.DrawBuffered(mt.PreviewRenderableObject,
								scale,
								0.0f,
								q,
								z + 1,
								c,
								true);

							break;
						}
					}

					// Auto-save
					if (i == 0)
					{
						renderer.DrawTextBuffered(def.TextFont,
							"AUTO",
							new Vector2(432.0f, 505.0f),
							c,
							HTextAlignment.Centre,
							VTextAlignment.Centre,
							z,
							true);
					}
				}
				else
				{
					// An empty auto-save slot draws nothing at all, not even "EMPTY".
					if (i != 0)
					{
						renderer.DrawTextBuffered(def.TextFont,
							"EMPTY",
							new Vector2(432.0f + 138.0f * (i - scrollIndex), 505.0f),
							c,
							HTextAlignment.Centre,
							VTextAlignment.Centre,
							z,
							true);
					}
				}
			}

			// Render save game info
			if (SaveGames[SelectedIndex] != null)
			{
				SaveGame s = SaveGames[SelectedIndex];
				Vector2 p = new Vector2(419.0f, 335.0f);
				Vector2 q = new Vector2(863.0f, 335.0f);

				// Render galaxy map
				RenderableObject ro = null;
				Vector2 scale;
				switch (s.CampaignState.CurrentSector)
				{
				case 0: ro = gm.Stage0RenderableObject; break;
				case 1: ro = gm.Stage1RenderableObject; break;
				case 2: ro = gm.Stage2RenderableObject; break;
				case 3: ro = gm.Stage3RenderableObject; break;
				case 4: ro = gm.Stage4RenderableObject; break;
				case 5: ro = gm.Stage5RenderableObject; break;
				case 6: ro = gm.Stage6RenderableObject; break;
				}
				scale = new Vector2(192.0f, 192.0f) / ro.Size;
				renderer.DrawBuffered(ro,
					scale,
					0.0f,
					p,
					z,
					c,
					true);

				// Details text
				TimeSpan t = new TimeSpan(0, 0, (int)s.PlayTime.TotalSeconds);
				// Building the TimeSpan from whole seconds drops fractions. A play time of 3723.7
				// s prints as 01:02:03.
				string details = s.LastMission + "\n" + s.Timestamp.ToShortDateString() + "\n\nPlay Time:\n" + t.ToString();
				renderer.DrawTextBuffered(def.TextFont,
					details,
					new Vector2(641.0f, 335.0f),
					c,
					HTextAlignment.Centre,
					VTextAlignment.Centre,
					z,
					true);

				// Map Preview
				foreach (MapType mt in mapTypes)
				{
					if (mt.DisplayName == s.LastMission && mt.PreviewRenderableObject != null)
					{
						scale = new Vector2(192.0f, 192.0f) / mt.PreviewRenderableObject.Size;
						renderer.DrawBuffered(mt.PreviewRenderableObject,
							scale,
							0.0f,
							q,
							z,
							c,
							true);

						break;
					}
				}
			}
			else
			{
				renderer.DrawTextBuffered(def.TextFont,
					"Empty save slot",
					new Vector2(641.0f, 335.0f),
					c,
					HTextAlignment.Centre,
					VTextAlignment.Centre,
					z,
					true);
			}

			// Render selected
			float x = 432.0f + 138.0f * (SelectedIndex - scrollIndex);
			// Uses the same 432 + 138 × offset as the slot labels, so the highlight is centred on
			// the selected slot.
			renderer.DrawBuffered(def.SelectedRenderableObject,
				1.0f,
				0.0f,
				new Vector2(x, 505.0f),
				z,
				c,
				true);

			// Render background
			renderer.DrawBuffered(def.BackgroundRenderableObject,
				backgroundSize.Value,
				0.0f,
				Game.ScreenCentre,
				z + 2,
				Color.White,
				true);
		}
	}
}
