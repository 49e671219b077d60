/*
 * Runs the campaign galaxy screen as a per-tick state machine: Update advances one mode per tick
 * (fade-out then exit or launch, the save screen, the sector-advance animation with its optional
 * epilogue, the introduction, or free camera and star-system selection), and Draw renders
 * whichever mode is active from the same fields. Campaign progress comes from Game.CampaignState,
 * which is both read and, at the end of the introduction, written here. Activate must run before
 * the screen is updated so the flags, selection and fade-in are reset. Afterwards the caller polls
 * Closed and Start.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace NextWar
{
	class GalaxyMap
	{
		/// <summary>
		/// Zoom limits applied by UpdateCamera after every stick and trigger change; MinZoom also
		/// keeps GetZoomScaleFactor from dividing by a zero square root.
		/// </summary>
		const float MaxZoom = 1.5f;
		const float MinZoom = 0.2f;
		/// <summary>
		/// Degrees, since galaxyRotation wraps at 360; converted to a per-tick step in Update.
		/// </summary>
		const float GalaxyRotationSpeed = 1f;// Per second.

		Renderer renderer;
		SoundManager soundManager;
		InputManager inputManager;
		GalaxyMapDefinition def;
		/// <summary>
		/// Index into starSystemTypeArray and the campaign StarSystemState list; null means nothing
		/// is selected.
		/// </summary>
		public StarSystem? SelectedSystem { get; set; } // Selected star system.

		/// <summary>
		/// Rebuilt from scratch every interactive tick by hit-testing the cursor against all blips.
		/// </summary>
		public StarSystem? HoverSystem { get; set; } // Star system the cursor is currently hovering over.
		public GameCamera Camera { get; set; }

		float selectedBlipRotation1, selectedBlipRotation2; // These rotate the double circle which appears behind the selected system.
		float galaxyRotation; // The state of the whole galaxy rotation.

		/// <summary>
		/// Static per-system data; Update and Draw index the first 11 entries, so the array must
		/// hold at least that many.
		/// </summary>
		StarSystemType[] starSystemTypeArray;

		AnimationVector2 infoBoxAnim; // Makes the panel appear just before the text.
		AnimationInt infoBoxTextAnim; // Makes the text appear letter by letter.

		Vector2 infoBoxSize;

		/// <summary>
		/// The first four fade and slide through their Set* methods; saveInstruction only has
		/// Enabled toggled directly.
		/// </summary>
		OnScreenInstruction startInstruction, exitInstruction, backInstruction, selectInstruction, saveInstruction;

		AnimationVector2 startInstructionPos, exitInstructionPos, backInstructionPos, selectInstructionPos;
		AnimationInt startInstructionAlpha, exitInstructionAlpha, backInstructionAlpha, selectInstructionAlpha;

		/// <summary>
		/// Four corners around def.OnScreenInstructionsPos, each half the quarter-circle sprite
		/// size away; computed once in the constructor.
		/// </summary>
		Vector2 topLeftInstrPos, topRightInstrPos, bottomLeftInstrPos, bottomRightInstrPos;

		AnimationFloat contentsAlpha; // From 0 to 1 in 60 ticks.
		AnimationFloat flashAlpha; // From 0.9 to 0.0 in 13 ticks.

		/// <summary>
		/// Null while the intro or epilogue text is fully shown; while a 1 to 0 fade runs, it
		/// scales that text's alpha.
		/// </summary>
		AnimationFloat introOutroAlpha;
        SaveScreen saveScreen;
        /// <summary>
        /// Shared by the intro and the epilogue; Update enables it only while their text waits for
        /// the A press.
        /// </summary>
        OnScreenInstruction continueInstruction = new OnScreenInstruction(Buttons.A, "Continue");

        // Settings.
        float instrOffset = 20;
        /// <summary>
        /// Ticks taken by an instruction's slide and alpha change; instrAlpha1 and instrAlpha2 are
        /// the two alpha ends of that change.
        /// </summary>
        int instrAnimTime = 10;
        int instrAlpha1 = 64;
        int instrAlpha2 = 128;
        
        /// <summary>
        /// The early return keeps the animation from restarting each tick, since Update calls this
        /// every tick with the same value. Enabling builds a slide from the top-right corner 20
        /// units further right and up, with alpha going from 64 to 128; disabling builds the same
        /// control points with the two times swapped.
        /// </summary>
        void SetStartInstruction(bool enabled)
        {
            if (startInstruction.Enabled == enabled)
                return;

            startInstruction.Enabled = enabled;

            int firstAnimTime, secondAnimTime;
            if (enabled)
            {
                firstAnimTime = 0;
                secondAnimTime = instrAnimTime;
            }
            else
            {
                firstAnimTime = instrAnimTime;
                secondAnimTime = 0;
            }

            // The offset (+x, -y) points away from the centre of the four corners; each Set*
            // method uses its own corner's outward direction.
            startInstructionPos = new AnimationVector2(new ControlPoint<Vector2>(topRightInstrPos, firstAnimTime, TransitionType.Lerp),
                                                       new ControlPoint<Vector2>(topRightInstrPos + new Vector2(instrOffset, -instrOffset), secondAnimTime, TransitionType.Lerp));
            startInstructionAlpha = new AnimationInt(new ControlPoint<int>(instrAlpha1, firstAnimTime, TransitionType.Lerp), 
                                                     new ControlPoint<int>(instrAlpha2, secondAnimTime, TransitionType.Lerp));
        }

        /// <summary>
        /// Same pattern as SetStartInstruction, anchored at the top-left corner and moving left and
        /// up.
        /// </summary>
        void SetExitInstruction(bool enabled)
        {
            if (exitInstruction.Enabled == enabled)
                return;

            exitInstruction.Enabled = enabled;

            int firstAnimTime, secondAnimTime;
            if (enabled)
            {
                firstAnimTime = 0;
                secondAnimTime = instrAnimTime;
            }
            else
            {
                firstAnimTime = instrAnimTime;
                secondAnimTime = 0;
            }

            exitInstructionPos = new AnimationVector2(new ControlPoint<Vector2>(topLeftInstrPos, firstAnimTime, TransitionType.Lerp),
                                                       new ControlPoint<Vector2>(topLeftInstrPos + new Vector2(-instrOffset, -instrOffset), secondAnimTime, TransitionType.Lerp));
            exitInstructionAlpha = new AnimationInt(new ControlPoint<int>(instrAlpha1, firstAnimTime, TransitionType.Lerp),
                                                     new ControlPoint<int>(instrAlpha2, secondAnimTime, TransitionType.Lerp));
        }

        /// <summary>
        /// Same pattern, anchored at the bottom-left corner and moving left and down.
        /// </summary>
        void SetSelectInstruction(bool enabled)
        {
            if (selectInstruction.Enabled == enabled)
                return;

            selectInstruction.Enabled = enabled;

            int firstAnimTime, secondAnimTime;
            if (enabled)
            {
                firstAnimTime = 0;
                secondAnimTime = instrAnimTime;
            }
            else
            {
                firstAnimTime = instrAnimTime;
                secondAnimTime = 0;
            }

            selectInstructionPos = new AnimationVector2(new ControlPoint<Vector2>(bottomLeftInstrPos, firstAnimTime, TransitionType.Lerp),
                                                       new ControlPoint<Vector2>(bottomLeftInstrPos + new Vector2(-instrOffset, instrOffset), secondAnimTime, TransitionType.Lerp));
            selectInstructionAlpha = new AnimationInt(new ControlPoint<int>(instrAlpha1, firstAnimTime, TransitionType.Lerp),
                                                     new ControlPoint<int>(instrAlpha2, secondAnimTime, TransitionType.Lerp));
        }

        /// <summary>
        /// Same pattern, anchored at the bottom-right corner and moving right and down.
        /// </summary>
        void SetBackInstruction(bool enabled)
        {
            if (backInstruction.Enabled == enabled)
                return;

            backInstruction.Enabled = enabled;

            int firstAnimTime, secondAnimTime;
            if (enabled)
            {
                firstAnimTime = 0;
                secondAnimTime = instrAnimTime;
            }
            else
            {
                firstAnimTime = instrAnimTime;
                secondAnimTime = 0;
            }

            backInstructionPos = new AnimationVector2(new ControlPoint<Vector2>(bottomRightInstrPos, firstAnimTime, TransitionType.Lerp),
                                                       new ControlPoint<Vector2>(bottomRightInstrPos + new Vector2(instrOffset, instrOffset), secondAnimTime, TransitionType.Lerp));
            backInstructionAlpha = new AnimationInt(new ControlPoint<int>(instrAlpha1, firstAnimTime, TransitionType.Lerp),
                                                     new ControlPoint<int>(instrAlpha2, secondAnimTime, TransitionType.Lerp));
        }


        /// <summary>
        /// True only when a system is selected, no sector-advance animation is running, and the
        /// selected system belongs to currentSector and is still hostile. Update uses the same
        /// test, against Game.CampaignState.CurrentSector, to offer the Start button.
        /// </summary>
        public bool CanLaunch
        {
            get
            {
                if (!SelectedSystem.HasValue || galaxyMapAnimate)
                    return false;
                else
                {
                    var starSystemType = starSystemTypeArray[(int)SelectedSystem.Value];
                    var starSystemState = Game.CampaignState.StarSystemState[(int)SelectedSystem.Value];
                    if (starSystemType.Sector == currentSector && !starSystemState.IsFriendly)
                    {
                        return true;
                    }
                    else
                        return false;
                }
            }
        }

		public bool Closed { get; private set; }
		public bool Start { get; set; }

		/// <summary>
		/// All instructions start disabled at their corner with alpha 64 and single, non-animating
		/// control points. The Set* methods later replace these animations.
		/// </summary>
		public GalaxyMap(Renderer renderer, SoundManager soundManager, InputManager inputManager, GalaxyMapDefinition def, SaveScreenDefinition saveScreenDefinition, 
            ConfirmDialogDefinition cdDef, MessageBoxDefinition mbDef, MapType[] mapTypes, StarSystemType[] starSystemTypeArray)
		{
            this.starSystemTypeArray = starSystemTypeArray;
			this.renderer = renderer;
			this.inputManager = inputManager;
            this.soundManager = soundManager;
            
            this.def = def;

			Camera = new GameCamera();

			startInstruction = new OnScreenInstruction()
			{
				Enabled = false,
				Text = "Start",
				Button = Buttons.Start
			};

			exitInstruction = new OnScreenInstruction()
			{
				Enabled = false,
				Text = "Exit",
				Button = Buttons.Back
			};

			backInstruction = new OnScreenInstruction()
			{
				Enabled = false,
				Text = "Deselect",
				Button = Buttons.B
			};

			selectInstruction = new OnScreenInstruction()
			{
				Enabled = false,
				Text = "Select",
				Button = Buttons.A
			};

            saveInstruction = new OnScreenInstruction(Buttons.Y, "Save");
			// Registering in the shared Game.OnScreenInstructions list lets
			// DrawOnScreenInstructions find the A and B entries while the save screen is open.
			Game.OnScreenInstructions.Add(exitInstruction);
			Game.OnScreenInstructions.Add(selectInstruction);
			Game.OnScreenInstructions.Add(backInstruction);
			Game.OnScreenInstructions.Add(startInstruction);
            Game.OnScreenInstructions.Add(continueInstruction);
            Game.OnScreenInstructions.Add(saveInstruction);

			var halfCorner = def.QuarterCircleRenderableObject.Size / 2;
			topLeftInstrPos = def.OnScreenInstructionsPos + new Vector2(-halfCorner.X, -halfCorner.Y);
			topRightInstrPos = def.OnScreenInstructionsPos + new Vector2(halfCorner.X, -halfCorner.Y);
			bottomLeftInstrPos = def.OnScreenInstructionsPos + new Vector2(-halfCorner.X, halfCorner.Y);
			bottomRightInstrPos = def.OnScreenInstructionsPos + new Vector2(halfCorner.X, halfCorner.Y);

			startInstructionPos = new AnimationVector2(new ControlPoint<Vector2>(topRightInstrPos, 0, TransitionType.None));
			exitInstructionPos = new AnimationVector2(new ControlPoint<Vector2>(topLeftInstrPos, 0, TransitionType.None));
			backInstructionPos = new AnimationVector2(new ControlPoint<Vector2>(bottomRightInstrPos, 0, TransitionType.None));
			selectInstructionPos = new AnimationVector2(new ControlPoint<Vector2>(bottomLeftInstrPos, 0, TransitionType.None));

			startInstructionAlpha = new AnimationInt(new ControlPoint<int>(instrAlpha1, 0, TransitionType.None));
			exitInstructionAlpha = new AnimationInt(new ControlPoint<int>(instrAlpha1, 0, TransitionType.None));
			backInstructionAlpha = new AnimationInt(new ControlPoint<int>(instrAlpha1, 0, TransitionType.None));
			selectInstructionAlpha = new AnimationInt(new ControlPoint<int>(instrAlpha1, 0, TransitionType.None));

            this.saveScreen = new SaveScreen(renderer, soundManager, inputManager, saveScreenDefinition, def, cdDef, mbDef, mapTypes);
		}
		

		/// <summary>
		/// Called once per interactive tick, so every rate here is per tick.
		/// </summary>
		void UpdateCamera()
		{

			var thumbSticks = inputManager.ThumbSticks;
            // Y is negated because stick-up is positive while screen Y grows downward.
            Vector2 thumbSticksVector = new Vector2(thumbSticks.Left.X, -inputManager.ThumbSticks.Left.Y);
			if(thumbSticksVector.Length() != 0)
			{
				// Normalising makes any non-zero deflection move at full speed. The step is then
				// rotated with the camera so that "up" follows the rotated view. It is also
				// divided by the zoom scale factor, giving a step of 2·sqrt(Zoom): 2 units at zoom
				// 1 and 1 unit at zoom 0.25.
				thumbSticksVector.Normalize();
                Camera.Position += GameMath.RotateVector(thumbSticksVector, Camera.Rotation) / GetZoomScaleFactor();
                // Keeps the camera within a circle of radius 375 around the galaxy origin by
                // pulling the position back onto that circle.
                if (Camera.Position.Length() > 375)
                    Camera.Position = Vector2.Normalize(Camera.Position) * 375;
			}

			// Right stick Y and both triggers change zoom by up to 0.01 per tick, and right stick
			// X turns the view by up to 0.3 per tick.
			Camera.Zoom -= inputManager.ThumbSticks.Right.Y * 0.01f;
			Camera.Rotation += inputManager.ThumbSticks.Right.X * 0.3f;
			Camera.Zoom -= inputManager.Triggers.Left * 0.01f;
			Camera.Zoom += inputManager.Triggers.Right * 0.01f;
			
			Camera.Zoom = GameMath.Clamp(Camera.Zoom, MinZoom, MaxZoom);

			// Clicking the right stick restores rotation and zoom but leaves the pan position as
			// it is.
			if(inputManager.IsPressed(Buttons.RightStick))
			{
				Camera.Rotation = 0;
				Camera.Zoom = 1f;
			}
		}

		/// <summary>
		/// Maps a system's galaxy offset to screen pixels. It first rotates by galaxyRotation about
		/// the origin at scale 1, then applies the camera's view-projection and then the viewport
		/// transform, so blips turn together with the stage art.
		/// </summary>
		Vector2 ToScreenSpace(Vector2 localPos)
		{
			return GameMath.ViewportTransform(Camera.TransformViewProjection(GameMath.WorldTransform(localPos, 1f, galaxyRotation, new Vector2())));
		}

		/// <summary>
		/// Inverse of ToScreenSpace, applying the three inverse transforms in reverse order.
		/// </summary>
		Vector2 ToLocalSpace(Vector2 screenPos)
		{
			return GameMath.InverseWorldTransform(Camera.InverseTransformViewProjection(GameMath.InverseViewportTransform(screenPos)), 1f, galaxyRotation, new Vector2());
		}

		/// <summary>
		/// Shrinks blips, labels and hit circles as Zoom grows and also sets the pan speed.
		/// Examples: zoom 1 gives 0.5, zoom 0.2 gives about 1.118, and zoom 1.5 gives about 0.408.
		/// </summary>
		float GetZoomScaleFactor()
		{
			return 0.5f / (float)Math.Sqrt(Camera.Zoom);
		}

		/// <summary>
		/// Resets the per-visit flags and the selection and starts a 60-tick fade-in. A campaign
		/// still at sector 0 also queues the introduction. galaxyMapAnimate is not touched here.
		/// </summary>
		public void Activate()
		{
			SetExitInstruction(true);
			SetStartInstruction(false);
			SetSelectInstruction(false);
			SetBackInstruction(false);
			closing = false;
			Closed = false;
			starting = false;
			Start = false;
			SelectedSystem = null;
            inSaveScreen = false;

			// Fade in from black.
			contentsAlpha = new AnimationFloat(new ControlPoint<float>(0, 0, TransitionType.Lerp), new ControlPoint<float>(1f, 60, TransitionType.Lerp));
            if (Game.CampaignState.CurrentSector == 0)
                DisplayIntro();

            soundManager.Mute();
		}

		/// <summary>
		/// Hides the four animated instructions and the save prompt and undoes the Mute done in
		/// Activate.
		/// </summary>
		public void Deactivate()
		{
			SetExitInstruction(false);
			SetStartInstruction(false);
			SetSelectInstruction(false);
            SetBackInstruction(false);
            saveInstruction.Enabled = false;
            soundManager.Unmute();

		}

        /// <summary>
        /// Mode flags. Update checks galaxyMapAnimate (with displayOutro inside it) first and
        /// displayIntro second.
        /// </summary>
        bool displayOutro, displayIntro;
        public void DisplayIntro()
        {
            displayIntro = true;
        }

        public void DisplayOutro()
        {
            displayOutro = true;
        }

        bool galaxyMapAnimate;
        int galaxyMapAnimateTimer;

		/// <summary>
		/// Starts the sector-advance sequence and stamps its start tick. The epilogue is queued
		/// only when every star system is friendly; an empty state list also counts as finished.
		/// </summary>
		public void DisplayAnimation()
		{
			galaxyMapAnimate = true;
			galaxyMapAnimateTimer = Game.TickCount;

            bool areSectorsFinished = true;
            foreach (var state in Game.CampaignState.StarSystemState)
            {
                if (!state.IsFriendly)
                {
                    areSectorsFinished = false;
                    break;
                }
            }

            displayOutro = areSectorsFinished;
        }

        /// <summary>
        /// currentSector is the sector whose art Draw shows. It is usually the campaign's current
        /// sector, but the previous one during the first half-second of the advance animation.
        /// </summary>
        bool closing, starting, inSaveScreen;
        int currentSector;
		/// <summary>
		/// Fading out for closing or starting blocks all other input until contentsAlpha finishes,
		/// and then raises Closed or Start for the caller. The save screen, when open, owns the
		/// whole tick.
		/// </summary>
		public void Update()
		{
			// Update transition animations.
			contentsAlpha.Update();
			if(closing || starting)
			{
				if(contentsAlpha.Finished)
				{
					if(closing)
						Closed = true;
					if(starting)
						Start = true;
				}
				
				return;
			}
            else if(inSaveScreen)
            {
                saveScreen.Update();
                if (saveScreen.Closed)
                {
                    // Only the exit prompt is switched back on here; the others come back through
                    // the normal interactive logic on later ticks.
                    SetExitInstruction(true);
                    saveScreen.Deactivate();
                    inSaveScreen = false;
                }

                return;
            }

            currentSector = Game.CampaignState.CurrentSector;

            // Sequence: epilogue (if queued) until A fades it out, then a half-second hold showing
            // the previous sector's art, then a white flash from 0.9 to 0 over 13 ticks, after
            // which normal play resumes.
            if(galaxyMapAnimate)
            {
                if(displayOutro)
                {
                    if(introOutroAlpha != null)
                    {
                        introOutroAlpha.Update();
                        if(introOutroAlpha.Finished)
                        {
                            displayOutro = false;
                            // Restarting the timer makes the half-second hold begin after the
                            // epilogue has faded, not when the animation was started.
                            galaxyMapAnimateTimer = Game.TickCount;
                            introOutroAlpha = null;
                        }
                    }
                    else
                    {
                        continueInstruction.Enabled = true;
                    }

                    // A press during a fade replaces the fade with a new one, starting it over
                    // from full alpha.
                    if(inputManager.IsPressed(Buttons.A))
                        introOutroAlpha = new AnimationFloat(new ControlPoint<float>(1f, 0, TransitionType.Lerp), new ControlPoint<float>(0f, 30, TransitionType.Lerp));

                }
                else
                {
                    continueInstruction.Enabled = false;
                    if (Game.TickCount - galaxyMapAnimateTimer < GameMath.ToTicks(0.5f))
                    {
                        // Shows the old sector's stage art while the hold lasts; the new art
                        // appears when the flash starts.
                        currentSector = Game.CampaignState.CurrentSector - 1;
                        return;
                    }
                    // The flash is created on one tick and only updated from the next tick on.
                    // Reaching Finished clears it and ends the animation.
                    if (flashAlpha == null)
                        flashAlpha = new AnimationFloat(new ControlPoint<float>(0.9f, 0, TransitionType.Lerp), new ControlPoint<float>(0f, 13, TransitionType.Lerp));
                    else
                    {
                        flashAlpha.Update();
                        if (flashAlpha.Finished)
                        {
                            flashAlpha = null;
                            galaxyMapAnimate = false;
                        }
                    }
                }

                return;
            }

            if (displayIntro)
            {
                if(introOutroAlpha != null)
                {
                    introOutroAlpha.Update();
                    // At the end of the introduction the campaign is moved forward: Rigel7 is
                    // marked friendly, the sector is incremented from 0 to 1, and the advance
                    // animation with its flash is started.
                    if(introOutroAlpha.Finished)
                    {
                        displayIntro = false;
                        Game.CampaignState.StarSystemState[(int)StarSystem.Rigel7].IsFriendly = true;
                        Game.CampaignState.CurrentSector = Game.CampaignState.CurrentSector + 1;
                        DisplayAnimation();
                        introOutroAlpha = null;
                    }
                }
                else
                {
                    continueInstruction.Enabled = true;
                }

                if(inputManager.IsPressed(Buttons.A))
                    introOutroAlpha = new AnimationFloat(new ControlPoint<float>(1f, 0, TransitionType.Lerp), new ControlPoint<float>(0f, 30, TransitionType.Lerp));
                return;
            }

            continueInstruction.Enabled = false;

			UpdateCamera();
			// The selection rings turn at 90 and 150 degrees per second in opposite directions
			// (Draw negates the second one); both wrap at 360.
			selectedBlipRotation1 += GameMath.PerSecToPerTick(90);
			selectedBlipRotation1 %= 360;
			selectedBlipRotation2 += GameMath.PerSecToPerTick(150);
			selectedBlipRotation2 %= 360;
			// This reads the previous tick's hover result, because HoverSystem is cleared just
			// below. The galaxy therefore pauses its spin while the cursor rests on a blip.
			if(!HoverSystem.HasValue)
			{
				galaxyRotation += GameMath.PerSecToPerTick(GalaxyRotationSpeed);
				galaxyRotation %= 360;
			}

			HoverSystem = null;

			// Hit radius is twice the blip's bounding radius scaled by zoom. When circles overlap,
			// the highest index that contains the cursor wins.
			for(int i = 0; i < 11; i++)
			{
				var starSystemType = starSystemTypeArray[i];
				var starSystemState = Game.CampaignState.StarSystemState[i];
				RenderableObject blip;
				if(Game.CampaignState.StarSystemState[i].IsFriendly)
					blip = def.FriendlySystemBlip;
				else
					blip = def.EnemySystemBlip;

				float radius = blip.BoundingCircleRadius * 2 * GetZoomScaleFactor();
				if(GameMath.PointInBoundingCircle(inputManager.CursorPos, ToScreenSpace(starSystemType.Offset), radius))
					HoverSystem = (StarSystem)i;
			}

			saveInstruction.Enabled = true;

			// Offers Select only when the hovered system is not the one already selected.
			if(HoverSystem.HasValue && HoverSystem != SelectedSystem)
				SetSelectInstruction(true);
			else
				SetSelectInstruction(false);

			if(SelectedSystem.HasValue)
			{
				SetBackInstruction(true);

				var starSystemType = starSystemTypeArray[(int)SelectedSystem.Value];
				var starSystemState = Game.CampaignState.StarSystemState[(int)SelectedSystem.Value];
                if (starSystemType.Sector == Game.CampaignState.CurrentSector && !starSystemState.IsFriendly)
                {
                    SetStartInstruction(true);

                    // Pressing Start fades the contents from 1 to 0 over 60 ticks. Later Updates
                    // then return early until the fade finishes and set Start.
                    if(inputManager.IsPressed(Buttons.Start))
                    {
						contentsAlpha = new AnimationFloat(new ControlPoint<float>(1f, 0, TransitionType.Lerp), new ControlPoint<float>(0f, 60, TransitionType.Lerp));
						starting = true;
                    }
                }
                else
					SetStartInstruction(false);
			}
			else
			{
				SetStartInstruction(false);
				SetBackInstruction(false);
			}

			if(infoBoxAnim != null)
				infoBoxAnim.Update();
			if(infoBoxTextAnim != null)
				infoBoxTextAnim.Update();

			// The position and alpha animations run every interactive tick, whether the
			// instruction is on or off, so they finish their slide even after being toggled.
			startInstructionPos.Update();
			exitInstructionPos.Update();
			backInstructionPos.Update();
			selectInstructionPos.Update();

			startInstructionAlpha.Update();
			exitInstructionAlpha.Update();
			backInstructionAlpha.Update();
			selectInstructionAlpha.Update();

			// A on a hovered system selects it and restarts the info box; A on empty space clears
			// the selection.
			if(inputManager.IsPressed(Buttons.A)) // Select.
			{
				if(HoverSystem != null)
				{
					SelectedSystem = HoverSystem;

					var starSystemType = starSystemTypeArray[(int)SelectedSystem.Value];
					// The box animation first widens from 0 to the measured text width over 6
					// ticks at rounded-corner height, and then grows to the full measured height
					// by tick 10.
					infoBoxSize = renderer.MeasureWordwrappedString(def.SystemInfoFontName, starSystemType.Description, def.SystemInfoBoundingBoxSize);
					float height = def.RoundedCornerRenderableObject.Size.Y;
					infoBoxAnim = new AnimationVector2(new ControlPoint<Vector2>(new Vector2(0, height), 0, TransitionType.Lerp),
					                                   new ControlPoint<Vector2>(new Vector2(infoBoxSize.X, height), 6, TransitionType.Lerp),
					                                   new ControlPoint<Vector2>(new Vector2(infoBoxSize.X, infoBoxSize.Y), 10, TransitionType.Lerp));

					// The text stays empty until the box is done at tick 10, and then reveals
					// characters until the full description is shown at tick 30. This end value is
					// also the Substring length Draw relies on.
					infoBoxTextAnim = new AnimationInt(new ControlPoint<int>(0, 0, TransitionType.None),
					                                   new ControlPoint<int>(0, 10, TransitionType.Lerp),
					                                   new ControlPoint<int>(starSystemType.Description.Length, 30, TransitionType.Lerp));
				}
				else
					SelectedSystem = null;
			}

			if(inputManager.IsPressed(Buttons.B)) // Deselect.
				SelectedSystem = null;

			if(inputManager.IsPressed(Buttons.Back)) // Quit.
			{
				contentsAlpha = new AnimationFloat(new ControlPoint<float>(1f, 0, TransitionType.Lerp), new ControlPoint<float>(0f, 60, TransitionType.Lerp));
				closing = true;
			}

            // Sets Enabled directly instead of calling the Set* methods. When the map is resumed,
            // those methods therefore see the prompts as off and replay their slide-in.
            if(inputManager.IsPressed(Buttons.Y))
            {
                inSaveScreen = true;
                saveScreen.Activate();
                startInstruction.Enabled = false;
                exitInstruction.Enabled = false;
                backInstruction.Enabled = false;
                selectInstruction.Enabled = false;
                saveInstruction.Enabled = false;
            }
		}

		/// <summary>
		/// Used only while the save screen is open: it draws the shared list's A and B entries at
		/// fixed spots and leaves the other buttons out.
		/// </summary>
		void DrawOnScreenInstructions()
		{
			foreach(var instr in Game.OnScreenInstructions)
			{
				switch(instr.Button)
				{
				case Buttons.A:
					instr.Draw(renderer, new Vector2(800, 600), new Vector2(20, 0), HTextAlignment.Left);
					break;
				case Buttons.B:
					instr.Draw(renderer, new Vector2(950, 600), new Vector2(20, 0), HTextAlignment.Left);
					break;
				}
			}
		}

		/// <summary>
		/// Draw does not return after the save screen, so the galaxy is still rendered under it.
		/// Fixed depth values set the layers: stage art 100, blips 40, labels 30, selection rings
		/// 20, info box 10, info text and hover glow 5, and prompts 1 or 0.
		/// </summary>
		public void Draw()
		{
            if(inSaveScreen)
            {
                saveScreen.Draw();
                DrawOnScreenInstructions();
            }

			// A full-screen black overlay whose opacity is 1 - contentsAlpha, which gives both the
			// fade-in and the fade-out.
			renderer.DrawBuffered(def.FillRenderableObject, new Vector2(Game.WindowWidth, Game.WindowHeight), 0, Game.ScreenCentre, 0, new Color(Color.Black, 1f - contentsAlpha.Value), true);
			if(flashAlpha != null)
			{
				renderer.DrawBuffered(def.FillRenderableObject, new Vector2(Game.WindowWidth, Game.WindowHeight), 0, Game.ScreenCentre, 0, new Color(Color.White, flashAlpha.Value), true);
			}

			// Full opacity unless an A-triggered fade of the intro or epilogue text is running.
			float introOutroTextAlpha = 1f;
            if(introOutroAlpha != null)
                introOutroTextAlpha = introOutroAlpha.Value;

            // The epilogue is drawn only inside the animation, and the introduction only outside
            // it. The introduction therefore disappears as soon as its end starts the advance
            // animation.
            if(galaxyMapAnimate)
            {
                if(displayOutro)
                {
                    continueInstruction.Draw(renderer, new Vector2(800, 650), new Vector2(20, 0), HTextAlignment.Left);
                    renderer.DrawBuffered(def.IntroOutroBackgroundRenderableObject, 1f, 0f, Game.ScreenCentre, 3, new Color(Color.Black, 0.75f * introOutroTextAlpha), true);
                    renderer.DrawBuffered(def.IntroOutroOverlayRenderableObject, 1f, 0f, Game.ScreenCentre, 1, new Color(Color.White, introOutroTextAlpha), true);
                    var gameData = Game.GameData;
                    renderer.DrawTextBuffered(gameData.IntroOutroTitleFont, "Epilogue", new Vector2(96, 54), new Color(gameData.IntroOutroTitleColour, introOutroTextAlpha), HTextAlignment.Left, VTextAlignment.Top, 2, true);
                    renderer.DrawWordWrappedTextBuffered(gameData.IntroOutroTextFont, gameData.OutroText, Game.ScreenCentre, new Vector2(1000, 450), 
                        new Color(gameData.IntroOutroTextColour, introOutroTextAlpha), HTextAlignment.Left, VTextAlignment.Top, 2, true);
                }
            }
            else if(displayIntro)
            {
                continueInstruction.Draw(renderer, new Vector2(800, 650), new Vector2(20, 0), HTextAlignment.Left);
                renderer.DrawBuffered(def.IntroOutroBackgroundRenderableObject, 1f, 0f, Game.ScreenCentre, 3, new Color(Color.Black, 0.75f * introOutroTextAlpha), true);
                renderer.DrawBuffered(def.IntroOutroOverlayRenderableObject, 1f, 0f, Game.ScreenCentre, 1, new Color(Color.White, introOutroTextAlpha), true);
                var gameData = Game.GameData;
                renderer.DrawTextBuffered(gameData.IntroOutroTitleFont, "Introduction", new Vector2(96, 54), new Color(gameData.IntroOutroTitleColour, introOutroTextAlpha), HTextAlignment.Left, VTextAlignment.Top, 2, true);
                renderer.DrawWordWrappedTextBuffered(gameData.IntroOutroTextFont, gameData.IntroText, Game.ScreenCentre, new Vector2(1000, 450), 
                    new Color(gameData.IntroOutroTextColour, introOutroTextAlpha), HTextAlignment.Left, VTextAlignment.Top, 2, true);
            }

			// Sectors 0 to 6 each have their own stage art, turned by galaxyRotation about the
			// world origin; any other value draws no galaxy backdrop.
			switch(currentSector)
			{
			case 0: renderer.DrawBuffered(def.Stage0RenderableObject, 1f, galaxyRotation, new Vector2(), 100, false); break;
			case 1: renderer.DrawBuffered(def.Stage1RenderableObject, 1f, galaxyRotation, new Vector2(), 100, false); break;
			case 2: renderer.DrawBuffered(def.Stage2RenderableObject, 1f, galaxyRotation, new Vector2(), 100, false); break;
			case 3: renderer.DrawBuffered(def.Stage3RenderableObject, 1f, galaxyRotation, new Vector2(), 100, false); break;
			case 4: renderer.DrawBuffered(def.Stage4RenderableObject, 1f, galaxyRotation, new Vector2(), 100, false); break;
			case 5: renderer.DrawBuffered(def.Stage5RenderableObject, 1f, galaxyRotation, new Vector2(), 100, false); break;
			case 6: renderer.DrawBuffered(def.Stage6RenderableObject, 1f, galaxyRotation, new Vector2(), 100, false); break;
			}

			float scaledFactor = GetZoomScaleFactor();
			Vector2 scaledVector = new Vector2(scaledFactor);
			for(int i = 0; i < 11; i++)
			{
				var starSystemType = starSystemTypeArray[i];
				var starSystemState = Game.CampaignState.StarSystemState[i];
				RenderableObject blip;
				if(starSystemState.IsFriendly)
					blip = def.FriendlySystemBlip;
				else
					blip = def.EnemySystemBlip;
				Vector2 blipPos = ToScreenSpace(starSystemType.Offset);
				renderer.DrawBuffered(blip, scaledVector, 0f, blipPos, 40, true);
				// The name sits just to the right of the blip, with its left edge one scaled
				// bounding radius from the blip centre.
				renderer.DrawTextBuffered(def.SystemFontName, starSystemType.Name, scaledVector, 
				                          blipPos + new Vector2(blip.BoundingCircleRadius * scaledFactor, 0), def.SystemTextColour, HTextAlignment.Left, VTextAlignment.Centre, 30, true);
			}

			if(SelectedSystem != null && !inSaveScreen)
			{
				var starSystemType = starSystemTypeArray[(int)SelectedSystem.Value];
				var starSystemState = Game.CampaignState.StarSystemState[(int)SelectedSystem.Value];
				Vector2 blipPos = ToScreenSpace(starSystemType.Offset);
				// The two counter-rotating green rings are the same sprite; the inner one is drawn
				// at 0.934 of the scale.
				renderer.DrawBuffered(def.SelectedSystemBlip, 1f * scaledFactor, selectedBlipRotation1, blipPos, 20, new Color(0, 255, 0, 255), true);
				renderer.DrawBuffered(def.SelectedSystemBlip, 0.934f * scaledFactor, -selectedBlipRotation2, blipPos, 20, new Color(0, 255, 0, 255), true);

				// While Game.Record is true, the info box and its text are skipped.
				if(infoBoxAnim != null && Game.Record == false)
				{
					int depth = 10;
					var colour = new Color(0, 0, 0, 192);
					// The box centre: the box's top-left corner matches the top-left of the
					// configured text area, and the box is centred on the measured text size.
					var infoBoxBottomLeft = def.SystemInfoTextOffset - def.SystemInfoBoundingBoxSize / 2 + infoBoxSize / 2;
					var halfCorner = def.RoundedCornerRenderableObject.Size;
					// Half the animated size places the four rounded corners, which are rotated 0,
					// 90, -90 and 180 degrees so their curves face outward.
					var pos1 = infoBoxAnim.Value / 2;
					Vector2 topLeft = infoBoxBottomLeft - pos1;
					Vector2 topRight = infoBoxBottomLeft + new Vector2(pos1.X, -pos1.Y);
					Vector2 bottomLeft = infoBoxBottomLeft + new Vector2(-pos1.X, pos1.Y);
					Vector2 bottomRight = infoBoxBottomLeft + pos1;
					renderer.DrawBuffered(def.RoundedCornerRenderableObject, 1f, 0, topLeft, depth, colour, true);
					renderer.DrawBuffered(def.RoundedCornerRenderableObject, 1f, 90, topRight, depth, colour, true);
					renderer.DrawBuffered(def.RoundedCornerRenderableObject, 1f, -90, bottomLeft, depth, colour, true);
					renderer.DrawBuffered(def.RoundedCornerRenderableObject, 1f, 180, bottomRight, depth, colour, true);
					// Strips fill the gaps between the corners along each edge. A final fill of
					// the animated size minus one corner size covers the middle.
					var horizSize = new Vector2(topRight.X - topLeft.X - halfCorner.X, halfCorner.Y);
					var vertSize = new Vector2(halfCorner.X, bottomRight.Y - topRight.Y - halfCorner.Y);
					renderer.DrawBuffered(def.FillRenderableObject, horizSize, 0, (topLeft + topRight) / 2, depth, colour, true);
					renderer.DrawBuffered(def.FillRenderableObject, horizSize, 0, (bottomLeft + bottomRight) / 2, depth, colour, true);
					renderer.DrawBuffered(def.FillRenderableObject, vertSize, 0, (topLeft + bottomLeft) / 2, depth, colour, true);
					renderer.DrawBuffered(def.FillRenderableObject, vertSize, 0, (topRight + bottomRight) / 2, depth, colour, true);
					renderer.DrawBuffered(def.FillRenderableObject, infoBoxAnim.Value - halfCorner, 0, infoBoxBottomLeft, depth, colour, true);
				}

				if(infoBoxTextAnim != null && Game.Record == false)
				{
					// infoBoxTextAnim's value must stay between 0 and the description length, or
					// Substring would throw.
					var boundMessage = starSystemType.Description.Substring(0, infoBoxTextAnim.Value);
					renderer.DrawWordWrappedTextBuffered(def.SystemInfoFontName, boundMessage, def.SystemInfoTextOffset,
					                                     def.SystemInfoBoundingBoxSize, def.SystemInfoTextColour, HTextAlignment.Left, VTextAlignment.Top, 5, true);
				}
			}

			if(!inSaveScreen)
			{
				if(HoverSystem.HasValue)
				{
					var starSystemType = starSystemTypeArray[(int)HoverSystem.Value];
					Vector2 blipPos = ToScreenSpace(starSystemType.Offset);
					renderer.DrawBuffered(def.GlowBlip, scaledVector, 0f, blipPos, 5, true);
				}
			}

			// The intro and epilogue hide the prompt bar and the cursor.
			if(displayIntro || displayOutro)
				return;

			// The prompts sit in a row at y 650, 150 pixels apart. A disabled prompt still shows
			// its button icon, in OnScreenInstruction.DisabledColor.
			if(exitInstruction.Enabled)
				exitInstruction.Draw(renderer, new Vector2(265, 650), new Vector2(25, 0), HTextAlignment.Left, 1);
			else
				renderer.DrawBuffered(Game.GameData.BackButtonRenderableObject, 1f, 0f, new Vector2(265, 650), 1, OnScreenInstruction.DisabledColor, true);

			if(startInstruction.Enabled)
				startInstruction.Draw(renderer, new Vector2(415, 650), new Vector2(25, 0), HTextAlignment.Left, 1);
			else
				renderer.DrawBuffered(Game.GameData.StartButtonRenderableObject, 1f, 0f, new Vector2(415, 650), 1, OnScreenInstruction.DisabledColor, true);

			if(selectInstruction.Enabled)
				selectInstruction.Draw(renderer, new Vector2(565, 650), new Vector2(25, 0), HTextAlignment.Left, 1);
			else
				renderer.DrawBuffered(Game.GameData.AButtonRenderableObject, 1f, 0f, new Vector2(565, 650), 1, OnScreenInstruction.DisabledColor, true);
			
			if(backInstruction.Enabled)
				backInstruction.Draw(renderer, new Vector2(715, 650), new Vector2(25, 0), HTextAlignment.Left, 1);
			else
				renderer.DrawBuffered(Game.GameData.BButtonRenderableObject, 1f, 0f, new Vector2(715, 650), 0, OnScreenInstruction.DisabledColor, true);
			
			if(saveInstruction.Enabled)
				saveInstruction.Draw(renderer, new Vector2(865, 650), new Vector2(25, 0), HTextAlignment.Left, 1);
			else
				renderer.DrawBuffered(Game.GameData.YButtonRenderableObject, 1f, 0f, new Vector2(865, 650), 0, OnScreenInstruction.DisabledColor, true);
				
					
			if(!inSaveScreen)
			{
				// The cursor sprite is drawn fixed at the screen centre, while hit-testing in
				// Update uses inputManager.CursorPos.
				renderer.DrawBuffered(def.CursorRenderableObject, 1f, 0f, Game.ScreenCentre, 1, true);
			}
		}

		/// <summary>
		/// Cancels any running camera tweens before setting values, so a tween cannot overwrite
		/// them. The view is then centred on the galaxy origin with no rotation and zoom 0.8.
		/// </summary>
		public void Reset()
		{
			Camera.CancelMoveTo();
			Camera.CancelRotateTo();
			Camera.CancelZoomTo();
			Camera.Position = new Vector2();
			Camera.Rotation = 0;
			Camera.Zoom = 0.8f;
		}
	}
}
