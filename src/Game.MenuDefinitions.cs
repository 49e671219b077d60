/*
 * Builds fixed descriptions of the game's menus, dialogs, galaxy map, command menu and menu
 * buttons, and stores each one in a field of the nested Loader class. The three methods only
 * construct objects with initializers and assign them; nothing here loads content, so every string
 * is the name of a font, sound, map or renderable object for other code to resolve. The button
 * names used in the menu and dialog descriptions each appear as a Name in the array that
 * InitButtonDefinitions builds, which ties the methods together. Many screens reuse the same font
 * and artwork names, so one name change can restyle several screens.
 */
#region usings

using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


#endregion

namespace NextWar
{
    public partial class Game : Microsoft.Xna.Framework.Game
    {
        #region Loader class

        partial class Loader
        {
            /// <summary>
            /// Assigns thirteen definition fields one after another, each a fresh object, so
            /// calling it again replaces all of them with new instances. The trial variants of the
            /// main and in-game menus are written out beside the full ones rather than derived from
            /// them, so a change to a shared name has to be made in both places. The galaxy map
            /// entry reads ScreenCentre once and adds (0, 250) to it, so OnScreenInstructionsPos
            /// holds whatever ScreenCentre is at the moment of the call and does not follow later
            /// changes to it.
            /// </summary>
            private void InitMainMenuDefinition()
            {
                // Six buttons sit 75 units apart, mirrored about zero: -187.5, -112.5 and -37.5 on
                // one side and 37.5, 112.5 and 187.5 on the other. Each pair sums to zero, so the
                // column is centred on whatever point these offsets are added to, and the
                // outermost centres are 375 apart. Adding or removing a button means re-spacing
                // every offset to keep that symmetry, as the trial layout below does.
                mainMenuDefinition = new MainMenuDefinition
                    {

                        CampaignButtonName = "MainMenuCampaignButton",
                        CampaignButtonOffset = new Vector2(0, -187.5f),
                        SkirmishButtonName = "MainMenuSkirmishButton",
                        SkirmishButtonOffset = new Vector2(0, -112.5f),
                        HowToPlayButtonName = "MainMenuHowToPlayButton",
                        HowToPlayButtonOffset = new Vector2(0, -37.5f),
                        OptionsButtonName = "MainMenuOptionsButton",
                        OptionsButtonOffset = new Vector2(0, 37.5f),
                        CreditsButtonName = "MainMenuCreditsButton",
                        CreditsButtonOffset = new Vector2(0, 112.5f),
                        ExitButtonName = "MainMenuExitButton",
                        ExitButtonOffset = new Vector2(0, 187.5f),
                        BackgroundRenderableObjectName = "MainMenuBackground",
                        LogoRenderableObjectName = "MainMenuLogo"
                    };

                // The trial layout adds the purchase entry as a seventh button, so the spacing
                // tightens from 75 to 65: -195, -130, -65, 0, 65, 130, 195. Options lands at 0 as
                // the middle of seven, and the outer centres are 390 apart, only 15 more than the
                // six-button column. Every other name and both artwork names match
                // mainMenuDefinition exactly; only the offsets and the Purchase pair differ.
                mainMenuTrialDefinition = new MainMenuDefinition
                {

                    CampaignButtonName = "MainMenuCampaignButton",
                    CampaignButtonOffset = new Vector2(0, -195),
                    SkirmishButtonName = "MainMenuSkirmishButton",
                    SkirmishButtonOffset = new Vector2(0, -130),
                    HowToPlayButtonName = "MainMenuHowToPlayButton",
                    HowToPlayButtonOffset = new Vector2(0, -65),
                    OptionsButtonName = "MainMenuOptionsButton",
                    OptionsButtonOffset = new Vector2(0, 0),
                    CreditsButtonName = "MainMenuCreditsButton",
                    CreditsButtonOffset = new Vector2(0, 65),
                    ExitButtonName = "MainMenuExitButton",
                    ExitButtonOffset = new Vector2(0, 130),
                    PurchaseButtonName = "MainMenuPurchaseButton",
                    PurchaseButtonOffset = new Vector2(0, 195),
                    BackgroundRenderableObjectName = "MainMenuBackground",
                    LogoRenderableObjectName = "MainMenuLogo"
                };

                // Names two fonts, one for the heading and one for the map list, plus a
                // background, a selection highlight, and an arrow with a separate glow object. The
                // heading font name here is also used by the load, save and credits screens, so
                // those four share one heading style.
                skirmishScreenDefinition = new SkirmishScreenDefinition
                    {
                        HeadingFont = "SkirmishScreenHeading",
                        MapListFont = "SkirmishMapListFont",
                        BackgroundRenderableObjectName = "SkirmishScreenBackground",
                        SelectedRenderableObjectName = "SkirmishScreenSelected",
                        ArrowRenderableObjectName = "SkirmishScreenArrow",
                        ArrowGlowRenderableObjectName = "SkirmishScreenArrowGlow"
                    };

                // The arrow name and both font names are reused by the confirm dialog, and the two
                // fonts also by the message box, so changing either font name alters all three
                // screens. OptionsText is also the body font of the load and save screens.
                optionsScreenDefinition = new OptionsScreenDefinition
                    {
                        BackgroundRenderableObjectName = "OptionsScreenBackground",
                        ArrowRenderableObjectName = "OptionsScreenArrow",
                        RectangleRenderableObjectName = "OptionsScreenBlock",
                        TextFont = "OptionsText",
                        HeadingFont = "OptionsHeading"
                    };

                // Mixes names from two other screens: the heading font and both arrow objects come
                // from the skirmish screen, the body font from the options screen, and only the
                // background and selection objects are the load screen's own.
                loadScreenDefinition = new LoadScreenDefinition
                {
                    HeadingFont = "SkirmishScreenHeading",
                    TextFont = "OptionsText",
                    BackgroundRenderableObjectName = "LoadScreenBackground",
                    SelectedRenderableObjectName = "LoadScreenSelected",
                    ArrowRenderableObjectName = "SkirmishScreenArrow",
                    ArrowGlowRenderableObjectName = "SkirmishScreenArrowGlow"
                };

                // A separate SaveScreenDefinition, but every value matches the load screen above,
                // including the LoadScreen background and selection names, so both screens look
                // the same; editing one without the other makes them drift apart.
                saveScreenDefinition = new SaveScreenDefinition
                {
                    HeadingFont = "SkirmishScreenHeading",
                    TextFont = "OptionsText",
                    BackgroundRenderableObjectName = "LoadScreenBackground",
                    SelectedRenderableObjectName = "LoadScreenSelected",
                    ArrowRenderableObjectName = "SkirmishScreenArrow",
                    ArrowGlowRenderableObjectName = "SkirmishScreenArrowGlow"
                };

                // The credits text is split across three blocks, CreditsText1 to CreditsText3,
                // each broken into lines with "\n". Blank lines separate groups within a block.
                // TextFontBig is a separate font entry from TextFont; which block uses which font
                // is decided wherever these blocks are drawn.
                creditsScreenDefinition = new CreditsScreenDefinition
                    {
                        HeadingFont = "SkirmishScreenHeading",
                        TextFont = "CreditsFont",
                        TextFontBig = "CreditsFontBig",
                        BackgroundRenderableObjectName = "CreditsScreenBackground",
                        CreditsText1 = "NextWar: The Quest for Earth\n"
                                        + "(c) Sam \"Nightowl\" Rivers 2009\n"
                                        + "http://www.studio.example/",

                        CreditsText2 = "Version 1.01\n"
                                        + "\n"
                                        + "All copyrighted materials used with permission from their respective copyright holders.\n"
                                        + "\n"
                                        + "Select images provided courtesy of NASA.\n"
                                        + "\n"
                                        + "Uses XNA Button Pack 1 & 2 by:\n"
                                        + "Lee Porter (lee@buttons.example)\n"
                                        + "\n"
                                        + "Beta Testers:\n"
                                        + "Alex Moore\n"
                                        + "Jordan Blake\n"
                                        + "Chris Dale\n"
                                        + "Robin Hale",

                        CreditsText3 = "Fonts provided by Font-Styles.com:\n"
                                        + "Hall Fetica\n"
                                        + "Visitor1\n"
                                        + "Neuropol\n"
                                        + "\n"
                                        + "Music by\n"
                                        + "Casey M. Ward\n"
                                        + "Soundworks Audio\n"
                                        + "www.soundworks.example\n"
                                        + "\n"
                                        + "Special Thanks:\n"
                                        + "Drew Fisher\n"
                                        + "Morgan Rivers"
                    };

                // Has its own background but takes the options screen's arrow and both of its
                // fonts, so the confirmation prompt shares that screen's look while differing in
                // its backing art.
                confirmDialogDefinition = new ConfirmDialogDefinition
                    {
                        BackgroundRenderableObjectName = "ConfirmDialogBackground",
                        ArrowRenderableObjectName = "OptionsScreenArrow",
                        TextFont = "OptionsText",
                        HeadingFont = "OptionsHeading"
                    };

                // Sets only a background and the two shared options fonts; unlike the confirm
                // dialog it names no arrow object.
                messageBoxDefinition = new MessageBoxDefinition
                    {
                        BackgroundRenderableObjectName = "MessageBoxBackground",
                        TextFont = "OptionsText",
                        HeadingFont = "OptionsHeading"
                    };

                // Each of the four button names here matches a Name in buttonDefinitions, which
                // holds their text and artwork. MainMenuLoadButton is the same entry the in-game
                // menus use. TitleFont is the path-like ScoreScreen name that both in-game menus
                // use for PausedFont.
                continueDialogDefinition = new ContinueDialogDefinition
                    {
                        BackgroundRenderableObjectName = "ContinueDialogBackground",
                        ContinueButtonName = "ContinueButton",
                        NewCampaignButtonName = "NewCampaignButton",
                        LoadButtonName = "MainMenuLoadButton",
                        BackButtonName = "BackButton",
                        TitleFont = "ScoreScreen/ScoreSubHeadingFont"
                    };

                // Holds seven stage objects numbered 0 to 6, blip, cursor and rounded-panel
                // pieces, and for each of eleven star systems an offset, a description and a
                // campaign map name. Descriptions open with two spaces as an indent and separate
                // paragraphs with a blank line. Most end with a capture bonus list of " - " lines;
                // Rigel 7 gives "N/A" and Prometheus has no bonus section. Several end with a
                // trailing "\n    ". Both text colours are opaque white in the float form of
                // Color.
                galaxyMapDefinition = new GalaxyMapDefinition
                    {
                        Stage0RenderableObjectName = "GalaxyMapStage0",
                        Stage1RenderableObjectName = "GalaxyMapStage1",
                        Stage2RenderableObjectName = "GalaxyMapStage2",
                        Stage3RenderableObjectName = "GalaxyMapStage3",
                        Stage4RenderableObjectName = "GalaxyMapStage4",
                        Stage5RenderableObjectName = "GalaxyMapStage5",
                        Stage6RenderableObjectName = "GalaxyMapStage6",
                        EnemySystemBlipName = "EnemyBlip",
                        FriendlySystemBlipName = "FriendlyBlip",
                        SelectedSystemBlipName = "SelectedBlip",
                        CursorRenderableObjectName = "GalaxyMapCursor",
                        GlowBlipName = "GlowBlip",

                        RoundedCornerRenderableObjectName = "GalaxyMapRoundedCorner",
                        FillRenderableObjectName = "GalaxyMapFill",
                        QuarterCircleRenderableObjectName = "QuarterCircle",

                        Rigel7Offset = new Vector2(-255, -238),
                        Rigel7Description = "  Rigel 7 is a recently established farming world. A high proportion "
                                    + "of arable land makes this colony the veritable food basket of the colonies. "
                                    + "Established on the fringe of the galaxy, Rigel 7 is fairly secluded from "
                                    + "the rest of the empire.\n\n"
                                    + "Population: 26 million\n"
                                    + "Year Length: 2.62 standard years\n"
                                    + "Day Length: 1.26 standard days\n"
                                    + "Gravity: 0.96 standard G's\n"
                                    + "Atmosphere: 72% Nitrogen, 21% Oxygen, 6% Argon, 1% other.\n\n"
                                    + "Capture Bonus:"
                                    + "\n N/A",
                        Rigel7MapName = "CampaignMap_Capella",

                        CapellaOffset = new Vector2(76, -238),
                        CapellaDescription = "  Of little note, Capella is best known as a staging ground for new "
                                    + "colonisation pursuits. Lightly populated, the colony serves as a "
                                    + "far outpost for the empire.\n\n"
                                    + "Population: 1.9 million\n"
                                    + "Year Length: 0.64 standard years\n"
                                    + "Day Length: 0.98 standard days\n"
                                    + "Gravity: 0.91 standard G's\n"
                                    + "Atmosphere: 79% Nitrogen, 18% Oxygen, 3% other.\n\n"
                                    + "Capture Bonus:"
                                    + "\n - +250 starting credits.",
                        CapellaMapName = "CampaignMap_Capella",

                        ArcturusOffset = new Vector2(-157, -41),
                        ArcturusDescription = "  Besides Earth itself, Arcturus is the research capital of the empire. "
                                    + "Heavy in scientific pursuits, the colony first started out as an attractive "
                                    + "spot for astronomers due to its relative proximity to the galactic centre. "
                                    + "Nowadays it is a technological centre of the empire, with many large research "
                                    + "corporations and scientific institutes residing in the colony.\n\n"
                                    + "Population: 79 million\n"
                                    + "Year Length: 0.96 standard years\n"
                                    + "Day Length: 1.34 standard days\n"
                                    + "Gravity: 0.76 standard G's\n"
                                    + "Atmosphere: 76% Nitrogen, 22% Oxygen, 2% other.\n\n"
                                    + "Capture Bonus:"
                                    + "\n - Tech Centre unlocked."
                                    + "\n    ",
                        ArcturusMapName = "CampaignMap_Arcturus",

                        VegaOffset = new Vector2(-298, -13),
                        VegaDescription = "  A major industry centre, Vega has a very heavily industrialised economy.  "
                                    + "Raw materials from surrounding colonies such as Epsilon Eridani often ship "
                                    + "straight to Vega for processing. As such, Vega is the largest importer of "
                                    + "raw materials and the largest exporter of manufactured goods in the colonies."
                                    + "\n\n"
                                    + "Population: 114 million\n"
                                    + "Year Length: 6.15 standard years\n"
                                    + "Day Length: 1.36 standard days\n"
                                    + "Gravity: 1.08 standard G's\n"
                                    + "Atmosphere: 81% Nitrogen, 16% Oxygen, 3% other.\n\n"
                                    + "Capture Bonus:"
                                    + "\n - All towers receive +20% build speed."
                                    + "\n    ",
                        VegaMapName = "CampaignMap_Vega",

                        HyperionOffset = new Vector2(-308, 49),
                        HyperionDescription = "  Hyperion houses the main empire shipyards and military complexes. The "
                                    + "centre of military operations, Hyperion is infamous for its dangerous military "
                                    + "experimentation and weapons tests. The relatively high gravity makes the colony "
                                    + "an ideal training ground for fresh recruits into the military, while the "
                                    + "orbital construction platforms facilitate ship construction and repairs. "
                                    + "Understadably, the Hyperion colony is usually incredibly well fortified, and "
                                    + "is an invaluable strategic asset to the empire.\n\n"
                                    + "Population: 19 million\n"
                                    + "Year Length: 2.69 standard years\n"
                                    + "Day Length: 1.56 standard days\n"
                                    + "Gravity: 1.53 standard G's\n"
                                    + "Atmosphere: 68% Nitrogen, 28% Oxygen, 3% Carbon Dioxide, 1% other.\n\n"
                                    + "Capture Bonus:"
                                    + "\n - All towers receive +10% damage bonus."
                                    + "\n    ",
                        HyperionMapName = "CampaignMap_Hyperion",

                        TauCetiOffset = new Vector2(-246, 158),
                        TauCetiDescription = "  Tau Ceti, of all the colonies of the human empire, is the one "
                                    + "which most resembles Earth. Its landscapes are lush and green, and the "
                                    + "colony is a popular holiday resort for the wealthy and powerful. Because "
                                    + "of the minimal axial tilt on the planet, the colony experiences year-round "
                                    + "tropical weather. Its main economy lies in services and the tourism industry."
                                    + "\n\n"
                                    + "Population: 176 million\n"
                                    + "Year Length: 1.06 standard years\n"
                                    + "Day Length: 0.99 standard days\n"
                                    + "Gravity: 1.01 standard G's\n"
                                    + "Atmosphere: 78% Nitrogen, 21% Oxygen, 1% other.\n\n"
                                    + "Capture Bonus:"
                                    + "\n - Headquarters receives +20% bonus health."
                                    + "\n    ",
                        TauCetiMapName = "CampaignMap_TauCeti",

                        ProcyonOffset = new Vector2(110, 50),
                        ProcyonDescription = "  One of the more populous colonies, Procyon contains a large pool "
                                    + "of human resources. Despite lacking natural resources, this colony functions "
                                    + "as an ad-hoc financial centre for businesses operating in the colonies. Wealthy "
                                    + "and influential, it is central to the economy of the empire.\n\n"
                                    + "Population: 512 million\n"
                                    + "Year Length: 0.16 standard years\n"
                                    + "Day Length: 1.11 standard days\n"
                                    + "Gravity: 1.28 standard G's\n"
                                    + "Atmosphere: 80% Nitrogen, 18% Oxygen, 2% other.\n\n"
                                    + "Capture Bonus:"
                                    + "\n - Starting interest increased by 5%."
                                    + "\n    ",
                        ProcyonMapName = "CampaignMap_Procyon",

                        PrometheusOffset = new Vector2(241, -46),
                        PrometheusDescription = "  Homeworld of the Prometheans, little is known about this planet. "
                                    + "Ravaged by centuries of overpopulation and overexploitation, the home "
                                    + "planet of the Prometheans is heavily urbanised and deplete of natural "
                                    + "resources.\n\n"
                                    + "Population: Unknown\n"
                                    + "Year Length: 4.6 standard years\n"
                                    + "Day Length: 6.14 standard days\n"
                                    + "Gravity: 1.87 standard G's\n"
                                    + "Atmosphere: Unknown, primarily Nitrogen-Oxygen."
                                    + "\n    ",
                        PrometheusMapName = "CampaignMap_Prometheus",

                        EpsilonEridaniOffset = new Vector2(78, 173),
                        EpsilonEridaniDescription = "  Epsilon Eridani was the second colony to be established by Earth. "
                                    + "Known for its rich metal deposits, Epsilon Eridani evolved into a heavily "
                                    + "industrialised mining colony. This system provides the empire with much of "
                                    + "its metallic resources, and is a valuable economic asset.\n\n"
                                    + "Population: 1.3 billion\n"
                                    + "Year Length: 1.04 standard years\n"
                                    + "Day Length: 1.10 standard days\n"
                                    + "Gravity: 1.36 standard G's\n"
                                    + "Atmosphere: 77% Nitrogen, 19% Oxygen, 4% other.\n\n"
                                    + "Capture Bonus:"
                                    + "\n - Starting interest increased by 3%."
                                    + "\n - All upgrades receive +10% build speed."
                                    + "\n    ",
                        EpsilonEridaniMapName = "CampaignMap_EpsilonEridani",

                        AlphaCentauriOffset = new Vector2(-40, 267),
                        AlphaCentauriDescription = "  Alpha Centauri is the closest star to the Earth, not including "
                                    + "the Sun. The Alpha Centauri system is a ternary star system, consisting "
                                    + "of the stars Alpha Centauri A, Alpha Centauri B, and Proxima Centauri. "
                                    + "After the development of wormhole technology, Alpha Centauri was the first "
                                    + "target for interstellar colonisation. The discovery of a habitable planet, "
                                    + "dubbed Centauri Prime, transformed humanity into a space-faring species.\n\n"
                                    + "Population: 1.4 billion\n"
                                    + "Year Length: 1.27 standard years\n"
                                    + "Day Length: 0.98 standard days\n"
                                    + "Gravity: 1.04 standard G's\n"
                                    + "Atmosphere: 74% Nitrogen, 25% Oxygen, 1% other.\n\n"
                                    + "Capture Bonus:"
                                    + "\n - Doom Tower unlocked."
                                    + "\n - All towers receive +5% weapon range bonus."
                                    + "\n    ",
                        AlphaCentauriMapName = "CampaignMap_AlphaCentauri",

                        SolOffset = new Vector2(12, 230),
                        SolDescription = "  Sol Prime, better known as Earth, is the birthplace of humanity. It is "
                                    + "where the human race evolved from primitive primate species into the "
                                    + "space-faring species that it is today.\n\n"
                                    + "  Earth is the head of the human government and the centre of art, politics, "
                                    + "culture, science and learning in the human empire. It is a densely populated "
                                    + "world, with a population nearing 15 billion.\n\n"
                                    + "Population: 14.8 billion\n"
                                    + "Year Length: 1.00 standard years\n"
                                    + "Day Length: 1.00 standard days\n"
                                    + "Gravity: 1.00 standard G's\n"
                                    + "Atmosphere: 78% Nitrogen, 20% Oxygen, 2% other.\n\n"
                                    + "Capture Bonus:"
                                    + "\n - All towers receive +20% attack damage bonus."
                                    + "\n - +1000 starting credits."
                                    + "\n - Starting interest increased by 5%."
                                    + "\n - All construction receives +10% build speed."
                                    + "\n    ",
                        SolMapName = "CampaignMap_Sol",

                        SectorSwitchSoundName = "ScoreBlip",

                        SystemFontName = "GalaxySystemFont",
                        SystemTextColour = new Color(1.0f, 1.0f, 1.0f, 1.0f),
                        SystemInfoFontName = "GalaxySystemInfoFont",
                        SystemInfoTextColour = new Color(1.0f, 1.0f, 1.0f, 1.0f),

                        SystemInfoTextOffset = new Vector2(314, 396),
                        SystemInfoBoundingBoxSize = new Vector2(500, 720),
                        OnScreenInstructionsPos = new Vector2(0.0f, 250.0f) + ScreenCentre,

                        IntroOutroBackgroundRenderableObjectName = "IntroOutroBack"
                    };

                // The pause menu reuses the six-slot spacing of the full main menu, 75 units apart
                // from -187.5 to 187.5, with Save and Load in the first two slots and Resume last.
                // How To Play and Options carry the same names and offsets, -37.5 and 37.5, as on
                // the main menu, so those two buttons sit in the same places on both screens. It
                // also shares the main menu background.
                inGameMenuDefinition = new InGameMenuDefinition
                    {
                        SaveButtonName = "MainMenuSaveButton",
                        SaveButtonOffset = new Vector2(0, -187.5f),
                        LoadButtonName = "MainMenuLoadButton",
                        LoadButtonOffset = new Vector2(0, -112.5f),
                        HowToPlayButtonName = "MainMenuHowToPlayButton",
                        HowToPlayButtonOffset = new Vector2(0, -37.5f),
                        OptionsButtonName = "MainMenuOptionsButton",
                        OptionsButtonOffset = new Vector2(0, 37.5f),
                        SurrenderButtonName = "MainMenuSurrenderButton",
                        SurrenderButtonOffset = new Vector2(0, 112.5f),
                        ResumeButtonName = "MainMenuResumeButton",
                        ResumeButtonOffset = new Vector2(0, 187.5f),
                        BackgroundRenderableObjectName = "MainMenuBackground",
                        PausedFont = "ScoreScreen/ScoreSubHeadingFont"
                    };

                // Mirrors the trial main menu: seven slots 65 apart from -195 to 195, with
                // Purchase last at 195. How To Play at -65 and Options at 0 therefore line up with
                // their places in the trial main menu, just as the full versions line up at
                // 75-unit spacing.
                inGameMenuTrialDefinition = new InGameMenuDefinition
                {
                    SaveButtonName = "MainMenuSaveButton",
                    SaveButtonOffset = new Vector2(0, -195),
                    LoadButtonName = "MainMenuLoadButton",
                    LoadButtonOffset = new Vector2(0, -130),
                    HowToPlayButtonName = "MainMenuHowToPlayButton",
                    HowToPlayButtonOffset = new Vector2(0, -65),
                    OptionsButtonName = "MainMenuOptionsButton",
                    OptionsButtonOffset = new Vector2(0, 0),
                    SurrenderButtonName = "MainMenuSurrenderButton",
                    SurrenderButtonOffset = new Vector2(0, 65),
                    ResumeButtonName = "MainMenuResumeButton",
                    ResumeButtonOffset = new Vector2(0, 130),
                    PurchaseButtonName = "MainMenuPurchaseButton",
                    PurchaseButtonOffset = new Vector2(0, 195),
                    BackgroundRenderableObjectName = "MainMenuBackground",
                    PausedFont = "ScoreScreen/ScoreSubHeadingFont"
                };
            }

