/*
 * Drives the pause menu shown during play. Each Update either animates and polls the menu's own
 * buttons or forwards to whichever sub-screen (options, save, load, how-to-play) is active, and
 * Draw follows the same choice. Leaving for a sub-screen plays the closing animation first, and
 * CurrentScreen switches only once the background and title animations finish. When a sub-screen
 * reports Closed, Activate brings the menu back and replays the opening animation. The surrender
 * confirmation and the purchase error box run inside the menu state and take all input while open.
 * The menu's result reaches the caller through ResumeEvent, SurrenderEvent and LoadEvent.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace NextWar
{
	class InGameMenu
	{
		#region Constants
		private const int ButtonSkipTime = 3;
		/// <summary>
		/// Length of the button fade. AnimateClosing keeps the background at full size until this
		/// time, so the buttons finish fading before the panel collapses.
		/// </summary>
		private const int ButtonAnimTime = 60;
		#endregion

		#region Variables

		#region Pointers
		private Renderer renderer;
		private SoundManager soundManager;
		private InputManager inputManager;
		#endregion

		#region Content
		private 	InGameMenuDefinition normalDef;
		private 	InGameMenuDefinition trialDef;
		/// <summary>
		/// Picks the layout by trialMode: trialDef while in trial, normalDef otherwise. Because
		/// trialMode starts true, the constructor always builds from trialDef, and the first Update
		/// swaps to normalDef if the game is not in trial.
		/// </summary>
		private 	InGameMenuDefinition def
		{
			get
			{
				if (!trialMode)
					return normalDef;
				else
					return trialDef;
			}
		}
		private SaveScreen saveScreen;
		private LoadScreen loadScreen;
		private OptionsScreen optionsScreen;
		private ConfirmDialog confirmSurrenderDialog;
		private HowToPlayScreen howToPlayScreen;
		private MessageBox messageBox;
		#endregion

		#region State

		/// <summary>
		/// Starts true so the first Update compares it with Guide.IsTrialMode and rebuilds the
		/// buttons when the two differ.
		/// </summary>
		private bool trialMode = true;
		/// <summary>
		/// While set, the surrender ConfirmDialog receives updates instead of the buttons.
		/// </summary>
		private bool inConfirmDialog;

		public Screen CurrentScreen { get; set; }
		#endregion

		#region Buttons
		private Button saveButton;
		private Button loadButton;
		private Button howToPlayButton;
		private Button optionsButton;
		private Button surrenderButton;
		private Button resumeButton;
		private Button purchaseButton;
		/// <summary>
		/// Sub-screen to switch to once the closing animation ends. It is null while the menu stays
		/// on its own buttons.
		/// </summary>
		private Screen? nextScreen;
		/// <summary>
		/// Per-button visibility, re-rolled every second tick in Update so the buttons flicker in
		/// and out while buttonAnim fades.
		/// </summary>
		private bool drawSaveButton;
		private bool drawLoadButton;
		private bool drawHowToPlayButton;
		private bool drawOptionsButton;
		private bool drawSurrenderButton;
		private bool drawResumeButton;
		private bool drawPurchaseButton;
		#endregion

		#region Animation
		/// <summary>
		/// Scale passed to the background draw. On both open and close it passes through a thin
		/// strip of full width and 5% height.
		/// </summary>
		private AnimationVector2 backgroundSize;
		private AnimationFloat pausedAlpha;
		private AnimationFloat buttonAnim;
		/// <summary>
		/// Set when the menu is leaving entirely (resume or surrender) rather than switching to a
		/// sub-screen. It stops button input and makes Update raise the result event after the
		/// animations end.
		/// </summary>
		private bool closing;
		/// <summary>
		/// Chooses which event the end of the closing animation raises: SurrenderEvent if set,
		/// ResumeEvent otherwise.
		/// </summary>
		private bool surrender;
		/// <summary>
		/// Activate does not clear this flag; only Update clears it, once the message box reports
		/// Closed.
		/// </summary>
		private bool inMessageBox;
		#endregion

		#endregion

		#region Constructor

		/// <summary>
		/// Builds every sub-screen once and reuses it on each visit. Each button is placed at the
		/// screen centre plus its layout offset, with the trial layout because trialMode starts
		/// true.
		/// </summary>
		public InGameMenu(Renderer renderer, SoundManager soundManager,
			InputManager inputManager, InGameMenuDefinition normalDef, InGameMenuDefinition trialDef,
			OptionsScreenDefinition optionsScreenDef,
			GalaxyMapDefinition galaxyMapDefinition,
			LoadScreenDefinition loadScreenDefinition,
			SaveScreenDefinition saveScreenDefinition,
			ConfirmDialogDefinition confirmDialogDefinition,
			MessageBoxDefinition messageBoxDefinition,
			MapType[] mapTypes)
		{
			this.renderer = renderer;
			this.soundManager = soundManager;
			this.inputManager = inputManager;
			this.normalDef = normalDef;
			this.trialDef = trialDef;

			saveScreen = new SaveScreen(renderer, soundManager,
				inputManager, saveScreenDefinition, galaxyMapDefinition,
				confirmDialogDefinition, messageBoxDefinition, mapTypes);
			loadScreen = new LoadScreen(renderer, soundManager,
				inputManager, loadScreenDefinition, galaxyMapDefinition,
				confirmDialogDefinition, mapTypes);
			optionsScreen = new OptionsScreen(renderer, soundManager,
				inputManager, optionsScreenDef);
			confirmSurrenderDialog = new ConfirmDialog(renderer, soundManager,
				inputManager, confirmDialogDefinition);
			howToPlayScreen = new HowToPlayScreen(renderer, soundManager, inputManager);
			messageBox = new MessageBox(renderer, soundManager, inputManager, messageBoxDefinition);

			CurrentScreen = Screen.None;

			saveButton = new Button(renderer, soundManager,
				inputManager, def.SaveButton, Game.ScreenCentre + def.SaveButtonOffset, 10);
			loadButton = new Button(renderer, soundManager,
				inputManager, def.LoadButton, Game.ScreenCentre + def.LoadButtonOffset, 10);
			optionsButton = new Button(renderer, soundManager,
				inputManager, def.OptionsButton, Game.ScreenCentre + def.OptionsButtonOffset, 10);
			surrenderButton = new Button(renderer, soundManager,
				inputManager, def.SurrenderButton, Game.ScreenCentre + def.SurrenderButtonOffset, 10);
			resumeButton = new Button(renderer, soundManager,
				inputManager, def.ResumeButton, Game.ScreenCentre + def.ResumeButtonOffset, 10);
			howToPlayButton = new Button(renderer, soundManager,
				inputManager, def.HowToPlayButton, Game.ScreenCentre + def.HowToPlayButtonOffset, 10);
			purchaseButton = new Button(renderer, soundManager,
				inputManager, def.PurchaseButton, Game.ScreenCentre + def.PurchaseButtonOffset, 10);

			// Focus navigation forms a ring: Save, Load, HowToPlay, Options, Surrender, Resume,
			// Purchase, then back to Save. Pressing up on Save wraps to Purchase, and pressing
			// down on Purchase wraps to Save.
			saveButton.ButtonUp = purchaseButton;
			saveButton.ButtonDown = loadButton;
			
			loadButton.ButtonUp = saveButton;
			loadButton.ButtonDown = howToPlayButton;
			
			howToPlayButton.ButtonUp = loadButton;
			howToPlayButton.ButtonDown = optionsButton;

			optionsButton.ButtonUp = howToPlayButton;
			optionsButton.ButtonDown = surrenderButton;
			
			surrenderButton.ButtonUp = optionsButton;
			surrenderButton.ButtonDown = resumeButton;
			
			resumeButton.ButtonUp = surrenderButton;
			resumeButton.ButtonDown = purchaseButton;

			purchaseButton.ButtonUp = resumeButton;
			purchaseButton.ButtonDown = saveButton;

			// Save starts with focus. The other buttons keep their default focus state.
			saveButton.HasFocus = true;

			// Activate resets state and starts the opening animation, so the menu animates in from
			// the first Update.
			Activate();
		}

		#endregion

		#region Events

		/// <summary>
		/// Raised by Update with the slot index the load screen reports as selected.
		/// </summary>
		public event EventHandler<LoadEventArgs> LoadEvent;

		public event EventHandler<ResumeEventArgs> ResumeEvent;
		/// <summary>
		/// Each On method checks for subscribers first, because invoking an event with no handlers
		/// attached throws a NullReferenceException.
		/// </summary>
		public void OnResume(ResumeEventArgs e)
		{
			if (ResumeEvent != null)
				ResumeEvent(this, e);
		}

		public event EventHandler<SaveEventArgs> SaveEvent;
		public void OnSave(SaveEventArgs e)
		{
			if (SaveEvent != null)
				SaveEvent(this, e);
		}

		public event EventHandler<SurrenderEventArgs> SurrenderEvent;
		public void OnSurrender(SurrenderEventArgs e)
		{
			if (SurrenderEvent != null)
				SurrenderEvent(this, e);
		}

		public void OnLoad(LoadEventArgs e)
		{
			if (LoadEvent != null)
				LoadEvent(this, e);
		}

		#endregion

		#region Animation Methods

		/// <summary>
		/// Buttons fade from 1 to 0 by time 60 while the background stays full. From 60 to 66 the
		/// background squashes to a strip 5% high, and by 72 it shrinks to nothing, while the
		/// Paused title fades out between 60 and 72. Update waits for backgroundSize and
		/// pausedAlpha, so the switch happens at 72.
		/// </summary>
		private void AnimateClosing()
		{
			this.backgroundSize = new AnimationVector2(new ControlPoint<Vector2>[] {
				new ControlPoint<Vector2>(new Vector2(1.0f, 1.0f), 0, TransitionType.Lerp),
				new ControlPoint<Vector2>(new Vector2(1.0f, 1.0f), ButtonAnimTime, TransitionType.Lerp),
				new ControlPoint<Vector2>(new Vector2(1.0f, 0.05f), 60 + 6, TransitionType.Lerp),
				new ControlPoint<Vector2>(new Vector2(0.0f, 0.0f), 60 + 12, TransitionType.Lerp)
			});

			this.pausedAlpha = new AnimationFloat(new ControlPoint<float>[] {
				new ControlPoint<float>(1.0f, 0, TransitionType.Lerp),
				new ControlPoint<float>(1.0f, 60, TransitionType.Lerp),
				new ControlPoint<float>(0.0f, 60 + 12, TransitionType.Lerp)
			});

			this.buttonAnim = new AnimationFloat(new ControlPoint<float>[] {
				new ControlPoint<float>(1.0f, 0, TransitionType.Lerp),
				new ControlPoint<float>(0.0f, 60, TransitionType.Lerp)
			});
		}

		/// <summary>
		/// Runs in the reverse order of closing. The background grows to a thin strip by 6 and to
		/// full size by 12, and the title fades in over the same 12. The buttons start fading in
		/// only at 12 and reach full at 72, so they appear after the panel is open.
		/// </summary>
		private void AnimateOpening()
		{
			this.backgroundSize = new AnimationVector2(new ControlPoint<Vector2>[] {
				new ControlPoint<Vector2>(new Vector2(0.0f, 0.0f), 0, TransitionType.Lerp),
				new ControlPoint<Vector2>(new Vector2(1.0f, 0.05f), 0 + 6, TransitionType.Lerp),
				new ControlPoint<Vector2>(new Vector2(1.0f, 1.0f), 12, TransitionType.Lerp)
			});

			this.pausedAlpha = new AnimationFloat(new ControlPoint<float>[] {
				new ControlPoint<float>(0.0f, 0, TransitionType.Lerp),
				new ControlPoint<float>(1, 12, TransitionType.Lerp)
			});

			this.buttonAnim = new AnimationFloat(new ControlPoint<float>[] {
				new ControlPoint<float>(0, 12, TransitionType.Lerp),
				new ControlPoint<float>(1, 12 + 60, TransitionType.Lerp)
			});
		}

		#endregion

		/// <summary>
		/// Returns the menu to its own buttons with nothing pending. Called on construction, after
		/// a trial-mode change and whenever a sub-screen closes.
		/// </summary>
		public void Activate()
		{
			this.CurrentScreen = Screen.None;
			nextScreen = null;
			closing = false;
			surrender = false;
			inConfirmDialog = false;
			AnimateOpening();
		}

		/// <summary>
		/// Only starts the closing animation. The caller in Update sets nextScreen or closing to
		/// say what happens once it ends.
		/// </summary>
		public void Deactivate()
		{
			AnimateClosing();
		}

		/// <summary>
		/// A trial-mode change is handled on its own during that call. The buttons are rebuilt from
		/// the new layout and Activate restarts the menu, and the animations do not advance until
		/// the next call.
		/// </summary>
		public void Update()
		{
			if (trialMode && !Guide.IsTrialMode)
			{
				// Clearing trialMode first makes def return normalDef for the buttons built below.
				trialMode = false;

				saveButton = new Button(renderer, soundManager,
					inputManager, def.SaveButton, Game.ScreenCentre + def.SaveButtonOffset, 10);
				loadButton = new Button(renderer, soundManager,
					inputManager, def.LoadButton, Game.ScreenCentre + def.LoadButtonOffset, 10);
				optionsButton = new Button(renderer, soundManager,
					inputManager, def.OptionsButton, Game.ScreenCentre + def.OptionsButtonOffset, 10);
				surrenderButton = new Button(renderer, soundManager,
					inputManager, def.SurrenderButton, Game.ScreenCentre + def.SurrenderButtonOffset, 10);
				resumeButton = new Button(renderer, soundManager,
					inputManager, def.ResumeButton, Game.ScreenCentre + def.ResumeButtonOffset, 10);
				howToPlayButton = new Button(renderer, soundManager,
					inputManager, def.HowToPlayButton, Game.ScreenCentre + def.HowToPlayButtonOffset, 10);

				// Without a purchase button the ring runs from Save to Resume, so Up on Save now
				// wraps to Resume and Down on Resume wraps to Save.
				saveButton.ButtonUp = resumeButton;
				saveButton.ButtonDown = loadButton;

				loadButton.ButtonUp = saveButton;
				loadButton.ButtonDown = howToPlayButton;

				howToPlayButton.ButtonUp = loadButton;
				howToPlayButton.ButtonDown = optionsButton;

				optionsButton.ButtonUp = howToPlayButton;
				optionsButton.ButtonDown = surrenderButton;

				surrenderButton.ButtonUp = optionsButton;
				surrenderButton.ButtonDown = resumeButton;

				resumeButton.ButtonUp = surrenderButton;
				resumeButton.ButtonDown = saveButton;

				saveButton.HasFocus = true;

				Activate();
			}
			else if (!trialMode && Guide.IsTrialMode)
			{
				// Back in trial, the rebuild matches the constructor: a new purchase button and
				// the seven-button ring.
				trialMode = true;

				saveButton = new Button(renderer, soundManager,
					inputManager, def.SaveButton, Game.ScreenCentre + def.SaveButtonOffset, 10);
				loadButton = new Button(renderer, soundManager,
					inputManager, def.LoadButton, Game.ScreenCentre + def.LoadButtonOffset, 10);
				optionsButton = new Button(renderer, soundManager,
					inputManager, def.OptionsButton, Game.ScreenCentre + def.OptionsButtonOffset, 10);
				surrenderButton = new Button(renderer, soundManager,
					inputManager, def.SurrenderButton, Game.ScreenCentre + def.SurrenderButtonOffset, 10);
				resumeButton = new Button(renderer, soundManager,
					inputManager, def.ResumeButton, Game.ScreenCentre + def.ResumeButtonOffset, 10);
				howToPlayButton = new Button(renderer, soundManager,
					inputManager, def.HowToPlayButton, Game.ScreenCentre + def.HowToPlayButtonOffset, 10);
				purchaseButton = new Button(renderer, soundManager,
					inputManager, def.PurchaseButton, Game.ScreenCentre + def.PurchaseButtonOffset, 10);

				saveButton.ButtonUp = purchaseButton;
				saveButton.ButtonDown = loadButton;

				loadButton.ButtonUp = saveButton;
				loadButton.ButtonDown = howToPlayButton;

				howToPlayButton.ButtonUp = loadButton;
				howToPlayButton.ButtonDown = optionsButton;

				optionsButton.ButtonUp = howToPlayButton;
				optionsButton.ButtonDown = surrenderButton;

				surrenderButton.ButtonUp = optionsButton;
				surrenderButton.ButtonDown = resumeButton;

				resumeButton.ButtonUp = surrenderButton;
				resumeButton.ButtonDown = purchaseButton;

				purchaseButton.ButtonUp = resumeButton;
				purchaseButton.ButtonDown = saveButton;

				saveButton.HasFocus = true;

				Activate();
			}
			else
			{
				// The animations advance before the screen logic so their Finished flags are
				// current for the checks below.
				backgroundSize.Update();
				pausedAlpha.Update();
				buttonAnim.Update();

				switch (CurrentScreen)
				{
					case Screen.None:

						// Rolls happen only on even ticks, so each flicker state lasts two ticks.
						// A button is drawn when its roll is at most buttonAnim.Value, so a higher
						// value makes it at least as likely to appear. Near the start of opening
						// the value is 0, and the buttons mostly stay hidden.
						if (Game.TickCount % 2 == 0)
						{
							drawSaveButton = Rand.GetFloat() <= buttonAnim.Value ? true : false;
							drawLoadButton = Rand.GetFloat() <= buttonAnim.Value ? true : false;
							drawHowToPlayButton = Rand.GetFloat() <= buttonAnim.Value ? true : false;
							drawOptionsButton = Rand.GetFloat() <= buttonAnim.Value ? true : false;
							drawSurrenderButton = Rand.GetFloat() <= buttonAnim.Value ? true : false;
							drawResumeButton = Rand.GetFloat() <= buttonAnim.Value ? true : false;
							drawPurchaseButton = Rand.GetFloat() <= buttonAnim.Value ? true : false;
						}

						// The branches run in priority order: a pending sub-screen, the surrender
						// dialog, the message box, button input, and finally the end of a resume
						// or surrender close. Only one runs per call, so an open dialog takes all
						// input.
						if (nextScreen != null)
						{
							// The sub-screen was already activated when its button was pressed, so
							// it has its own state ready by the time it first receives Update.
							if (backgroundSize.Finished && pausedAlpha.Finished)
							{
								CurrentScreen = (Screen)nextScreen;
							}
						}
						else if (inConfirmDialog)
						{
							confirmSurrenderDialog.Update();

							if (confirmSurrenderDialog.Closed)
							{
								confirmSurrenderDialog.Deactivate();
								inConfirmDialog = false;

								// A true ConfirmIndex means the player confirmed. Surrender then
								// takes the same closing path as resume, with surrender set so the
								// other event is raised.
								if (confirmSurrenderDialog.ConfirmIndex)
								{
									closing = true;
									AnimateClosing();
									surrender = true;
								}
							}
						}
						else if (inMessageBox)
						{
							messageBox.Update();

							if (messageBox.Closed)
							{
								messageBox.Deactivate();
								inMessageBox = false;
							}
						}
						else if (!closing)
						{
							// All buttons update before any press is checked. The checks below
							// form an else-if chain, so only the first pressed button in this
							// order takes effect on a given call.
							saveButton.Update();
							loadButton.Update();
							howToPlayButton.Update();
							optionsButton.Update();
							surrenderButton.Update();
							resumeButton.Update();
							purchaseButton.Update();

							if (saveButton.IsPressed)
							{
								nextScreen = Screen.Save;
								Deactivate();
								saveScreen.Activate();
							}
							else if (loadButton.IsPressed)
							{
								nextScreen = Screen.Load;
								Deactivate();
								loadScreen.Activate();
							}
							else if (surrenderButton.IsPressed)
							{
								inConfirmDialog = true;
								confirmSurrenderDialog.Activate();
							}
							else if (optionsButton.IsPressed)
							{
								nextScreen = Screen.Options;
								Deactivate();
								optionsScreen.Activate();
							}
							else if (resumeButton.IsPressed ||
								inputManager.IsPressed(Buttons.Back) ||
								inputManager.IsPressed(Buttons.B))
							{
								closing = true;
								AnimateClosing();
							}
							else if (howToPlayButton.IsPressed)
							{
								nextScreen = Screen.HowToPlay;
								Deactivate();
								howToPlayScreen.Activate();
							}
							else if (purchaseButton.IsPressed && !Game.CanPlayerBuyGame(inputManager.ActivePlayer))
							{
								messageBox.Activate();
								inMessageBox = true;
							}
							// Open the guide to purchase the game.
							else if (purchaseButton.IsPressed && !Guide.IsVisible)
							{
								Guide.ShowMarketplace(inputManager.ActivePlayer);
							}
						}
						else
						{
							if (backgroundSize.Finished && pausedAlpha.Finished)
							{
								// closing stays set after the event is raised, so the event fires
								// again on every later Update until Activate clears closing.
								if (surrender)
								{
									OnSurrender(new SurrenderEventArgs());
								}
								else
								{
									OnResume(new ResumeEventArgs());
								}
							}
						}

						break;

					case Screen.Options:

						optionsScreen.Update();

						// A closed sub-screen brings the menu back with its opening animation.
						if (optionsScreen.Closed)
						{
							optionsScreen.Deactivate();
							Activate();
							CurrentScreen = Screen.None;
						}

						break;

					case Screen.Save:

						saveScreen.Update();

						if (saveScreen.Closed)
						{
							saveScreen.Deactivate();
							Activate();
							CurrentScreen = Screen.None;
						}

						break;
					case Screen.Load:

						loadScreen.Update();

						if (loadScreen.Closed)
						{
							loadScreen.Deactivate();
							Activate();
							CurrentScreen = Screen.None;
						}
						// Both checks run on the same call. When a load is requested, the menu
						// plays its closing animation and raises LoadEvent with the selected
						// index, while CurrentScreen stays Load.
						if (loadScreen.Load)
						{
							loadScreen.Deactivate();
							this.Deactivate();
							this.OnLoad(new LoadEventArgs() { Index = loadScreen.SelectedIndex });
						}

						break;

					case Screen.HowToPlay:

						howToPlayScreen.Update();

						if (howToPlayScreen.Closed)
						{
							howToPlayScreen.Deactivate();
							Activate();
							CurrentScreen = Screen.None;
						}

						break;
				}
			}
		}

		/// <summary>
		/// Draws only the A and B instructions, each at a fixed position with a horizontal offset
		/// of 20. Instructions for any other button are skipped.
		/// </summary>
		private void DrawOnScreenInstructions()
		{
			foreach (OnScreenInstruction instruction in Game.OnScreenInstructions)
			{
				switch (instruction.Button)
				{
					case Buttons.A:
						instruction.Draw(renderer, new Vector2(800, 650), new Vector2(20, 0), HTextAlignment.Left);
						break;
					case Buttons.B:
						instruction.Draw(renderer, new Vector2(950, 650), new Vector2(20, 0), HTextAlignment.Left);
						break;
				}
			}
		}

		/// <summary>
		/// Follows the same screen choice as Update, and draws the on-screen instructions on every
		/// screen.
		/// </summary>
		public void Draw()
		{
			switch (CurrentScreen)
			{
				case Screen.None:

					if (drawSaveButton)
						saveButton.Draw();
					if (drawLoadButton)
						loadButton.Draw();
					if (drawHowToPlayButton)
						howToPlayButton.Draw();
					if (drawOptionsButton)
						optionsButton.Draw();
					if (drawSurrenderButton)
						surrenderButton.Draw();
					if (drawResumeButton)
						resumeButton.Draw();
					// The purchase button is drawn only in trial mode, matching the full layout's
					// ring, which leaves it out.
					if (drawPurchaseButton && trialMode && purchaseButton != null)
						purchaseButton.Draw();

					// An open dialog is drawn together with the menu, which stays visible behind
					// it.
					if (inConfirmDialog)
						confirmSurrenderDialog.Draw("You will lose all progress in this mission!\n\nAre you sure?");
					else if (inMessageBox)
						messageBox.Draw("Error", "You must be signed in on an Xbox\nLIVE profile, and must have sufficient\nprivileges to purchase this game.");

					// Scaled by backgroundSize.Value around the screen centre, so the panel grows
					// and shrinks with the opening and closing animations.
					renderer.DrawBuffered(def.BackgroundRenderableObject, backgroundSize.Value,
						0.0f, Game.ScreenCentre, 20, Microsoft.Xna.Framework.Color.White);

					// The title's alpha follows pausedAlpha, so it fades in and out with the
					// panel.
					Microsoft.Xna.Framework.Color pausedColour = new Microsoft.Xna.Framework.Color(
						Microsoft.Xna.Framework.Color.White, pausedAlpha.Value);

					renderer.DrawTextBuffered(def.PausedFont, "Paused", new Vector2(640, 85), pausedColour,
						HTextAlignment.Centre, VTextAlignment.Centre, 21);

					DrawOnScreenInstructions();

					break;

				case Screen.Options:

					optionsScreen.Draw();

					DrawOnScreenInstructions();

					break;

				case Screen.Save:

					saveScreen.Draw();

					DrawOnScreenInstructions();

					break;

				case Screen.Load:

					loadScreen.Draw();

					DrawOnScreenInstructions();

					break;

				case Screen.HowToPlay:

					howToPlayScreen.Draw();

					DrawOnScreenInstructions();

					break;
			}
		}

		#region Nested Enumerations

		/// <summary>
		/// None means the menu's own buttons are active. Each other value names the sub-screen that
		/// receives Update and Draw.
		/// </summary>
		public enum Screen
		{
			None,
			Options,
			Load,
			Save,
			HowToPlay
		}
		#endregion
	}
}
