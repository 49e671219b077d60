/*
 * Runs the load-game menu: Activate resets state, starts the opening animations and preselects the
 * newest save, then Update runs once per tick and Draw queues the frame from the same fields.
 * Scrolling moves SelectedIndex through ten slots while scrollIndex keeps a four-slot window
 * around it. Picking a filled slot loads it at once from the shell map, or asks through the
 * confirm dialog first during another mission. Loading copies the save into Game and starts
 * closing; Closed turns true once the closing animations end, with Load telling a load from a Back
 * exit.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace NextWar
{
    public class LoadScreen
    {
        /// <summary>
        /// Minimum ticks between two scroll steps while a direction is held, so holding it does not
        /// race across the slots.
        /// </summary>
        private const int TransferFocusDelay = 15;

        private Renderer renderer;
        private SoundManager soundManager;
        private InputManager inputManager;
        
        /// <summary>
        /// Tick of the last scroll step, compared against TransferFocusDelay in Update.
        /// </summary>
        private int transferFocusTime;
        
        public bool Closed
        { get; private set; }

        /// <summary>
        /// Reset by Activate and set true only by LoadGame; read it once Closed is true.
        /// </summary>
        public bool Load
        { get; set; }

        public int SelectedIndex
        { get; set; }

        public SaveGame[] SaveGames
        { get; set; }

        private LoadScreenDefinition def;
        private GalaxyMapDefinition gm;
        private ConfirmDialog confirmDialog;
        private AnimationFloat contentsAlpha;
        private AnimationVector2 backgroundSize;
        private bool closing;
        /// <summary>
        /// First of the four visible slots; Update keeps SelectedIndex between scrollIndex and
        /// scrollIndex + 3.
        /// </summary>
        private int scrollIndex;
        /// <summary>
        /// Ticks of the last left and right scroll steps, which Draw uses to fade each arrow's
        /// glow.
        /// </summary>
        private int leftArrowHighlightTime;
        private int rightArrowHighlightTime;
        private MapType[] mapTypes;
        private bool inConfirmDialog;
        private OnScreenInstruction selectInstruction = new OnScreenInstruction(Buttons.Start, "Select");
        private OnScreenInstruction backInstruction = new OnScreenInstruction(Buttons.Back, "Back");

        public LoadScreen(Renderer renderer, SoundManager soundManager, InputManager inputManager,
            LoadScreenDefinition def, GalaxyMapDefinition galaxyMapDefinition,  ConfirmDialogDefinition confirmDialogDefinition, MapType[] mapTypes)
        {
            this.renderer = renderer;
            this.soundManager = soundManager;
            this.inputManager = inputManager;
            this.def = def;
            this.gm = galaxyMapDefinition;
            this.mapTypes = mapTypes;
            
            confirmDialog = new ConfirmDialog(renderer, soundManager, inputManager, confirmDialogDefinition);

            // Both instructions are registered only here; Activate, Close and Update just toggle
            // their Enabled flags, so each new LoadScreen adds another pair.
            Game.OnScreenInstructions.Add(selectInstruction);
            Game.OnScreenInstructions.Add(backInstruction);
        }

        public void Activate()
        {
            closing = false;
            Closed = false;
            Load = false;
            inConfirmDialog = false;
            
            // Contents stay invisible until the background finishes growing at time 12, then fade
            // in by time 20.
            contentsAlpha = new AnimationFloat(new ControlPoint<float>[]
                {
                    new ControlPoint<float>(0, 0, TransitionType.Lerp),
                    new ControlPoint<float>(0, 12, TransitionType.Lerp),
                    new ControlPoint<float>(1, 20, TransitionType.Lerp)
                });

            // The background opens as a thin strip first (full width, 5% height at time 6), then
            // grows to full height at 12.
            backgroundSize = new AnimationVector2(new ControlPoint<Vector2>[]
                {
                    new ControlPoint<Vector2>(new Vector2(0, 0), 0, TransitionType.Lerp),
                    new ControlPoint<Vector2>(new Vector2(1, 0.05f), 6, TransitionType.Lerp),
                    new ControlPoint<Vector2>(new Vector2(1, 1), 12, TransitionType.Lerp)
                });

            SaveGames = Game.GetSavedGames(inputManager);

            // Picks the newest non-null save, staying at 0 if every slot is null. Example: slots
            // [null, A at time 5, B at time 9] select 1 because slot 0 is null, then 2 because 9 >
            // 5.
            int selectedIndex = 0;
            for(int i=0; i<SaveGames.Length; i++)
            {
                if (SaveGames[i] != null)
                {
                    if (SaveGames[selectedIndex] == null || SaveGames[i].Timestamp > SaveGames[selectedIndex].Timestamp)
                    {
                        selectedIndex = i;
                    }
                }
            }

            SelectedIndex = selectedIndex;
        }

        public void Deactivate()
        {

        }

        /// <summary>
        /// Plays the opening in reverse: contents fade out by time 5 while the background shrinks
        /// to a strip at 6 and to nothing at 12. Update sets Closed once both animations finish.
        /// </summary>
        private void Close()
        {
            closing = true;

            selectInstruction.Enabled = false;
            backInstruction.Enabled = false;

            contentsAlpha = new AnimationFloat(new ControlPoint<float>[]
                {
                    new ControlPoint<float>(1, 0, TransitionType.Lerp),
                    new ControlPoint<float>(0, 5, TransitionType.Lerp)
                });

            backgroundSize = new AnimationVector2(new ControlPoint<Vector2>[]
                {
                    new ControlPoint<Vector2>(new Vector2(1, 1), 0, TransitionType.Lerp),
                    new ControlPoint<Vector2>(new Vector2(1, 0.05f), 6, TransitionType.Lerp),
                    new ControlPoint<Vector2>(new Vector2(0, 0), 12, TransitionType.Lerp)
                });
        }

        /// <summary>
        /// Copies the chosen save's campaign state, last mission and play time into Game before
        /// closing. Close leaves Load alone, so Load still reads true when Closed turns true.
        /// </summary>
        private void LoadGame()
        {
            Game.CampaignState = SaveGames[SelectedIndex].CampaignState;
            Game.LastMission = SaveGames[SelectedIndex].LastMission;
            Game.PlayTime = SaveGames[SelectedIndex].PlayTime;

            Close();

            Load = true;
        }

        private bool ScrollLeft()
        {
            // && binds before ||, so the stick counts only when it is past -0.5 and
            // LeftThumbstickLeft is also down, while DPadLeft counts on its own.
            return (inputManager.ThumbSticks.Left.X < -0.5f && inputManager.IsButtonDown(Buttons.LeftThumbstickLeft) || inputManager.IsButtonDown(Buttons.DPadLeft));
        }

        private bool ScrollRight()
        {
            // Mirror of ScrollLeft, with the stick past +0.5.
            return (inputManager.ThumbSticks.Left.X > 0.5f && inputManager.IsButtonDown(Buttons.LeftThumbstickRight) || inputManager.IsButtonDown(Buttons.DPadRight));
        }

        public void Update()
        {
            // Animations advance before any branch, so the closing ones keep running while input
            // is ignored.
            this.contentsAlpha.Update();
            this.backgroundSize.Update();
            
            if (closing)
            {
                // Closed is reported only after both closing animations end, so the caller never
                // drops the screen mid-animation.
                if (contentsAlpha.Finished && backgroundSize.Finished)
                {
                    Closed = true;
                }

                return;
            }

            // While the dialog is up it alone gets input, and the menu's instructions stay hidden.
            if (inConfirmDialog)
            {
                backInstruction.Enabled = false;
                selectInstruction.Enabled = false;

                confirmDialog.Update();

                if (confirmDialog.Closed)
                {
                    confirmDialog.Deactivate();
                    inConfirmDialog = false;

                    // A true ConfirmIndex loads the save; otherwise the menu resumes next tick
                    // with the same selection.
                    if (confirmDialog.ConfirmIndex)
                    {
                        LoadGame();
                    }
                }

                return;
            }



            // Back is offered only once the opening animations end, and Select whenever the chosen
            // slot holds a save.
            if (contentsAlpha.Finished && backgroundSize.Finished)
            {
                backInstruction.Enabled = true;
            }

            selectInstruction.Enabled = SaveGames[SelectedIndex] != null ? true : false;

            // Scroll steps are limited to one per TransferFocusDelay ticks. Left stops at slot 0
            // and right at slot 9, so SaveGames is expected to hold ten slots.
            if (Game.TicksSince(transferFocusTime) >= TransferFocusDelay)
            {
                if (ScrollLeft() && SelectedIndex != 0)
                {
                    SelectedIndex--;
                    transferFocusTime = Game.TickCount;
                    leftArrowHighlightTime = Game.TickCount;
                }
                else if (ScrollRight() && SelectedIndex != 9)
                {
                    SelectedIndex++;
                    transferFocusTime = Game.TickCount;
                    rightArrowHighlightTime = Game.TickCount;
                }
            }

            // Shifts the four-slot window just far enough to contain SelectedIndex. Example:
            // SelectedIndex 5 with scrollIndex 1 moves scrollIndex to 2, showing slots 2 to 5.
            while (SelectedIndex < scrollIndex)
            {
                scrollIndex--;
            }

            while (SelectedIndex >= scrollIndex + 4)
            {
                scrollIndex++;
            }

            // Back only starts closing; Load stays false.
            if (inputManager.IsPressed(Buttons.Back))
            {
                Close();
            }

            if (inputManager.IsPressed(Buttons.Start) && SaveGames[SelectedIndex] != null)
            {
                // Away from the shell map a mission is in progress, so loading goes through the
                // confirm dialog; on the shell map it loads at once.
                if (Game.MissionState.Map.Type != Game.GameData.ShellMap)
                {
                    inConfirmDialog = true;
                    confirmDialog.Activate();
                }
                else
                {
                    LoadGame();
                }
            }
        }

        public void Draw()
        {
            // Everything except the background takes its alpha from contentsAlpha, so it fades
            // with the opening and closing animations.
            Color colour = new Color(Color.White, contentsAlpha.Value);

            if (inConfirmDialog)
            {
                confirmDialog.Draw("You will lose all progress in this mission, and the game will return to the campaign screen.\nAre you sure?");
            }

            // Base layer for this screen: arrows and thumbnails are drawn one above it and the
            // background two above.
            int heading = 10;

            renderer.DrawTextBuffered(def.HeadingFont, "Load", new Vector2(310, 158), colour, HTextAlignment.Left, VTextAlignment.Top, heading, true);

            int leftArrowHighlightTicks = Game.TicksSince(leftArrowHighlightTime);
            int leftArrowHighlightDuration = GameMath.ToTicks(0.25f);
            // Glow alpha falls linearly from full at the scroll step to zero after a quarter
            // second, scaled by contentsAlpha; halfway through it is 0.5 times contentsAlpha.
            Color leftArrowGlow = new Color(colour, (1.0f - GameMath.Clamp((float)leftArrowHighlightTicks / (float)leftArrowHighlightDuration, 0.0f, 1.0f)) * contentsAlpha.Value);
            renderer.DrawBuffered(def.ArrowRenderableObject, 1, -90, new Vector2(340, 505), heading + 1, colour, true);
            renderer.DrawBuffered(def.ArrowGlowRenderableObject, 1, -90, new Vector2(340, 505), heading, leftArrowGlow, true);

            int rightArrowHighlightTicks = Game.TicksSince(rightArrowHighlightTime);
            int rightArrowHighlightDuration = GameMath.ToTicks(0.25f);
            Color rightArrowGlow = new Color(colour, (1.0f - GameMath.Clamp((float)rightArrowHighlightTicks / (float)rightArrowHighlightDuration, 0.0f, 1.0f)) * contentsAlpha.Value);
            renderer.DrawBuffered(def.ArrowRenderableObject, 1, 90, new Vector2(940, 505), heading + 1, colour, true);
            renderer.DrawBuffered(def.ArrowGlowRenderableObject, 1, 90, new Vector2(940, 505), heading, rightArrowGlow, true);

            // Reads SaveGames up to scrollIndex + 3; scrollIndex tops out at 6 when SelectedIndex
            // is 9, so this reaches slot 9.
            for (int i = scrollIndex; i < scrollIndex + 4; i++)
            {
                if (SaveGames[i] != null)
                {
                    // Slots are 138 pixels apart: sector thumbnail at 400, mission preview at 464,
                    // and label centred between them at 432. Example: scrollIndex 2 and i = 3 put
                    // the thumbnails at 538 and 602.
                    Vector2 position = new Vector2(400 + 138 * (i - scrollIndex), 505);
                    Vector2 position2 = new Vector2(464 + 138 * (i - scrollIndex), 505);
                    RenderableObject map = null;
                    Vector2 scale;

                    // The save's sector picks one of the seven stage images from the galaxy map
                    // definition.
                    switch (SaveGames[i].CampaignState.CurrentSector)
                    {
                        case 0:
                            map = gm.Stage0RenderableObject;
                            break;
                        case 1:
                            map = gm.Stage1RenderableObject;
                            break;
                        case 2:
                            map = gm.Stage2RenderableObject;
                            break;
                        case 3:
                            map = gm.Stage3RenderableObject;
                            break;
                        case 4:
                            map = gm.Stage4RenderableObject;
                            break;
                        case 5:
                            map = gm.Stage5RenderableObject;
                            break;
                        case 6:
                            map = gm.Stage6RenderableObject;
                            break;
                    }

                    // Dividing the 64-pixel target by the image size gives the scale, so any
                    // source size draws as a 64 by 64 thumbnail.
                    scale = new Vector2(64, 64) / map.Size;
                    renderer.DrawBuffered(map, scale, 0, position, heading + 1, colour, true);

                    foreach (MapType type in mapTypes)
                    {
                        // The preview is found by matching the save's LastMission to a map's
                        // DisplayName. The first match with a preview wins, and no preview is
                        // drawn if nothing matches.
                        if (type.DisplayName == SaveGames[i].LastMission && type.PreviewRenderableObject != null)
                        {
                            scale = new Vector2(64, 64) / type.PreviewRenderableObject.Size;
                            renderer.DrawBuffered(type.PreviewRenderableObject, scale, 0, position2, heading + 1, colour, true);

                            break;
                        }
                    }
                    // A filled slot 0 is labelled AUTO and an empty one is left blank; other empty
                    // slots show EMPTY.
                    if (i == 0)
                        renderer.DrawTextBuffered(def.TextFont, "AUTO", new Vector2(432, 505), colour,
                            HTextAlignment.Centre, VTextAlignment.Centre, heading, true);
                }
                else if (i != 0)
                    renderer.DrawTextBuffered(def.TextFont, "EMPTY", new Vector2(432 + 138 * (i - scrollIndex), 505), colour,
                        HTextAlignment.Centre, VTextAlignment.Centre, heading, true);
            }

            // The detail panel repeats both images at 192 pixels, with the save's text centred
            // between them.
            if (SaveGames[SelectedIndex] != null)
            {
                SaveGame save = SaveGames[SelectedIndex];

                Vector2 position = new Vector2(419, 335);
                RenderableObject map = null;
                
                switch (save.CampaignState.CurrentSector)
                {
                    case 0:
                        map = gm.Stage0RenderableObject;
                        break;
                    case 1:
                        map = gm.Stage1RenderableObject;
                        break;
                    case 2:
                        map = gm.Stage2RenderableObject;
                        break;
                    case 3:
                        map = gm.Stage3RenderableObject;
                        break;
                    case 4:
                        map = gm.Stage4RenderableObject;
                        break;
                    case 5:
                        map = gm.Stage5RenderableObject;
                        break;
                    case 6:
                        map = gm.Stage6RenderableObject;
                        break;
                }

                Vector2 scale = new Vector2(192, 192) / map.Size;
                renderer.DrawBuffered(map, scale, 0, position, heading, colour, true);

                // Keeps whole seconds only, so 3725.8 seconds of play time shows as 01:02:05.
                TimeSpan time = new TimeSpan(0, 0, (int)save.PlayTime.TotalSeconds);

                string str = save.LastMission + '\n' + save.Timestamp.ToShortDateString() + "\n\nPlay Time:\n" + time.ToString();

                renderer.DrawTextBuffered(def.TextFont, str, new Vector2(641, 335), colour,
                    HTextAlignment.Centre, VTextAlignment.Centre, heading, true);

                foreach (MapType type in mapTypes)
                {
                    if (type.DisplayName == save.LastMission && type.PreviewRenderableObject != null)
                    {
                        scale = new Vector2(192, 192) / type.PreviewRenderableObject.Size;
                        renderer.DrawBuffered(type.PreviewRenderableObject, scale, 0, new Vector2(863, 335), heading, colour, true);

                        break;
                    }
                }

            }
            else
            {
                renderer.DrawTextBuffered(def.TextFont, "Empty save slot", new Vector2(641, 335), colour,
                    HTextAlignment.Centre, VTextAlignment.Centre, heading, true);
            }

            // The selection marker sits at the label position of the selected slot within the
            // visible window.
            float x = 432 + 138 * (SelectedIndex - scrollIndex);
            renderer.DrawBuffered(def.SelectedRenderableObject, 1, 0, new Vector2(x, 505), heading, colour, true);

            // The background ignores contentsAlpha and uses plain white, animating through its
            // scale instead.
            renderer.DrawBuffered(def.BackgroundRenderableObject, backgroundSize.Value, 0, Game.ScreenCentre, heading + 2, Color.White, true);
        }
    }
}
