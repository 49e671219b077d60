/*
 * Runs the title menu as a small state machine. Update and Draw switch on CurrentScreen: they
 * either handle the seven menu buttons directly or pass control to one of the owned sub-screens
 * (continue dialog, galaxy map, skirmish, load, options, credits, how-to-play). To leave the menu,
 * Update records the target in nextScreen, calls Deactivate to start the closing animation, and
 * activates the target at once. The target only becomes CurrentScreen after the background and
 * logo animations finish. When a sub-screen reports Closed, Activate reloads save games and
 * replays the opening animation. Guide.IsTrialMode is checked on each update and selects which
 * MainMenuDefinition lays out the buttons.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace NextWar
{
    public class MainMenu
    {
        /// <summary>
        /// Starts true, so the constructor lays out the trial buttons. The first Update that finds
        /// Guide.IsTrialMode false rebuilds them from normalDef.
        /// </summary>
        private bool trialMode = true;

        /// <summary>
        /// Creates every sub-screen and builds the menu buttons, each at Game.ScreenCentre plus its
        /// offset from def. trialMode is still true here, so def returns trialDef and all seven
        /// buttons, including purchase, use the trial layout.
        /// </summary>
        public MainMenu(
            Renderer renderer,
            SoundManager soundManager,
            InputManager inputManager,
            MainMenuDefinition normalDef,
            MainMenuDefinition trialDef,
            SkirmishScreenDefinition skirmishScreenDef,
            GalaxyMapDefinition galaxyMapDefinition,
            OptionsScreenDefinition optionsScreenDef,
            LoadScreenDefinition loadScreenDef,
            SaveScreenDefinition saveScreenDef,
            CreditsScreenDefinition creditsScreenDefinition,
            ConfirmDialogDefinition confirmDialogDefinition,
            MessageBoxDefinition messageBoxDefinition,
            ContinueDialogDefinition continueDialogDefinition,
            StarSystemType[] starSystemTypes,
            MapType[] mapList,
            Game parent,
            ConfirmDialogDefinition exitConfirmDialogDefinition
        )
        {
            this.parent = parent;
            this.renderer = renderer;
            this.soundManager = soundManager;
            this.inputManager = inputManager;
            this.normalDef = normalDef;
            this.trialDef = trialDef;
            this.mapList = mapList;
            this.gm = galaxyMapDefinition;
            this.starSystemTypes = starSystemTypes;
            // Saved once so Activate and Deactivate can restore the menu camera after the galaxy
            // map has replaced renderer.Camera.
            this.defaultCamera = renderer.Camera;
            skirmishScreen = new SkirmishScreen(renderer, soundManager, inputManager,
                skirmishScreenDef );
            // This call must come after skirmishScreen is created and gm is assigned, because it
            // reads the galaxy map definition's maps and hands the finished list to
            // skirmishScreen.
            UpdateSkirmishMapList();
            galaxyMap = new GalaxyMap( renderer,  soundManager,  inputManager,
                 galaxyMapDefinition, saveScreenDef, confirmDialogDefinition, messageBoxDefinition, mapList, starSystemTypes );
            optionsScreen = new OptionsScreen(renderer,soundManager, inputManager,optionsScreenDef );
            loadScreen = new LoadScreen(renderer,soundManager,inputManager,loadScreenDef,galaxyMapDefinition,confirmDialogDefinition, mapList);
            this.creditsScreen = new CreditsScreen(renderer, soundManager, inputManager, creditsScreenDefinition );
            this.continueDialog = new ContinueDialog(renderer, soundManager, inputManager, continueDialogDefinition );

            this.exitConfirmDialog = new ConfirmDialog(
                    renderer, soundManager, inputManager,
                    exitConfirmDialogDefinition );

            this.howToPlayScreen = new HowToPlayScreen(renderer, soundManager, inputManager );

            this.messageBox = new MessageBox(renderer,soundManager,inputManager,messageBoxDefinition);

            // Every button shares depth ButtonZ. For example, an offset of (0, -100) places a
            // button at Game.ScreenCentre plus (0, -100).
            this.campaignButton = new Button(
                    renderer, soundManager, inputManager,
                    def.CampaignButton, Game.ScreenCentre + def.CampaignButtonOffset,
                    ButtonZ);
            this.skirmishButton = new Button(
                    renderer, soundManager, inputManager,
                    def.SkirmishButton, Game.ScreenCentre + def.SkirmishButtonOffset,
                    ButtonZ);
            this.howToPlayButton = new Button(
                    renderer, soundManager, inputManager,
                    def.HowToPlayButton, Game.ScreenCentre + def.HowToPlayButtonOffset,
                    ButtonZ);
            this.optionsButton = new Button(
                    renderer, soundManager, inputManager,
                    def.OptionsButton, Game.ScreenCentre + def.OptionsButtonOffset,
                    ButtonZ);
            this.creditsButton = new Button(
                    renderer, soundManager, inputManager,
                    def.CreditsButton, Game.ScreenCentre + def.CreditsButtonOffset,
                    ButtonZ);
            this.exitButton = new Button(
                    renderer, soundManager, inputManager,
                    def.ExitButton, Game.ScreenCentre + def.ExitButtonOffset,
                    ButtonZ);
            this.purchaseButton = new Button(
                    renderer, soundManager, inputManager,
                    def.PurchaseButton, Game.ScreenCentre + def.PurchaseButtonOffset,
                    ButtonZ);

            // Links the buttons into a closed vertical ring: campaign, skirmish, how to play,
            // options, credits, exit, purchase. Down on purchase wraps to campaign, and up on
            // campaign wraps to purchase.
            this.campaignButton.ButtonUp = purchaseButton;
            this.campaignButton.ButtonDown = skirmishButton;
            this.skirmishButton.ButtonUp = campaignButton;
            this.skirmishButton.ButtonDown = howToPlayButton;
            this.howToPlayButton.ButtonUp = skirmishButton;
            this.howToPlayButton.ButtonDown = optionsButton;
            this.optionsButton.ButtonUp = howToPlayButton;
            this.optionsButton.ButtonDown = creditsButton;
            this.creditsButton.ButtonUp = optionsButton;
            this.creditsButton.ButtonDown = exitButton;
            this.exitButton.ButtonUp = creditsButton;
            this.exitButton.ButtonDown = purchaseButton;
            this.purchaseButton.ButtonUp = exitButton;
            this.purchaseButton.ButtonDown = campaignButton;
            // Only campaign is given focus at the start, so up/down navigation through the ring
            // begins there.
            this.campaignButton.HasFocus = true;
        }

        /// <summary>
        /// None means the menu itself is showing, including while it animates out. Each other value
        /// names the sub-screen that Update and Draw pass control to.
        /// </summary>
        public enum Screen
        {
            None,
            Continue,
            GalaxyMap,
            Skirmish,
            Load,
            Options,
            Credits,
            HowToPlay
        }

        /// <summary>
        /// Reads trialMode every time it is used, so each button creation and each Draw follows the
        /// current mode. That is why Update changes trialMode before rebuilding the buttons.
        /// </summary>
        private MainMenuDefinition def
        {
            get { return trialMode ? trialDef : normalDef; }
        }

        public Screen CurrentScreen { get; set; }
        private Renderer renderer;
        private SoundManager soundManager;
        private InputManager inputManager;
        private MainMenuDefinition normalDef;
        private MainMenuDefinition trialDef;
        /// <summary>
        /// Galaxy map definition; UpdateSkirmishMapList reads its ten fixed star-system maps.
        /// </summary>
        private GalaxyMapDefinition gm;

        private Button campaignButton;
        private Button skirmishButton;
        private Button howToPlayButton;
        private Button optionsButton;
        private Button creditsButton;
        private Button exitButton;
        private Button purchaseButton;

        /// <summary>
        /// Per-button visibility flags, re-rolled every second tick in Update against buttonAnim.
        /// Draw skips any button whose flag is false, which makes the buttons flicker during the
        /// opening and closing animations.
        /// </summary>
        private bool drawCampaignButton;
        private bool drawSkirmishButton;
        private bool drawHowToPlayButton;
        private bool drawOptionsButton;
        private bool drawCreditsButton;
        private bool drawExitButton;
        private bool drawPurchaseButton;

        // maps
        private MapType [] mapList;
        /// <summary>
        /// Rebuilt in place by UpdateSkirmishMapList; the same list instance is handed to
        /// skirmishScreen on every call.
        /// </summary>
        private List<MapType> skirmishMapList = new List<MapType>();
        /// <summary>
        /// Filled by Activate from Game.GetSavedGames. The campaign and continue logic treat null
        /// entries as empty slots.
        /// </summary>
        public SaveGame[] SaveGames { get; set; }

        private SkirmishScreen skirmishScreen;

        private OptionsScreen optionsScreen;

        private LoadScreen loadScreen;
        
        private GalaxyMap galaxyMap;

        private CreditsScreen creditsScreen;

        private ContinueDialog continueDialog;

        private MessageBox messageBox;

        private ConfirmDialog exitConfirmDialog;

        private GameCamera defaultCamera;

        /// <summary>
        /// Indexed by the galaxy map's SelectedSystem when a campaign mission is launched.
        /// </summary>
        private StarSystemType[] starSystemTypes;

        private HowToPlayScreen howToPlayScreen;

        /// <summary>
        /// Null while the menu is idle and accepting presses. When a button leaves the menu, this
        /// holds the screen to switch to once the closing animation ends, and it stops button
        /// updates until then.
        /// </summary>
        private Screen? nextScreen = null;
        /// <summary>
        /// inConfirmDialog and inMessageBox make the exit dialog or the purchase error box modal:
        /// while either is set, Update gives input only to that dialog.
        /// </summary>
        private bool inConfirmDialog = false;
        private bool inMessageBox = false;
        private const int ButtonZ = 3;
        private const int ButtonSkipTime = 3;
        /// <summary>
        /// In the closing animation, the buttons have fully faded at this time and the background
        /// starts collapsing. The closing sequence ends at 72, twelve units later.
        /// </summary>
        private const int ButtonAnimTime = 60;

        /// <summary>
        /// All three animations are recreated by AnimateOpening or AnimateClosing. Update advances
        /// them on every tick that has no trial-mode change, and a pending transition waits for
        /// backgroundSize and logoAlpha to finish.
        /// </summary>
        private AnimationVector2 backgroundSize;
        private AnimationFloat logoAlpha;
        private AnimationFloat buttonAnim;
        private Game parent;

        /// <summary>
        /// Builds the animation for leaving the menu. buttonAnim falls from 1 to 0 over
        /// ButtonAnimTime while the background and logo are held at full. The background then
        /// squeezes to a 1 x 0.05 strip by time 66 and to nothing by 72, while the logo fades out
        /// between 60 and 72.
        /// </summary>
        private void AnimateClosing()
        {
            this.backgroundSize = new AnimationVector2(
                new ControlPoint<Vector2>(new Vector2(1, 1), 0, TransitionType.Lerp ),
                new ControlPoint<Vector2>( new Vector2(1,1), ButtonAnimTime, TransitionType.Lerp),
                new ControlPoint<Vector2>( new Vector2(1,0.05f), 66, TransitionType.Lerp),
                new ControlPoint<Vector2>( new Vector2(0,0), 72, TransitionType.Lerp)
                );

            this.logoAlpha = new AnimationFloat(
                new ControlPoint<float>(1, 0, TransitionType.Lerp ),
                new ControlPoint<float>( 1, ButtonAnimTime, TransitionType.Lerp),
                new ControlPoint<float>( 0, 72, TransitionType.Lerp)
            );

            this.buttonAnim = new AnimationFloat(
                new ControlPoint<float>(1, 0, TransitionType.Lerp),
                new ControlPoint<float>(0, ButtonAnimTime, TransitionType.Lerp)
                );
        }

        /// <summary>
        /// Plays the closing sequence in reverse on a shorter clock. The background grows from
        /// nothing to a full-width 1 x 0.05 strip by time 6 and to full height by 12, while the
        /// logo fades in. buttonAnim then rises from 0 to 1 between 12 and 72, so buttons start
        /// appearing only once the background is open.
        /// </summary>
        private void AnimateOpening()
        {
            this.backgroundSize = new AnimationVector2(
                new ControlPoint<Vector2>(new Vector2(0, 0), 0, TransitionType.Lerp ),
                new ControlPoint<Vector2>(new Vector2(1, 0.05f), 6, TransitionType.Lerp),
                new ControlPoint<Vector2>(new Vector2(1, 1), 12, TransitionType.Lerp)
                );
           
            this.logoAlpha = new AnimationFloat(
                new ControlPoint<float>( 0, 0, TransitionType.Lerp ),
                new ControlPoint<float>( 1, 12, TransitionType.Lerp)
            );

            this.buttonAnim = new AnimationFloat(
                new ControlPoint<float>(0, 12, TransitionType.Lerp),
                new ControlPoint<float>(1, 72, TransitionType.Lerp)
                );
        }

        /// <summary>
        /// Rebuilds the list the skirmish screen offers: every mapList entry flagged IsSkirmish, in
        /// array order, then the ten star-system maps below in fixed order. Clearing first stops
        /// repeated calls (construction and every Skirmish press) from duplicating maps. Example:
        /// if two mapList entries are skirmish maps, skirmishScreen gets twelve entries, with the
        /// Capella map third.
        /// </summary>
        public void UpdateSkirmishMapList()
        {
            this.skirmishMapList.Clear();
            foreach (MapType m in mapList)
            {
                if (m.IsSkirmish)
                {
                    this.skirmishMapList.Add(m);
                }
            }
            this.skirmishMapList.Add(gm.CapellaMap);
            this.skirmishMapList.Add(gm.ArcturusMap);
            this.skirmishMapList.Add(gm.EpsilonEridaniMap);
            this.skirmishMapList.Add(gm.AlphaCentauriMap);
            this.skirmishMapList.Add(gm.HyperionMap);
            this.skirmishMapList.Add(gm.ProcyonMap);
            this.skirmishMapList.Add(gm.PrometheusMap);
            this.skirmishMapList.Add(gm.SolMap);
            this.skirmishMapList.Add(gm.TauCetiMap);
            this.skirmishMapList.Add(gm.VegaMap);
            this.skirmishScreen.SetMapList(this.skirmishMapList);
        }

        /// <summary>
        /// Switches straight to the galaxy map and starts its animation. Unlike GoToGalaxyMap, it
        /// neither resets the map nor changes renderer.Camera.
        /// </summary>
        public void DisplayGalaxyMapAnimation()
        {
            this.CurrentScreen = Screen.GalaxyMap;
            this.galaxyMap.DisplayAnimation();
        }

        /// <summary>
        /// Enters the galaxy map at once, with no closing animation. The camera is swapped first,
        /// then Reset and Activate are called; the Continue and Load paths in Update use the same
        /// order.
        /// </summary>
        public void GoToGalaxyMap()
        {
            this.CurrentScreen = Screen.GalaxyMap;
            this.renderer.Camera = this.galaxyMap.Camera;
            this.galaxyMap.Reset();
            this.galaxyMap.Activate();
        }

        /// <summary>
        /// Returns to the idle menu. It clears any pending transition, restores the menu camera,
        /// reloads SaveGames so the campaign button sees saves made since the last visit, and
        /// restarts the opening animation. Every sub-screen close path in Update ends here.
        /// </summary>
        public void Activate()
        {
            this.CurrentScreen = Screen.None;
            this.nextScreen = null;
            this.renderer.Camera = this.defaultCamera;

            this.SaveGames = Game.GetSavedGames(this.inputManager);

            this.AnimateOpening();
        }

        /// <summary>
        /// Starts the closing animation but leaves CurrentScreen unchanged. When CurrentScreen is
        /// None, Update keeps running the animation and switches to nextScreen once it finishes.
        /// The galaxy map and skirmish launch paths call this without setting nextScreen, because
        /// they hand off to OnNewSkirmish instead.
        /// </summary>
        public void Deactivate()
        {
            this.AnimateClosing();
            this.renderer.Camera = this.defaultCamera;
        }

        /// <summary>
        /// Called once per tick. A change in Guide.IsTrialMode overrides everything else on that
        /// tick. Otherwise the animations advance and input goes to the first that applies: exit
        /// dialog, message box, then the current screen.
        /// </summary>
        public void Update()
        {
            // trialMode is cleared before the buttons are rebuilt so that def returns normalDef
            // for their layout.
            if (trialMode && !Guide.IsTrialMode)
            {
                // Deactivate trial mode.
                trialMode = false;
                // Only six buttons are rebuilt here. The purchase button keeps its trial instance,
                // and Draw hides it because trialMode is now false.
                campaignButton = new Button(
                    renderer, soundManager, inputManager,
                    def.CampaignButton, Game.ScreenCentre + def.CampaignButtonOffset,
                    ButtonZ);
                skirmishButton = new Button(
                        renderer, soundManager, inputManager,
                        def.SkirmishButton, Game.ScreenCentre + def.SkirmishButtonOffset,
                        ButtonZ);
                howToPlayButton = new Button(
                        renderer, soundManager, inputManager,
                        def.HowToPlayButton, Game.ScreenCentre + def.HowToPlayButtonOffset,
                        ButtonZ);
                optionsButton = new Button(
                        renderer, soundManager, inputManager,
                        def.OptionsButton, Game.ScreenCentre + def.OptionsButtonOffset,
                        ButtonZ);
                creditsButton = new Button(
                        renderer, soundManager, inputManager,
                        def.CreditsButton, Game.ScreenCentre + def.CreditsButtonOffset,
                        ButtonZ);
                exitButton = new Button(
                        renderer, soundManager, inputManager,
                        def.ExitButton, Game.ScreenCentre + def.ExitButtonOffset,
                        ButtonZ);
                // In the full-game ring, exit wraps back to campaign, so purchase is left out of
                // up/down navigation.
                campaignButton.ButtonUp = exitButton;
                campaignButton.ButtonDown = skirmishButton;
                skirmishButton.ButtonUp = campaignButton;
                skirmishButton.ButtonDown = howToPlayButton;
                howToPlayButton.ButtonUp = skirmishButton;
                howToPlayButton.ButtonDown = optionsButton;
                optionsButton.ButtonUp = howToPlayButton;
                optionsButton.ButtonDown = creditsButton;
                creditsButton.ButtonUp = optionsButton;
                creditsButton.ButtonDown = exitButton;
                exitButton.ButtonUp = creditsButton;
                exitButton.ButtonDown = campaignButton;
                campaignButton.HasFocus = true;
                // Resets to the idle menu and replays the opening animation, whatever screen was
                // showing. The animations are not advanced on this tick.
                Activate();
            }
            else if (!trialMode && Guide.IsTrialMode)
            {
                // Activate trial mode
                trialMode = true;
                // trialMode was set first, so all seven buttons are rebuilt from trialDef, and
                // purchase rejoins the ring between exit and campaign.
                campaignButton = new Button(
                    renderer, soundManager, inputManager,
                    def.CampaignButton, Game.ScreenCentre + def.CampaignButtonOffset,
                    ButtonZ);
                skirmishButton = new Button(
                    renderer, soundManager, inputManager,
                    def.SkirmishButton, Game.ScreenCentre + def.SkirmishButtonOffset,
                    ButtonZ);
                howToPlayButton = new Button(
                    renderer, soundManager, inputManager,
                    def.HowToPlayButton, Game.ScreenCentre + def.HowToPlayButtonOffset,
                    ButtonZ);
                optionsButton = new Button(
                    renderer, soundManager, inputManager,
                    def.OptionsButton, Game.ScreenCentre + def.OptionsButtonOffset,
                    ButtonZ);
                creditsButton = new Button(
                    renderer, soundManager, inputManager,
                    def.CreditsButton, Game.ScreenCentre + def.CreditsButtonOffset,
                    ButtonZ);
                exitButton = new Button(
                    renderer, soundManager, inputManager,
                    def.ExitButton, Game.ScreenCentre + def.ExitButtonOffset,
                    ButtonZ);
                purchaseButton = new Button(
                    renderer, soundManager, inputManager,
                    def.PurchaseButton, Game.ScreenCentre + def.PurchaseButtonOffset,
                    ButtonZ);
                campaignButton.ButtonUp = purchaseButton;
                campaignButton.ButtonDown = skirmishButton;
                skirmishButton.ButtonUp = campaignButton;
                skirmishButton.ButtonDown = howToPlayButton;
                howToPlayButton.ButtonUp = skirmishButton;
                howToPlayButton.ButtonDown = optionsButton;
                optionsButton.ButtonUp = howToPlayButton;
                optionsButton.ButtonDown = creditsButton;
                creditsButton.ButtonUp = optionsButton;
                creditsButton.ButtonDown = exitButton;
                exitButton.ButtonUp = creditsButton;
                exitButton.ButtonDown = purchaseButton;
                purchaseButton.ButtonUp = exitButton;
                purchaseButton.ButtonDown = campaignButton;
                campaignButton.HasFocus = true;
                Activate();
            }
            else
            {
                // Continue as normal.
                backgroundSize.Update();
                this.logoAlpha.Update();
                this.buttonAnim.Update();

                // While the exit dialog is open, nothing else receives input. The game exits only
                // if the dialog closes with ConfirmIndex true; any other close returns to the idle
                // menu.
                if (this.inConfirmDialog)
                {
                    this.exitConfirmDialog.Update();
                    if (this.exitConfirmDialog.Closed)
                    {
                        this.exitConfirmDialog.Deactivate();
                        this.inConfirmDialog = false;
                        if (this.exitConfirmDialog.ConfirmIndex)
                        {
                            this.parent.Exit();
                        }
                    }
                }
                else if (this.inMessageBox)
                {
                    this.messageBox.Update();
                    // The message box has no outcome to act on; when it closes, only the modal
                    // flag is cleared.
                    if (this.messageBox.Closed)
                    {
                        this.messageBox.Deactivate();
                        this.inMessageBox = false;
                    }
                }
                else
                {
                    switch (this.CurrentScreen)
                    {
                        case Screen.None:
                            {
                                // Visibility is re-rolled every second tick: each button is drawn
                                // only if a fresh random value is at most buttonAnim. Example: at
                                // time 42 of the opening, halfway through the 12-to-72 rise,
                                // buttonAnim is 0.5. Higher values let more rolls pass, so the
                                // flicker steadies as the animation proceeds.
                                if (Game.TickCount % 2 == 0)
                                {
                                    this.drawCampaignButton = Rand.GetFloat() <= this.buttonAnim.Value;
                                    this.drawSkirmishButton = Rand.GetFloat() <= this.buttonAnim.Value;
                                    this.drawHowToPlayButton = Rand.GetFloat() <= this.buttonAnim.Value;
                                    this.drawOptionsButton = Rand.GetFloat() <= this.buttonAnim.Value;
                                    this.drawCreditsButton = Rand.GetFloat() <= this.buttonAnim.Value;
                                    this.drawExitButton = Rand.GetFloat() <= this.buttonAnim.Value;
                                    this.drawPurchaseButton = Rand.GetFloat() <= this.buttonAnim.Value;
                                }
                                // During a pending transition, buttons are not updated, so a
                                // second press cannot be taken. The switch waits for both the
                                // background and the logo to finish; buttonAnim finishes earlier,
                                // at ButtonAnimTime, and is not checked.
                                if (this.nextScreen != null)
                                {
                                    if (this.backgroundSize.Finished && this.logoAlpha.Finished)
                                    {
                                        // The target screen was already activated when its button
                                        // was pressed; from here on, Update and Draw pass control
                                        // to it. Only the galaxy map needs its own camera.
                                        this.CurrentScreen = this.nextScreen.Value;
                                        if (this.CurrentScreen == Screen.GalaxyMap)
                                        {
                                            this.renderer.Camera = this.galaxyMap.Camera;
                                        }
                                    }
                                }
                                else
                                {
                                    // All buttons update on every idle tick. Presses are then
                                    // checked in a fixed order, so if several report IsPressed on
                                    // the same tick, only the first in that order is acted on.
                                    this.campaignButton.Update();
                                    this.skirmishButton.Update();
                                    this.howToPlayButton.Update();
                                    this.optionsButton.Update();
                                    this.creditsButton.Update();
                                    this.exitButton.Update();
                                    this.purchaseButton.Update();
                                    if (this.campaignButton.IsPressed)
                                    {
                                        // Any non-null slot counts as a save. With none, the
                                        // campaign starts directly on the galaxy map using the
                                        // current Game.CampaignState. With at least one, the
                                        // continue dialog lets the player choose.
                                        bool noSavedGames = true;
                                        foreach(SaveGame sg in this.SaveGames)
                                        {
                                            if (sg != null)
                                            {
                                                noSavedGames = false;
                                                break;
                                            }
                                        }

                                        if (noSavedGames)
                                        {
                                            this.nextScreen = Screen.GalaxyMap;
                                            this.Deactivate();
                                            this.galaxyMap.Reset();
                                            this.galaxyMap.Activate();
                                            // The intro plays on this path only while the campaign
                                            // is at sector 0.
                                            if (Game.CampaignState.CurrentSector == 0)
                                            {
                                                this.galaxyMap.DisplayIntro();
                                            }
                                        }
                                        else
                                        {
                                            // Bring up the continue screen.
                                            this.nextScreen = Screen.Continue;
                                            this.Deactivate();
                                            this.continueDialog.Activate();
                                        }
                                    }
                                    else if (this.skirmishButton.IsPressed)
                                    {
                                        // The map list is rebuilt before the skirmish screen
                                        // activates, so it reflects the current mapList.
                                        this.nextScreen = Screen.Skirmish;
                                        this.UpdateSkirmishMapList();
                                        this.Deactivate();
                                        this.skirmishScreen.Activate();
                                    }
                                    else if (this.optionsButton.IsPressed)
                                    {
                                        this.nextScreen = Screen.Options;
                                        this.Deactivate();
                                        this.optionsScreen.Activate();
                                    }
                                    else if (this.creditsButton.IsPressed)
                                    {
                                        nextScreen = Screen.Credits;
                                        Deactivate();
                                        creditsScreen.Activate();
                                    }
                                    else if (this.exitButton.IsPressed)
                                    {
                                        // There is no Deactivate here: the menu stays idle and
                                        // keeps being drawn while the confirm dialog takes input
                                        // and is drawn alongside it.
                                        this.inConfirmDialog = true;
                                        this.exitConfirmDialog.Activate();
                                    }
                                    else if (this.howToPlayButton.IsPressed)
                                    {
                                        nextScreen = Screen.HowToPlay;
                                        Deactivate();
                                        howToPlayScreen.Activate();
                                    }
                                    else if (this.purchaseButton.IsPressed)
                                    {
                                        // Players who cannot buy get the error message box.
                                        // Otherwise the marketplace opens, but only when the Guide
                                        // is not already visible, so a press while it is showing
                                        // does nothing.
                                        if (!Game.CanPlayerBuyGame(inputManager.ActivePlayer))
                                        {
                                            // Show error; you can't purchase the game.
                                            this.messageBox.Activate();
                                            this.inMessageBox = true;
                                        }
                                        else if( ! Guide.IsVisible )
                                        {
                                            // Bring up the marketplace.
                                            Guide.ShowMarketplace(this.inputManager.ActivePlayer);
                                        }
                                    }
                                }
                                break;
                            }
                        case Screen.Continue:
                            {
                                // The dialog's choice is read only once it reports Closed. After
                                // the chosen state is handled, the dialog is always deactivated.
                                this.continueDialog.Update();
                                if (this.continueDialog.Closed)
                                {
                                    switch (this.continueDialog.State)
                                    {
                                        case ContinueDialog.States.Continue:
                                            {
                                                // Resume the most recent save.
                                                SaveGame latest = null;
                                                // Picks the save with the greatest Timestamp,
                                                // skipping null slots. Because the comparison is
                                                // strict, the earliest slot wins on equal
                                                // timestamps. Example: for slots [null, t=5, t=9,
                                                // t=9] the third slot is chosen.
                                                foreach (SaveGame sg in this.SaveGames)
                                                {
                                                    if (sg != null && (latest == null || sg.Timestamp > latest.Timestamp))
                                                    {
                                                        latest = sg;
                                                    }
                                                }

                                                // If every slot is empty, return to the idle menu.
                                                if (latest == null)
                                                {
                                                    this.CurrentScreen = Screen.None;
                                                    this.Activate();
                                                }
                                                else
                                                {
                                                    // Copies the save's campaign state, last mission and
                                                    // play time into Game's shared state. It then enters
                                                    // the galaxy map in the same order as GoToGalaxyMap.
                                                    Game.CampaignState = latest.CampaignState;
                                                    Game.LastMission = latest.LastMission;
                                                    Game.PlayTime = latest.PlayTime;
                                                    this.CurrentScreen = Screen.GalaxyMap;
                                                    this.renderer.Camera = this.galaxyMap.Camera;
                                                    this.galaxyMap.Reset();
                                                    this.galaxyMap.Activate();
                                                }
                                                break;
                                            }
                                        case ContinueDialog.States.New:
                                            {
                                                // Starts a fresh campaign with a new CampaignState
                                                // and always plays the intro; the no-save path
                                                // checks the sector first.
                                                Game.CampaignState = new CampaignState();
                                                this.CurrentScreen = Screen.GalaxyMap;
                                                this.renderer.Camera = this.galaxyMap.Camera;
                                                this.galaxyMap.Reset();
                                                this.galaxyMap.Activate();
                                                this.galaxyMap.DisplayIntro();
                                                break;
                                            }
                                        case ContinueDialog.States.Load:
                                            {
                                                // The continue dialog is deactivated after this
                                                // switch, and the load screen's Closed path
                                                // reactivates it.
                                                this.CurrentScreen = Screen.Load;
                                                this.loadScreen.Activate();
                                                break;
                                            }
                                        case ContinueDialog.States.Back:
                                            {
                                                // Back returns to the idle menu and replays the
                                                // opening animation.
                                                this.CurrentScreen = Screen.None;
                                                this.Activate();
                                                break;
                                            }
                                    }
                                    this.continueDialog.Deactivate();
                                }
                                break;
                            }
                        case Screen.GalaxyMap:
                            {
                                this.galaxyMap.Update();
                                // Closing the galaxy map returns to the idle menu through
                                // Activate.
                                if (this.galaxyMap.Closed)
                                {
                                    this.galaxyMap.Deactivate();
                                    this.Activate();
                                    this.CurrentScreen = Screen.None;
                                }
                                else if (this.galaxyMap.Start && this.galaxyMap.SelectedSystem.HasValue)
                                {
                                    // SelectedSystem indexes both starSystemTypes and the
                                    // campaign's StarSystemState, so the two arrays must share an
                                    // order.
                                    int systemIndex = (int)this.galaxyMap.SelectedSystem.Value;
                                    StarSystemType systemType = this.starSystemTypes[systemIndex];
                                    StarSystemState systemState = Game.CampaignState.StarSystemState[systemIndex];
                                    // A mission starts only for a system in the current sector
                                    // that is not already friendly. Any other selection is ignored
                                    // and the galaxy map keeps running.
                                    if (systemType.Sector == Game.CampaignState.CurrentSector && !systemState.IsFriendly)
                                    {
                                        // Campaign missions go through the same NewSkirmishEvent
                                        // as skirmishes, marked with IsCampaign and the selected
                                        // system. The galaxy map and the menu are both deactivated
                                        // before the event is raised.
                                        NewMissionEventArgs args = new NewMissionEventArgs();
                                        args.MapType = this.starSystemTypes[systemIndex].Map;
                                        args.IsCampaign = true;
                                        args.SelectedSystem = this.galaxyMap.SelectedSystem.Value;
                                        this.galaxyMap.Deactivate();
                                        this.Deactivate();
                                        this.OnNewSkirmish(args);
                                    }
                                }
                                break;
                            }
                        case Screen.Load:
                            {
                                // Closed and Load are checked separately, not as alternatives.
                                this.loadScreen.Update();
                                if (this.loadScreen.Closed)
                                {
                                    this.loadScreen.Deactivate();
                                    // Closing the load screen returns to the continue dialog, the
                                    // screen it was reached from, rather than to the idle menu.
                                    this.continueDialog.Activate();
                                    this.CurrentScreen = Screen.Continue;
                                }
                                // A finished load enters the galaxy map in the same order as the
                                // Continue path, but no save fields are copied here.
                                if (this.loadScreen.Load)
                                {
                                    this.loadScreen.Deactivate();
                                    this.CurrentScreen = Screen.GalaxyMap;
                                    this.renderer.Camera = this.galaxyMap.Camera;
                                    this.galaxyMap.Reset();
                                    this.galaxyMap.Activate();
                                }
                                break;
                            }
                        case Screen.Skirmish:
                            {
                                this.skirmishScreen.Update();
                                if (this.skirmishScreen.Closed)
                                {
                                    this.skirmishScreen.Deactivate();
                                    this.Activate();
                                    this.CurrentScreen = Screen.None;
                                }
                                // The A button is read directly from inputManager, so pressing A
                                // here starts a skirmish on skirmishScreen.SelectedMap. IsCampaign
                                // is not set, which tells listeners it is not a campaign mission.
                                if (this.inputManager.IsPressed(Buttons.A))
                                {
                                    NewMissionEventArgs args = new NewMissionEventArgs();
                                    args.MapType = this.skirmishScreen.SelectedMap;
                                    this.skirmishScreen.Deactivate();
                                    this.Deactivate();
                                    this.OnNewSkirmish(args);
                                }
                                break;
                            }
                        case Screen.Options:
                            {
                                // Options, credits and how-to-play all follow the same pattern:
                                // update the screen, and once it reports Closed, deactivate it and
                                // return to the idle menu.
                                this.optionsScreen.Update();
                                if (this.optionsScreen.Closed)
                                {
                                    this.optionsScreen.Deactivate();
                                    this.Activate();
                                    this.CurrentScreen = Screen.None;
                                }
                                break;
                            }
                        case Screen.Credits:
                            {
                                this.creditsScreen.Update();
                                if (this.creditsScreen.Closed)
                                {
                                    this.creditsScreen.Deactivate();
                                    this.Activate();
                                    this.CurrentScreen = Screen.None;
                                }
                                break;
                            }
                        case Screen.HowToPlay:
                            {
                                this.howToPlayScreen.Update();
                                if (this.howToPlayScreen.Closed)
                                {
                                    this.howToPlayScreen.Deactivate();
                                    this.Activate();
                                    this.CurrentScreen = Screen.None;
                                }
                                break;
                            }
                    }
                }       //end inner else
            }       //end else
        }

        /// <summary>
        /// Draws Game's button prompts at fixed positions: A at (800, 650) and B at (950, 650),
        /// each with a (20, 0) offset and left alignment. Prompts for any other button are not
        /// drawn.
        /// </summary>
        private void DrawOnScreenInstructions()
        {
            foreach (OnScreenInstruction osi in Game.OnScreenInstructions)
            {
                switch (osi.Button)
                {
                    case Buttons.A:
                        osi.Draw(renderer, new Vector2(800, 650), new Vector2(20, 0),
                            HTextAlignment.Left);
                        break;
                    case Buttons.B:
                        osi.Draw(renderer, new Vector2(950, 650), new Vector2(20, 0),
                            HTextAlignment.Left);
                        break;
                }
            }
        }

        /// <summary>
        /// Switches on CurrentScreen just as Update does. The None case keeps drawing during a
        /// transition, so buttons flicker out while the background collapses.
        /// </summary>
        public void Draw()
        {
            switch (this.CurrentScreen)
            {
                case Screen.None:
                    {
                        if (this.drawCampaignButton)
                        {
                            this.campaignButton.Draw();
                        }
                        if (this.drawSkirmishButton)
                        {
                            this.skirmishButton.Draw();
                        }
                        if (this.drawHowToPlayButton)
                        {
                            this.howToPlayButton.Draw();
                        }
                        if (this.drawOptionsButton)
                        {
                            this.optionsButton.Draw();
                        }
                        if (this.drawCreditsButton)
                        {
                            this.creditsButton.Draw();
                        }
                        if (this.drawExitButton)
                        {
                            this.exitButton.Draw();
                        }
                        // The purchase button is drawn only in trial mode. After trial mode ends,
                        // its old instance still exists but is hidden by this check.
                        if (this.drawPurchaseButton && trialMode && this.purchaseButton != null)
                        {
                            this.purchaseButton.Draw();
                        }

                        // At most one modal dialog is drawn, matching Update's priority of the
                        // exit dialog over the message box.
                        if (this.inConfirmDialog)
                        {
                            this.exitConfirmDialog.Draw("\n\nAre you sure you want to quit?");
                        }
                        else if (this.inMessageBox)
                        {
                            this.messageBox.Draw("Error", "You must be signed in on an Xbox\nLIVE profile, and must have sufficient\nprivileges to purchase this game.");
                        }

                        // The background is scaled by backgroundSize and centred on
                        // Game.ScreenCentre. It starts the opening at zero scale and reaches (1,
                        // 1) once open.
                        this.renderer.DrawBuffered(this.def.BackgroundRenderableObject, this.backgroundSize.Value,
                            0, Game.ScreenCentre,
                            10,
                            Color.White, true);

                        // The logo position adds half its size to (64, 36); for example, a 256 x
                        // 128 logo is positioned at (192, 100). Its alpha follows logoAlpha, so it
                        // fades with the opening and closing animations.
                        Vector2 logoPosition = new Vector2(64, 36) + this.def.LogoRenderableObject.Size / 2;
                        Color logoColour = new Color(Color.White, this.logoAlpha.Value);
                        this.renderer.DrawBuffered(this.def.LogoRenderableObject, 1, 0,
                            logoPosition, 10, logoColour, true);

                        this.DrawOnScreenInstructions();

                        break;
                    }
                // The continue dialog and the galaxy map draw only themselves; the other
                // sub-screens also get the shared button prompts.
                case Screen.Continue:
                    {
                        this.continueDialog.Draw();
                        break;
                    }
                case Screen.GalaxyMap:
                    {
                        this.galaxyMap.Draw();
                        break;
                    }
                case Screen.Skirmish:
                    {
                        skirmishScreen.Draw();
                        this.DrawOnScreenInstructions();
                        break;
                    }
                case Screen.Load:
                    {
                        this.loadScreen.Draw();
                        this.DrawOnScreenInstructions();
                        break;
                    }
                case Screen.Options:
                    {
                        optionsScreen.Draw();
                        this.DrawOnScreenInstructions();
                        break;
                    }
                case Screen.Credits:
                    {
                        creditsScreen.Draw();
                        this.DrawOnScreenInstructions();
                        break;
                    }
                case Screen.HowToPlay:
                    {
                        this.howToPlayScreen.Draw();
                        this.DrawOnScreenInstructions();
                        break;
                    }
            }            
        }

        /// <summary>
        /// Each On... method below raises its event with this menu as the sender and passes the
        /// arguments through unchanged.
        /// </summary>
        public event System.EventHandler<OptionsChangedEventArgs> OptionsChangedEvent;

        public void OnOptionsChanged(OptionsChangedEventArgs e)
        {
            this.OptionsChangedEvent(this, e);
        }

        public event System.EventHandler<NewMissionEventArgs> NewCampaignEvent;

        public void OnNewCampaign(NewMissionEventArgs e)
        {
            this.NewCampaignEvent(this, e);
        }

        public event System.EventHandler<NewMissionEventArgs> NewSkirmishEvent;

        /// <summary>
        /// Update calls this for both skirmish and campaign launches, after the menu and the source
        /// screen have been deactivated. Listeners can tell the two apart by IsCampaign, which only
        /// the campaign path sets.
        /// </summary>
        public void OnNewSkirmish(NewMissionEventArgs e)
        {
            this.NewSkirmishEvent(this, e);
        }

        public event System.EventHandler<LoadEventArgs> LoadEvent;

        public void OnLoad(LoadEventArgs e)
        {
            this.LoadEvent(this, e);
        }
    }
}
