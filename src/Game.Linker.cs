/*
 * Resolves the name strings in loaded definitions into the objects they refer to, holds the
 * per-mission state, plays the start-up splash and sets up the mission loader. Each Linker method
 * walks one group of definitions on parent. It writes the looked-up renderables, buttons, sounds,
 * particle emitters, upgrades, structure, unit and map types back into reference properties that
 * sit next to the name properties, and loads the fonts those screens name. LinkMaps also rebuilds
 * the mapTypes dictionary and returns its values as an array. GlobalMissionState starts a mission
 * with empty object lists, zeroed counters and the spawn clock set to the current tick count.
 * InitialLoadScreen is a three-stage state machine advanced by Update and drawn by Draw: it
 * reveals a logo under flickering noise, hides it, then opens the load screen and sets Finished.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace NextWar
{
    public partial class Game : Microsoft.Xna.Framework.Game
    {
        private partial class Loader
        {
            public partial class Linker
            {
                //-------------------Methods--------------------//

                public void LinkMainMenu()
                {
                    // Each block below takes one screen or dialog definition from parent and fills
                    // its reference properties from the matching ...Name properties. It uses
                    // GetRenderableObject for images and GetButtonDefinition for buttons, then
                    // loads the fonts that definition names through Renderer.LoadFont.
                    var m = parent.mainMenuDefinition;
                    m.BackgroundRenderableObject = GetRenderableObject(m.BackgroundRenderableObjectName);
                    m.LogoRenderableObject = GetRenderableObject(m.LogoRenderableObjectName);
                    m.CampaignButton = GetButtonDefinition(m.CampaignButtonName);
                    m.SkirmishButton = GetButtonDefinition(m.SkirmishButtonName);
                    m.HowToPlayButton = GetButtonDefinition(m.HowToPlayButtonName);
                    m.OptionsButton = GetButtonDefinition(m.OptionsButtonName);
                    m.CreditsButton = GetButtonDefinition(m.CreditsButtonName);
                    m.ExitButton = GetButtonDefinition(m.ExitButtonName);
                    
                    // The trial main menu is linked separately from the full one. It carries the
                    // same six buttons plus PurchaseButton, so a button added to one definition
                    // has to be linked in both blocks.
                    var t = parent.mainMenuTrialDefinition;
                    t.BackgroundRenderableObject = GetRenderableObject(t.BackgroundRenderableObjectName);
                    t.LogoRenderableObject = GetRenderableObject(t.LogoRenderableObjectName);
                    t.CampaignButton = GetButtonDefinition(t.CampaignButtonName);
                    t.SkirmishButton = GetButtonDefinition(t.SkirmishButtonName);
                    t.HowToPlayButton = GetButtonDefinition(t.HowToPlayButtonName);
                    t.OptionsButton = GetButtonDefinition(t.OptionsButtonName);
                    t.CreditsButton = GetButtonDefinition(t.CreditsButtonName);
                    t.ExitButton = GetButtonDefinition(t.ExitButtonName);
                    t.PurchaseButton = GetButtonDefinition(t.PurchaseButtonName);

                    // The skirmish, load and save screens share one set of four images:
                    // background, selection highlight, arrow and arrow glow. Each also loads two
                    // fonts.
                    var s = parent.skirmishScreenDefinition;
                    s.BackgroundRenderableObject = GetRenderableObject(s.BackgroundRenderableObjectName);
                    s.SelectedRenderableObject = GetRenderableObject(s.SelectedRenderableObjectName);
                    s.ArrowRenderableObject = GetRenderableObject(s.ArrowRenderableObjectName);
                    s.ArrowGlowRenderableObject = GetRenderableObject(s.ArrowGlowRenderableObjectName);

                    // Fonts are loaded by name through the static Renderer.LoadFont. Nothing is
                    // assigned back to the definition, which keeps only the font name.
                    Renderer.LoadFont(s.MapListFont);
                    Renderer.LoadFont(s.HeadingFont);

                    // The options screen links a rectangle image in place of the selection and
                    // glow images used by the neighbouring screens.
                    var o = parent.optionsScreenDefinition;
                    o.BackgroundRenderableObject = GetRenderableObject(o.BackgroundRenderableObjectName);
                    o.ArrowRenderableObject = GetRenderableObject(o.ArrowRenderableObjectName);
                    o.RectangleRenderableObject = GetRenderableObject(o.RectangleRenderableObjectName);

                    Renderer.LoadFont(o.TextFont);
                    Renderer.LoadFont(o.HeadingFont);

                    var l = parent.loadScreenDefinition;
                    l.BackgroundRenderableObject = GetRenderableObject(l.BackgroundRenderableObjectName);
                    l.SelectedRenderableObject = GetRenderableObject(l.SelectedRenderableObjectName);
                    l.ArrowRenderableObject = GetRenderableObject(l.ArrowRenderableObjectName);
                    l.ArrowGlowRenderableObject = GetRenderableObject(l.ArrowGlowRenderableObjectName);

                    Renderer.LoadFont(l.TextFont);
                    Renderer.LoadFont(l.HeadingFont);

                    // The save screen block matches the load screen block above it line for line.
                    var sv = parent.saveScreenDefinition;
                    sv.BackgroundRenderableObject = GetRenderableObject(sv.BackgroundRenderableObjectName);
                    sv.SelectedRenderableObject = GetRenderableObject(sv.SelectedRenderableObjectName);
                    sv.ArrowRenderableObject = GetRenderableObject(sv.ArrowRenderableObjectName);
                    sv.ArrowGlowRenderableObject = GetRenderableObject(sv.ArrowGlowRenderableObjectName);

                    Renderer.LoadFont(sv.TextFont);
                    Renderer.LoadFont(sv.HeadingFont);

                    // The credits screen is the only definition in this method that loads three
                    // fonts: TextFont, TextFontBig and HeadingFont.
                    var c = parent.creditsScreenDefinition;
                    c.BackgroundRenderableObject = GetRenderableObject(c.BackgroundRenderableObjectName);

                    Renderer.LoadFont(c.TextFont);
                    Renderer.LoadFont(c.TextFontBig);
                    Renderer.LoadFont(c.HeadingFont);

                    //Dialog definitions
                    var cd = parent.confirmDialogDefinition;
                    // The confirm dialog links a background and an arrow image. The message box
                    // below links only a background.
                    cd.BackgroundRenderableObject = GetRenderableObject(cd.BackgroundRenderableObjectName);
                    cd.ArrowRenderableObject = GetRenderableObject(cd.ArrowRenderableObjectName);

                    Renderer.LoadFont(cd.TextFont);
                    Renderer.LoadFont(cd.HeadingFont);

                    var md = parent.messageBoxDefinition;
                    md.BackgroundRenderableObject = GetRenderableObject(md.BackgroundRenderableObjectName);

                    Renderer.LoadFont(md.TextFont);
                    Renderer.LoadFont(md.HeadingFont);

                    // The continue dialog holds four buttons (continue, new campaign, load and
                    // back) and loads a single title font.
                    var mvd = parent.continueDialogDefinition;
                    mvd.BackgroundRenderableObject = GetRenderableObject(mvd.BackgroundRenderableObjectName);
                    mvd.ContinueButton = GetButtonDefinition(mvd.ContinueButtonName);
                    mvd.NewCampaignButton = GetButtonDefinition(mvd.NewCampaignButtonName);
                    mvd.LoadButton = GetButtonDefinition(mvd.LoadButtonName);
                    mvd.BackButton = GetButtonDefinition(mvd.BackButtonName);

                    Renderer.LoadFont(mvd.TitleFont);
                    
                    //Galaxy map
                    var g = parent.galaxyMapDefinition;
                    // Stage0 to Stage6 are seven separate galaxy-map images, each linked from its
                    // own name property.
                    g.Stage0RenderableObject = GetRenderableObject(g.Stage0RenderableObjectName);
                    g.Stage1RenderableObject = GetRenderableObject(g.Stage1RenderableObjectName);
                    g.Stage2RenderableObject = GetRenderableObject(g.Stage2RenderableObjectName);
                    g.Stage3RenderableObject = GetRenderableObject(g.Stage3RenderableObjectName);
                    g.Stage4RenderableObject = GetRenderableObject(g.Stage4RenderableObjectName);
                    g.Stage5RenderableObject = GetRenderableObject(g.Stage5RenderableObjectName);
                    g.Stage6RenderableObject = GetRenderableObject(g.Stage6RenderableObjectName);
                    // The friendly, enemy, selected and glow blips, the cursor, and the corner,
                    // fill and quarter-circle pieces are all plain renderables linked the same
                    // way.
                    g.FriendlySystemBlip = GetRenderableObject(g.FriendlySystemBlipName);
                    g.EnemySystemBlip = GetRenderableObject(g.EnemySystemBlipName);
                    g.SelectedSystemBlip = GetRenderableObject(g.SelectedSystemBlipName);
                    g.GlowBlip = GetRenderableObject(g.GlowBlipName);
                    g.CursorRenderableObject = GetRenderableObject(g.CursorRenderableObjectName);
                    g.RoundedCornerRenderableObject = GetRenderableObject(g.RoundedCornerRenderableObjectName);
                    g.FillRenderableObject = GetRenderableObject(g.FillRenderableObjectName);
                    g.QuarterCircleRenderableObject = GetRenderableObject(g.QuarterCircleRenderableObjectName);

                    // These eleven star-system slots are resolved with GetMapType rather than
                    // GetRenderableObject. They therefore point at MapType objects, the same kind
                    // that LinkMaps builds and returns.
                    g.Rigel7Map = GetMapType(g.Rigel7MapName);
                    g.CapellaMap = GetMapType(g.CapellaMapName);
                    g.ArcturusMap = GetMapType(g.ArcturusMapName);
                    g.VegaMap = GetMapType(g.VegaMapName);
                    g.HyperionMap = GetMapType(g.HyperionMapName);
                    g.TauCetiMap = GetMapType(g.TauCetiMapName);
                    g.ProcyonMap = GetMapType(g.ProcyonMapName);
                    g.EpsilonEridaniMap = GetMapType(g.EpsilonEridaniMapName);
                    g.AlphaCentauriMap = GetMapType(g.AlphaCentauriMapName);
                    g.SolMap = GetMapType(g.SolMapName);
                    g.PrometheusMap = GetMapType(g.PrometheusMapName);

                    // This is the only sound linked in this method, resolved through GetSoundType.
                    g.SectorSwitchSound = GetSoundType(g.SectorSwitchSoundName);

                    // The intro and outro use a background image and an overlay image, both linked
                    // by name.
                    g.IntroOutroBackgroundRenderableObject = GetRenderableObject(g.IntroOutroBackgroundRenderableObjectName);
                    g.IntroOutroOverlayRenderableObject = GetRenderableObject(g.IntroOutroOverlayRenderableObjectName);

                    // The galaxy map's font properties end in FontName rather than Font, but they
                    // are loaded the same way.
                    Renderer.LoadFont(g.SystemFontName);
                    Renderer.LoadFont(g.SystemInfoFontName);

                    //In game menu
                    var im = parent.inGameMenuDefinition;
                    // The in-game menu and its trial variant mirror the main-menu pair. They share
                    // the same six buttons, PurchaseButton exists only on the trial one, and each
                    // loads its own PausedFont.
                    im.BackgroundRenderableObject = GetRenderableObject(im.BackgroundRenderableObjectName);
                    im.SaveButton = GetButtonDefinition(im.SaveButtonName);
                    im.LoadButton = GetButtonDefinition(im.LoadButtonName);
                    im.HowToPlayButton = GetButtonDefinition(im.HowToPlayButtonName);
                    im.OptionsButton = GetButtonDefinition(im.OptionsButtonName);
                    im.SurrenderButton = GetButtonDefinition(im.SurrenderButtonName);
                    im.ResumeButton = GetButtonDefinition(im.ResumeButtonName);

                    Renderer.LoadFont(im.PausedFont);

                    var imt = parent.inGameMenuTrialDefinition;
                    imt.BackgroundRenderableObject = GetRenderableObject(imt.BackgroundRenderableObjectName);
                    imt.SaveButton = GetButtonDefinition(imt.SaveButtonName);
                    imt.LoadButton = GetButtonDefinition(imt.LoadButtonName);
                    imt.HowToPlayButton = GetButtonDefinition(imt.HowToPlayButtonName);
                    imt.OptionsButton = GetButtonDefinition(imt.OptionsButtonName);
                    imt.SurrenderButton = GetButtonDefinition(imt.SurrenderButtonName);
                    imt.ResumeButton = GetButtonDefinition(imt.ResumeButtonName);
                    imt.PurchaseButton = GetButtonDefinition(imt.PurchaseButtonName);

                    Renderer.LoadFont(imt.PausedFont);
                }

                public void LinkCommandMenu()
                {
                    // Links the command menu's background, selection and button images and loads
                    // its two tooltip fonts. No other definition is touched.
                    var c = parent.commandMenuDefinition;
                    c.BackgroundRenderableObject = GetRenderableObject(c.BackgroundRenderableObjectName);
                    c.SelectedRenderableObject = GetRenderableObject(c.SelectedRenderableObjectName);
                    c.ButtonRenderableObject = GetRenderableObject(c.ButtonRenderableObjectName);

                    Renderer.LoadFont(c.TooltipCentreFontName);
                    Renderer.LoadFont(c.TooltipRightFontName);
                }

                /// <summary>
                /// Links every map definition, wraps each one in a MapType stored under its Name,
                /// resolves the shell map, and returns all built MapType objects.
                /// </summary>
                public MapType[] LinkMaps()
                {
                    // Replacing the dictionary rather than adding to it means each call starts
                    // from an empty mapTypes. A second call to LinkMaps therefore does not fail on
                    // names left over from the first.
                    mapTypes = new Dictionary<string, MapType>();
                    foreach (MapDefinition m in parent.mapDefinitions)
                    {
                        // Each map gets its preview image and its minimap image.
                        m.PreviewRenderableObject = GetRenderableObject(m.PreviewRenderableObjectName);
                        m.MinimapRenderableObject = GetRenderableObject(m.MinimapRenderableObjectName);
                        // Starting structures are resolved by their Name and spawn waves by
                        // UnitTypeName. Both results are written into the objects already held in
                        // m's lists.
                        foreach (StartingStructure startingStructure in m.StartingStructureList)
                        {
                            startingStructure.StructureType = GetStructureType(startingStructure.Name);
                        }
                        foreach (SpawnWave spawnWave in m.SpawnList)
                        {
                            spawnWave.UnitType = GetUnitType(spawnWave.UnitTypeName);
                        }

                        // The MapType is constructed only after m's images, starting structures
                        // and spawn waves are linked, so it is built from a fully linked
                        // definition. Dictionary.Add throws ArgumentException when two map
                        // definitions share a Name, which ends the method at the second one.
                        mapTypes.Add(m.Name, new MapType(m));
                    }

                    // The shell map is looked up only after the loop, when mapTypes already holds
                    // an entry for every map definition.
                    parent.gameData.ShellMap = GetMapType(parent.gameData.ShellMapName);

                    // The array is sized from mapDefinitions.Length, which equals mapTypes.Count
                    // because each definition adds exactly one entry; twelve definitions give a
                    // twelve-element array. CopyTo fills it from index 0, and the library does not
                    // specify Dictionary value order, so index positions need not match
                    // mapDefinitions.
                    var value = new MapType[parent.mapDefinitions.Length];
                    mapTypes.Values.CopyTo(value, 0);
                    return value;
                }

                public void LinkParticles()
                {
                    // Gives every particle type the image it names.
                    foreach (ParticleType particleType in parent.particleTypes)
                        particleType.RenderableObject = GetRenderableObject(particleType.RenderableObjectName);
                }

                public void LinkParticleEmitters()
                {
                    // Gives every emitter type its particle type, which is referenced by name only
                    // in the definition.
                    foreach (ParticleEmitterType particleEmitterType in parent.particleEmitterTypes)
                        particleEmitterType.ParticleType = GetParticleType(particleEmitterType.ParticleTypeName);
                }

                public void LinkUnits()
                {
                    // The command set and default image are always linked. Death effects and the
                    // health upgrade are linked only when present, so a unit type without them
                    // keeps those properties null.
                    foreach (UnitType unitType in parent.unitTypes)
                    {
                        unitType.CommandSet = GetCommandSetDefinition(unitType.CommandSetName);
                        unitType.DefaultRenderableObject = GetRenderableObject(unitType.DefaultRenderableObjectName);
                        if (unitType.DeathFXList != null)
                            LinkFXList(unitType.DeathFXList);
                        if (unitType.HealthUpgrade != null)
                            unitType.HealthUpgrade.Upgrade = GetUpgradeType(unitType.HealthUpgrade.UpgradeName);
                    }
                }

                /// <summary>
                /// Builds new lists on each call, so linking the same FXList again replaces its
                /// contents rather than appending. Each list follows the order and length of its
                /// name list, one entry per name with duplicates kept, so two emitter names give a
                /// two-element ParticleEmitterList in the same order.
                /// </summary>
                private void LinkFXList(FXList fxList)
                {
                    fxList.ParticleEmitterList = new List<ParticleEmitterType>();
                    foreach (string particleEmitterName in fxList.ParticleEmitterNameList)
                        fxList.ParticleEmitterList.Add(GetParticleEmitterType(particleEmitterName));

                    fxList.SoundList = new List<SoundType>();
                    foreach (string soundName in fxList.SoundNameList)
                        fxList.SoundList.Add(GetSoundType(soundName));
                }

                public void LinkStructures()
                {
                    // Five references are linked for every structure type. Each optional holder
                    // after them is resolved only when it is non-null.
                    foreach (StructureType structureType in parent.structureTypes)
                    {
                        structureType.CommandSet = GetCommandSetDefinition(structureType.CommandSetName);
                        structureType.DefaultRenderableObject = GetRenderableObject(structureType.DefaultRenderableObjectName);
                        structureType.IconRenderableObject = GetRenderableObject(structureType.IconRenderableObjectName);
                        structureType.PersistentParticleEmitter = GetParticleEmitterType(structureType.PersistentParticleEmitterName);
                        structureType.RequiredUpgrade = GetUpgradeType(structureType.RequiredUpgradeName);
                        
                        // Each upgrade holder pairs an UpgradeName with an Upgrade reference. A
                        // structure with no shield upgrade keeps ShieldUpgrade null and is
                        // skipped.
                        if(structureType.ShieldUpgrade != null)
                            structureType.ShieldUpgrade.Upgrade = GetUpgradeType(structureType.ShieldUpgrade.UpgradeName);

                        if(structureType.EMPRadiusUpgrade != null)
                            structureType.EMPRadiusUpgrade.Upgrade = GetUpgradeType(structureType.EMPRadiusUpgrade.UpgradeName);

                        // This holder resolves both its upgrade and its own persistent emitter,
                        // separate from the structure's base PersistentParticleEmitter.
                        if (structureType.PersistentParticleEmitterUpgrade != null)
                        {
                            structureType.PersistentParticleEmitterUpgrade.Upgrade = GetUpgradeType(structureType.PersistentParticleEmitterUpgrade.UpgradeName);
                            structureType.PersistentParticleEmitterUpgrade.PersistentParticleEmitter = GetParticleEmitterType(structureType.PersistentParticleEmitterUpgrade.PersistentParticleEmitterName);
                        }

                        if (structureType.HealthUpgrade != null)
                            structureType.HealthUpgrade.Upgrade = GetUpgradeType(structureType.HealthUpgrade.UpgradeName);

                        // Inside the weapon, the fire, charge and detonate effect lists are each
                        // optional and are linked through LinkFXList.
                        if (structureType.Weapon != null)
                        {
                            if (structureType.Weapon.FireFXList != null)
                                LinkFXList(structureType.Weapon.FireFXList);

                            if (structureType.Weapon.ChargeFXList != null)
                                LinkFXList(structureType.Weapon.ChargeFXList);

                            if (structureType.Weapon.DetonateFXList != null)
                                LinkFXList(structureType.Weapon.DetonateFXList);

                            // A projectile, when present, gets its image and its persistent
                            // emitter.
                            if (structureType.Weapon.Projectile != null)
                            {
                                structureType.Weapon.Projectile.RenderableObject = GetRenderableObject(structureType.Weapon.Projectile.RenderableObjectName);
                                structureType.Weapon.Projectile.PersistentParticleEmitter = GetParticleEmitterType(structureType.Weapon.Projectile.PersistentParticleEmitterName);
                            }

                            // The bounce multiplier, damage, damage radius and shield bypass
                            // holders each resolve a single upgrade, following the same
                            // null-checked pattern as the structure's own holders.
                            if (structureType.Weapon.BounceMultiplierUpgrade != null)
                                structureType.Weapon.BounceMultiplierUpgrade.Upgrade = GetUpgradeType(structureType.Weapon.BounceMultiplierUpgrade.UpgradeName);

                            if (structureType.Weapon.DamageUpgrade != null)
                                structureType.Weapon.DamageUpgrade.Upgrade = GetUpgradeType(structureType.Weapon.DamageUpgrade.UpgradeName);

                            if (structureType.Weapon.DamageRadiusUpgrade != null)
                                structureType.Weapon.DamageRadiusUpgrade.Upgrade = GetUpgradeType(structureType.Weapon.DamageRadiusUpgrade.UpgradeName);

                            if (structureType.Weapon.ShieldBypassUpgrade != null)
                                structureType.Weapon.ShieldBypassUpgrade.Upgrade = GetUpgradeType(structureType.Weapon.ShieldBypassUpgrade.UpgradeName);

                            // The cumulative upgrade has six fixed slots, numbered 0 to 5. Each
                            // slot pairs an upgrade type with its own image, and all twelve
                            // references are resolved together when the holder exists.
                            if (structureType.Weapon.CumulativeWeaponUpgrade != null)
                            {
                                structureType.Weapon.CumulativeWeaponUpgrade.Upgrade0 = GetUpgradeType(structureType.Weapon.CumulativeWeaponUpgrade.Upgrade0Name);
                                structureType.Weapon.CumulativeWeaponUpgrade.Upgrade1 = GetUpgradeType(structureType.Weapon.CumulativeWeaponUpgrade.Upgrade1Name);
                                structureType.Weapon.CumulativeWeaponUpgrade.Upgrade2 = GetUpgradeType(structureType.Weapon.CumulativeWeaponUpgrade.Upgrade2Name);
                                structureType.Weapon.CumulativeWeaponUpgrade.Upgrade3 = GetUpgradeType(structureType.Weapon.CumulativeWeaponUpgrade.Upgrade3Name);
                                structureType.Weapon.CumulativeWeaponUpgrade.Upgrade4 = GetUpgradeType(structureType.Weapon.CumulativeWeaponUpgrade.Upgrade4Name);
                                structureType.Weapon.CumulativeWeaponUpgrade.Upgrade5 = GetUpgradeType(structureType.Weapon.CumulativeWeaponUpgrade.Upgrade5Name);
                                structureType.Weapon.CumulativeWeaponUpgrade.Upgrade0RenderableObject = GetRenderableObject(structureType.Weapon.CumulativeWeaponUpgrade.Upgrade0RenderableObjectName);
                                structureType.Weapon.CumulativeWeaponUpgrade.Upgrade1RenderableObject = GetRenderableObject(structureType.Weapon.CumulativeWeaponUpgrade.Upgrade1RenderableObjectName);
                                structureType.Weapon.CumulativeWeaponUpgrade.Upgrade2RenderableObject = GetRenderableObject(structureType.Weapon.CumulativeWeaponUpgrade.Upgrade2RenderableObjectName);
                                structureType.Weapon.CumulativeWeaponUpgrade.Upgrade3RenderableObject = GetRenderableObject(structureType.Weapon.CumulativeWeaponUpgrade.Upgrade3RenderableObjectName);
                                structureType.Weapon.CumulativeWeaponUpgrade.Upgrade4RenderableObject = GetRenderableObject(structureType.Weapon.CumulativeWeaponUpgrade.Upgrade4RenderableObjectName);
                                structureType.Weapon.CumulativeWeaponUpgrade.Upgrade5RenderableObject = GetRenderableObject(structureType.Weapon.CumulativeWeaponUpgrade.Upgrade5RenderableObjectName);
                            }

                            // The laser image is linked for every weapon, whether or not the
                            // weapon has a projectile.
                            structureType.Weapon.LaserRenderableObject = GetRenderableObject(structureType.Weapon.LaserRenderableObjectName);
                        }
                    }
                }

                public void LinkCommandSets()
                {
                    // Each command set has nine fixed button slots, Button1 to Button9, and every
                    // slot is resolved with GetCommandButtonDefinition.
                    foreach (CommandSetDefinition commandSetDefinition in parent.commandSetDefinitions)
                    {
                        commandSetDefinition.Button1 = GetCommandButtonDefinition(commandSetDefinition.Button1Name);
                        commandSetDefinition.Button2 = GetCommandButtonDefinition(commandSetDefinition.Button2Name);
                        commandSetDefinition.Button3 = GetCommandButtonDefinition(commandSetDefinition.Button3Name);
                        commandSetDefinition.Button4 = GetCommandButtonDefinition(commandSetDefinition.Button4Name);
                        commandSetDefinition.Button5 = GetCommandButtonDefinition(commandSetDefinition.Button5Name);
                        commandSetDefinition.Button6 = GetCommandButtonDefinition(commandSetDefinition.Button6Name);
                        commandSetDefinition.Button7 = GetCommandButtonDefinition(commandSetDefinition.Button7Name);
                        commandSetDefinition.Button8 = GetCommandButtonDefinition(commandSetDefinition.Button8Name);
                        commandSetDefinition.Button9 = GetCommandButtonDefinition(commandSetDefinition.Button9Name);
                    }
                }

                public void LinkCommandButtons()
                {
                    // Each command button gets its normal, focus and disabled images, its hover
                    // and click sounds, and the structure type and upgrade type it names.
                    foreach (CommandButtonDefinition commandButtonDefinition in parent.commandButtonDefinitions)
                    {
                        commandButtonDefinition.RenderableObject = GetRenderableObject(commandButtonDefinition.RenderableObjectName);
                        commandButtonDefinition.FocusRenderableObject = GetRenderableObject(commandButtonDefinition.FocusRenderableObjectName);
                        commandButtonDefinition.DisabledRenderableObject = GetRenderableObject(commandButtonDefinition.DisabledRenderableObjectName);
                        commandButtonDefinition.RenderableObject = GetRenderableObject(commandButtonDefinition.RenderableObjectName);
                        commandButtonDefinition.HoverSound = GetSoundType(commandButtonDefinition.HoverSoundName);
                        commandButtonDefinition.ClickedSound = GetSoundType(commandButtonDefinition.ClickedSoundName);
                        commandButtonDefinition.Structure = GetStructureType(commandButtonDefinition.StructureName);
                        commandButtonDefinition.Upgrade = GetUpgradeType(commandButtonDefinition.UpgradeName);
                    }
                }

                public void LinkUpgrades()
                {
                    // Links each upgrade's RequiredUpgrade by name, so one upgrade type can point
                    // at another as its prerequisite.
                    foreach (UpgradeType upgradeType in parent.upgradeTypes)
                        upgradeType.RequiredUpgrade = GetUpgradeType(upgradeType.RequiredUpgradeName);
                }
            }
        }

        /// <summary>
        /// Variables that are defined for the current mission
        /// </summary>
        public class GlobalMissionState
        {
            /// <summary>
            /// A new Player is created for each GlobalMissionState.
            /// </summary>
            public Player HumanPlayer { get; set; }

            /// <summary>
            /// These six lists hold the mission's live objects, and each one starts empty.
            /// </summary>
            public List<Structure> StructureList { get; set; }
            public List<Unit> UnitList { get; set; }
            public List<Particle> ParticleList { get; set; }
            public List<ParticleEmitter> ParticleEmitterList { get; set; }
            public List<Projectile> ProjectileList { get; set; }
            public List<UpgradeType> UpgradeList { get; set; }

            public Map Map { get; set; }

            /// <summary>
            /// The spawn fields are plain counters and tick values that the constructor seeds.
            /// </summary>
            public int LastSpawnWaveTime { get; set; }
            public int LastSpawnUnitTime { get; set; }
            public bool CurrentlySpawning { get; set; }
            public int SpawnWave { get; set; }
            public int UnitSpawnCount { get; set; }

            //Mission statistics
            public int TowersBuilt { get; set; }
            /// <summary>
            /// The counters and credit totals below start at zero for each new state.
            /// </summary>
            public int TowersSold { get; set; }
            public decimal CreditsCollected { get; set; }
            public decimal CreditsSpent { get; set; }
            public int UnitsDestroyed { get; set; }
            /// <summary>
            /// The constructor does not set TimeTaken, Map or SelectedSystem, so they start as
            /// TimeSpan.Zero, null and null.
            /// </summary>
            public TimeSpan TimeTaken { get; set; }
            public int TimesRepaired { get; set; }
            /// <summary>
            /// NoDamage and NoRepairs are the only statistics here that start true.
            /// </summary>
            public bool NoDamage { get; set; }
            public bool NoRepairs { get; set; }
            public bool IsCampaignMission { get; set; }
            public StarSystem SelectedSystem { get; set; }



            /// <summary>
            /// Sets up a fresh mission, with every list empty and every counter at zero except the
            /// two flags set to true.
            /// </summary>
            public GlobalMissionState()
            {
                HumanPlayer = new Player();

                StructureList = new List<Structure>();
                UnitList = new List<Unit>();
                ParticleList = new List<Particle>();
                ParticleEmitterList = new List<ParticleEmitter>();
                ProjectileList = new List<Projectile>();
                UpgradeList = new List<UpgradeType>();

                // LastSpawnWaveTime holds the tick count at the moment of creation, while
                // LastSpawnUnitTime starts at 0.
                LastSpawnWaveTime = Game.TickCount;
                LastSpawnUnitTime = 0;
                CurrentlySpawning = false;
                SpawnWave = 0;
                UnitSpawnCount = 0;

                TowersBuilt = 0;
                TowersSold = 0;
                // The credit statistics are decimals, initialised with the 0m literal.
                CreditsCollected = 0m;
                CreditsSpent = 0m;
                UnitsDestroyed = 0;
                NoDamage = true;
                NoRepairs = true;
                IsCampaignMission = false;
            }
        }

        /// <summary>
        /// Used to display a few moving start up noises
        /// </summary>
        private class InitialLoadScreen
        {
            /// <summary>
            /// NoiseCount sets how many noise frames are cycled. NoiseAlpha is the draw opacity of
            /// the noise.
            /// </summary>
            private const int NoiseCount = 5;
            private const int InitialDelay = 0;
            /// <summary>
            /// LoadScreenDelay shifts every control point of the load-screen animation by five
            /// ticks.
            /// </summary>
            private const int LoadScreenDelay = 5;
            private const float NoiseAlpha = 0.05f;
            /// <summary>
            /// parent supplies the GraphicsDevice used to create textures, the renderer used in
            /// Draw, and the loadScreen image.
            /// </summary>
            private Game parent;
            private RenderableObject mgsLogo;
            /// <summary>
            /// There are NoiseCount frames each of fine and coarse noise, and the two indices pick
            /// which frame is drawn.
            /// </summary>
            private RenderableObject[] fineNoise, coarseNoise;
            private int fineNoiseIndex, coarseNoiseIndex;

            /// <summary>
            /// mgsLogoSize holds the reveal animation during stage 0. It is replaced with the hide
            /// animation when stage 1 begins.
            /// </summary>
            private AnimationVector2 mgsLogoSize;
            private AnimationVector2 loadScreenSize;

            /// <summary>
            /// 0 = flash mgs logo
            /// 1 = hide mgs logo
            /// 2 = slide in load screen
            /// </summary>
            private int stage;

            /// <summary>
            /// timer counts only the updates spent in stage 0. tickCount counts every Update and
            /// drives both the noise cycling and the loading ellipsis.
            /// </summary>
            private int timer;
            private int tickCount;

            /// <summary>
            /// Finished is set once the load-screen animation completes, and nothing in this class
            /// clears it.
            /// </summary>
            public bool Finished { get; set; }

            /// <summary>
            /// Overwrites every byte of arr with Rand.Get() cast to byte.
            /// </summary>
            private void FillNoise(byte[] arr)
            {
                for (int i = 0; i < arr.Length; i++)
                    arr[i] = (byte)Rand.Get();
            }

            public InitialLoadScreen(Game parent)
            {
                this.parent = parent;
                // The logo definition is sized to the full window.
                var gd = parent.GraphicsDevice;

                // Create the MGS logo object
                mgsLogo = new RenderableObject(new RenderableDefinition
                {
                    Name = "MGSLogo",
                    TextureAssetName = "MGSLogo",
                    Size = new Vector2(WindowWidth, WindowHeight)
                }
                );

                // Create the noise objects
                fineNoise = new RenderableObject[NoiseCount];
                // Both noise arrays are filled by the two loops below.
                coarseNoise = new RenderableObject[NoiseCount];

                // An Alpha8 texture stores one byte per pixel, so a WindowWidth by WindowHeight
                // texture takes exactly WindowWidth * WindowHeight bytes. The single buffer is
                // refilled before each SetData call, so the five frames hold different noise.
                byte[] arr = new byte[WindowWidth * WindowHeight];
                for (int i = 0; i < NoiseCount; i++)
                {
                    Texture2D t = new Texture2D(gd, WindowWidth, WindowHeight, false, SurfaceFormat.Alpha8);
                    FillNoise(arr);
                    t.SetData<byte>(arr);
                    fineNoise[i] = new RenderableObject(t, Vector2.Zero, Blend.InverseDestinationAlpha, Blend.SourceColor, ShaderTypes.Monochrome);
                }

                // The coarse buffer is 320 * 180 = 57,600 bytes, matching one Alpha8 texture of
                // that size.
                arr = new byte[320 * 180];
                for (int i = 0; i < NoiseCount; i++)
                {
                    Texture2D t = new Texture2D(gd, 320, 180, false, SurfaceFormat.Alpha8);
                    FillNoise(arr);
                    t.SetData<byte>(arr);
                    // The coarse noise draws a 320 by 180 texture at the window size. The
                    // textures differ in size, so the draw scale stretches the coarse texture into
                    // visibly bigger grain.
                    coarseNoise[i] = new RenderableObject(t, new Vector2(WindowWidth, WindowHeight), Blend.InverseDestinationAlpha, Blend.SourceColor, ShaderTypes.Monochrome);
                }

                // Two-stage reveal over 12 ticks. Over ticks 0 to 6 the X component grows to full
                // while Y only reaches 0.05, which gives a thin line. Over ticks 6 to 12 the
                // Y component grows to full. This vector is used as the draw scale for the logo
                // and both noise layers.
                mgsLogoSize = new AnimationVector2(new ControlPoint<Vector2>[]
                {
                    new ControlPoint<Vector2>(new Vector2(0f, 0f), 0, TransitionType.Lerp)
                    , new ControlPoint<Vector2>(new Vector2(1f, 0.05f), 6, TransitionType.Lerp)
                    , new ControlPoint<Vector2>(new Vector2(1f, 1f), 12, TransitionType.Lerp)
                }
                );
            }

            /// <summary>
            /// Advances the splash by one tick. It steps the animation of the current stage, moves
            /// to the next stage when that animation ends, and cycles the noise frames.
            /// </summary>
            public void Update()
            {
                //Update noise every 2 updates
                tickCount++;

                // Stages only move forward, from 0 to 1 to 2. Stage 2 has no exit and keeps
                // updating after Finished is set.
                switch (stage)
                {
                    case 0:
                        mgsLogoSize.Update();
                        timer++;
                        // Stage 0 needs both conditions: the 12-tick reveal has finished and at
                        // least 150 stage-0 updates have run. Because timer starts at 0, the
                        // switch happens on the 150th update at the earliest.
                        if (mgsLogoSize.Finished && timer >= 150)
                        {
                            stage++;

                            // The hide animation runs the show animation in reverse. It goes from
                            // full size (1,1) through (1, 0.05) at tick 6, down to (0,0) at
                            // tick 12. Stage 1 waits for this animation to finish before the load
                            // screen starts.
                            mgsLogoSize = new AnimationVector2(new ControlPoint<Vector2>[]
                            {
                                new ControlPoint<Vector2>(new Vector2(1f, 1f), 0, TransitionType.Lerp),
                                new ControlPoint<Vector2>(new Vector2(1f, 0.05f), 6, TransitionType.Lerp), 
                                new ControlPoint<Vector2>(new Vector2(0f, 0f), 12, TransitionType.Lerp)
                            }
                            );
                        }
                        break;
                    case 1:
                        // Stage 1 runs only the hide animation, and timer is no longer advanced.
                        mgsLogoSize.Update();
                        if (mgsLogoSize.Finished)
                        {
                            stage++;

                            //Start showing load screen
                            loadScreenSize = new AnimationVector2(new ControlPoint<Vector2>[]
                            {
                                new ControlPoint<Vector2>(new Vector2(0f, 0f), LoadScreenDelay, TransitionType.Lerp)
                                , new ControlPoint<Vector2>(new Vector2(1f, 0.05f), LoadScreenDelay + 6, TransitionType.Lerp)
                                , new ControlPoint<Vector2>(new Vector2(1f, 1f), LoadScreenDelay + 12, TransitionType.Lerp)
                            }
                            );
                        }
                        break;
                    case 2:
                        // The load screen uses the reveal shape of the logo, but with its control
                        // points at ticks 5, 11 and 17.
                        loadScreenSize.Update();
                        if (loadScreenSize.Finished)
                        {
                            Finished = true;
                        }
                        break;
                }

                // Both indices advance on every second update, so each noise frame is shown for
                // two updates and the five frames repeat every ten. For example, tickCount 2 gives
                // index 1 and tickCount 10 brings it back to 0. Because both start at 0 together,
                // the fine and coarse indices always hold the same value.
                if (tickCount % 2 == 0)
                {
                    fineNoiseIndex++;
                    fineNoiseIndex %= NoiseCount;

                    coarseNoiseIndex++;
                    coarseNoiseIndex %= NoiseCount;
                }
            }

            public void Draw()
            {
                // Draws according to the stage that Update last left in place.
                Renderer renderer = parent.renderer;

                switch (stage)
                {
                    case 0:
                        // In stages 0 and 1, the logo and both noise layers share one scale,
                        // mgsLogoSize.Value, so they open and close together. The logo is drawn on
                        // layer 2, and the noise on layer 1 in white at NoiseAlpha opacity.
                        renderer.DrawBuffered(mgsLogo, mgsLogoSize.Value, 0f, Game.ScreenCentre, 2, true);
                        renderer.DrawBuffered(fineNoise[fineNoiseIndex], mgsLogoSize.Value, 0f, Game.ScreenCentre, 1, new Color(Color.White, NoiseAlpha), true);
                        renderer.DrawBuffered(coarseNoise[coarseNoiseIndex], mgsLogoSize.Value, 0f, Game.ScreenCentre, 1, new Color(Color.White, NoiseAlpha), true);
                        break;
                    case 1:
                        // Stage 1 draws exactly what stage 0 does; only the animation behind
                        // mgsLogoSize.Value differs.
                        renderer.DrawBuffered(mgsLogo, mgsLogoSize.Value, 0f, Game.ScreenCentre, 2, true);
                        renderer.DrawBuffered(fineNoise[fineNoiseIndex], mgsLogoSize.Value, 0f, Game.ScreenCentre, 1, new Color(Color.White, NoiseAlpha), true);
                        renderer.DrawBuffered(coarseNoise[coarseNoiseIndex], mgsLogoSize.Value, 0f, Game.ScreenCentre, 1, new Color(Color.White, NoiseAlpha), true);
                        break;
                    case 2:
                        // Stage 2 drops the logo and noise and draws parent.loadScreen at the
                        // scale of the load-screen animation.
                        renderer.DrawBuffered(parent.loadScreen, loadScreenSize.Value, 0f, Game.ScreenCentre, 1, true);

                        string s = "Loading";
                        // The ellipsis cycles every 120 ticks. It shows no dots up to tick 30 of
                        // each cycle, then one dot, then a second after tick 60, then a
                        // third after tick 90.
                        if (tickCount % 120 > 30)
                        {
                            s += '.';
                            if (tickCount % 120 > 60)
                            {
                                s += '.';
                                if (tickCount % 120 > 90)
                                    s += '.';
                            }
                        }
                        // The text is drawn with LoadFontName at the fixed position (545, 600),
                        // left-aligned and vertically centred. For example, tickCount 45 gives 45
                        // % 120 = 45, which draws one dot; tickCount 130 gives 10, which draws
                        // none.
                        renderer.DrawTextBuffered(LoadFontName, s, new Vector2(545f, 600f), Color.White, HTextAlignment.Left, VTextAlignment.Centre, 0, true);
                        break;
                }
            }
        }

        /// <summary>
        /// Loads the new mission.
        /// </summary>
        private partial class MissionLoader
        {
            /// <summary>
            /// parent and args are set once by the constructor.
            /// </summary>
            private Game parent;
            private NewMissionEventArgs args;

            /// <summary>
            /// busy and loadStatus each have their own Object field named as their mutex.
            /// </summary>
            private bool busy;
            private Object busyMutex = new Object();
            private string loadStatus = "";
            private Object loadStatusMutex = new Object();

            /// <summary>
            /// The constructor only stores the game and the new-mission arguments, and starts no
            /// loading work itself.
            /// </summary>
            public MissionLoader(Game parent, NewMissionEventArgs args)
            {
                this.parent = parent;
                this.args = args;
            }
        }
    }
}