            /// <summary>
            /// Builds the single command menu description; unlike InitMainMenuDefinition it assigns
            /// only one field, so it can be called on its own without touching the menu screens.
            /// </summary>
            private void InitCommandMenuDefinition()
            {
                // The centre tooltip gets a font and a 260 by 120 size but no position, while the
                // right tooltip gets both a fixed position of (1082, 240) and a taller 260 by 400
                // size. The credits, interest and headquarters entries are plain vectors, such as
                // (165, 188) for credits, stored as given.
                commandMenuDefinition = new CommandMenuDefinition
                    {
                        BackgroundRenderableObjectName = "CommandMenu",
                        SelectedRenderableObjectName = "CommandMenuSelect",
                        ButtonRenderableObjectName = "CommandMenuButtonBack",

                        TooltipCentreFontName = "SidebarCentreTooltip",
                        TooltipCentreSize = new Vector2(260, 120),
                        TooltipRightFontName = "SidebarRightTooltip",
                        TooltipRightPos = new Vector2(1082, 240),
                        TooltipRightSize = new Vector2(260, 400),

                        CreditsOffset = new Vector2(165, 188),
                        InterestOffset = new Vector2(174, 301),
                        HeadquartersOffset = new Vector2(249, 85)
                    };
            }

            /// <summary>
            /// Builds the one array of button descriptions whose Name values the menu and dialog
            /// descriptions above refer to. All fourteen entries share their font, artwork, colour
            /// and scale through the locals below and differ only in Name and Text, so restyling
            /// every button is a single edit there. The array order follows no menu's layout; where
            /// a button sits on screen comes from the offsets in the menu descriptions.
            /// </summary>
            private void InitButtonDefinitions()
            {
                // Font name shared by every entry; as a const it is fixed at compile time, and
                // changing it changes the text font of all fourteen buttons at once.
                const string fontName = "MainMenuButtonFont";
                // Normal-state artwork name used by every button, so all buttons draw the same
                // backing object whatever their text.
                const string renderableObjectName = "MainMenuButton";
                // Focus artwork name, paired with the normal artwork above; each entry gets both,
                // so no button is left without a focus look.
                const string focusRenderableObjectName = "MainMenuButtonGlow";
                // Color is a struct, so it cannot be a const like the strings above; a local gives
                // the same single place to edit. new Color(255, 255, 255, 255) uses the 0–255
                // integer constructor and is opaque white, the same colour the galaxy map builds
                // with the float form Color(1f, 1f, 1f, 1f). As a value type, each entry receives
                // its own copy.
                var textColour = new Color(255, 255, 255, 255);

                // An implicitly typed array of ButtonDefinition; its length, fourteen, comes from
                // the initializer, so adding a button means adding an entry here and using its
                // Name in a menu description.
                buttonDefinitions = new[]
                {
                    new ButtonDefinition
                    {
                        // Name must match the spelling used in the menu descriptions exactly, as
                        // MainMenuCampaignButton does in both main menu definitions, while Text
                        // such as "Campaign" may differ from the Name. Every entry uses a Scale of
                        // 1.0f.
                        Name = "MainMenuCampaignButton", RenderableObjectName = renderableObjectName,
                        FocusRenderableObjectName = focusRenderableObjectName, Text = "Campaign", FontName = fontName,
                        TextColour = textColour, Scale = 1.0f
                    },
                    new ButtonDefinition
                    {
                        Name = "MainMenuSkirmishButton", RenderableObjectName = renderableObjectName,
                        FocusRenderableObjectName = focusRenderableObjectName, Text = "Skirmish", FontName = fontName,
                        TextColour = textColour, Scale = 1.0f
                    },
                    new ButtonDefinition
                    {
                        Name = "MainMenuLoadButton", RenderableObjectName = renderableObjectName,
                        FocusRenderableObjectName = focusRenderableObjectName, Text = "Load", FontName = fontName,
                        TextColour = textColour, Scale = 1.0f
                    },
                    new ButtonDefinition
                    {
                        Name = "MainMenuOptionsButton", RenderableObjectName = renderableObjectName,
                        FocusRenderableObjectName = focusRenderableObjectName, Text = "Options", FontName = fontName,
                        TextColour = textColour, Scale = 1.0f
                    },
                    new ButtonDefinition
                    {
                        Name = "MainMenuHowToPlayButton", RenderableObjectName = renderableObjectName,
                        FocusRenderableObjectName = focusRenderableObjectName, Text = "How To Play",
                        FontName = fontName,
                        TextColour = textColour, Scale = 1.0f
                    },
                    new ButtonDefinition
                    {
                        Name = "MainMenuCreditsButton", RenderableObjectName = renderableObjectName,
                        FocusRenderableObjectName = focusRenderableObjectName, Text = "Credits", FontName = fontName,
                        TextColour = textColour, Scale = 1.0f
                    },
                    new ButtonDefinition
                    {
                        Name = "MainMenuExitButton", RenderableObjectName = renderableObjectName,
                        FocusRenderableObjectName = focusRenderableObjectName, Text = "Exit", FontName = fontName,
                        TextColour = textColour, Scale = 1.0f
                    },
                    new ButtonDefinition
                    {
                        Name = "MainMenuPurchaseButton", RenderableObjectName = renderableObjectName,
                        FocusRenderableObjectName = focusRenderableObjectName, Text = "Purchase Game",
                        FontName = fontName,
                        TextColour = textColour, Scale = 1.0f
                    },
                    new ButtonDefinition
                    {
                        Name = "MainMenuSaveButton", RenderableObjectName = renderableObjectName,
                        FocusRenderableObjectName = focusRenderableObjectName, Text = "Save", FontName = fontName,
                        TextColour = textColour, Scale = 1.0f
                    },
                    new ButtonDefinition
                    {
                        Name = "MainMenuSurrenderButton", RenderableObjectName = renderableObjectName,
                        FocusRenderableObjectName = focusRenderableObjectName, Text = "Surrender", FontName = fontName,
                        TextColour = textColour, Scale = 1.0f
                    },
                    new ButtonDefinition
                    {
                        Name = "MainMenuResumeButton", RenderableObjectName = renderableObjectName,
                        FocusRenderableObjectName = focusRenderableObjectName, Text = "Resume", FontName = fontName,
                        TextColour = textColour, Scale = 1.0f
                    },
                    new ButtonDefinition
                    {
                        Name = "ContinueButton", RenderableObjectName = renderableObjectName,
                        FocusRenderableObjectName = focusRenderableObjectName, Text = "Continue",
                        FontName = fontName,
                        TextColour = textColour, Scale = 1.0f
                    },
                    new ButtonDefinition
                    {
                        Name = "NewCampaignButton", RenderableObjectName = renderableObjectName,
                        FocusRenderableObjectName = focusRenderableObjectName, Text = "New Campaign",
                        FontName = fontName,
                        TextColour = textColour, Scale = 1.0f
                    },
                    new ButtonDefinition
                    {
                        Name = "BackButton", RenderableObjectName = renderableObjectName,
                        FocusRenderableObjectName = focusRenderableObjectName, Text = "Back",
                        FontName = fontName,
                        TextColour = textColour, Scale = 1.0f
                    }
                };
            }
        }
        #endregion
    }
}
