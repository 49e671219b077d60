/*
 * Fills the loader's commandButtonDefinitions field with a fixed, in-code table of command-button
 * definitions, built once each time InitCommandButtonDefinitions runs; any earlier array in that
 * field is replaced. Each entry pairs an Action string with the one or two fields that action
 * reads: a structure name for building, an upgrade name for upgrades, an interest amount or a
 * repair amount. It also carries presentation data: tooltip text and title, a unique button Name,
 * sprite names and sound names. The method takes no input and reads no other state, so it can run
 * at any point before the field is first read.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace NextWar
{
	/// <summary>
	/// This is the main type for your game
	/// </summary>
	public partial class Game : Microsoft.Xna.Framework.Game
	{
		private partial class Loader
		{
			/// <summary>
			/// Takes no arguments and returns nothing; its only effect is the assignment to
			/// commandButtonDefinitions. Adding a button means appending one more initializer to
			/// the array. Removing or renaming one can break any lookup elsewhere by Name,
			/// StructureName or UpgradeName, because nothing here checks that those names exist.
			/// </summary>
			private void InitCommandButtonDefinitions()
			{
				// The array groups entries by role: seven BUILD_STRUCTURE buttons, then single
				// UPGRADE buttons, then one UPGRADE_INTEREST button, then STOP, SELL, REPAIR and
				// SEND_WAVE, and finally tiered UPGRADE buttons numbered 1 to 6 for the Laser,
				// Advanced Laser, Rail, Prism and Doom towers. Every entry uses the same focus
				// sprite, hover sound and click sound. Multiselect is set to true only on STOP,
				// SELL and the tiered upgrades. Name is unique per entry, but RenderableObjectName
				// is shared in places. For example, the Doom Tower upgrade reuses the Doom Tower
				// build sprite, and all five "tier 3" upgrades use Upgrade3CommandButton. REPAIR's
				// RepairAmount of 0.1m is a decimal literal, so the 0.1 is stored exactly rather
				// than as a rounded binary fraction. Each Tooltip begins with its title, followed
				// by a blank line made by "\n\n" and then the description.
				commandButtonDefinitions = new CommandButtonDefinition[] {
					new CommandButtonDefinition {
						// Action is a plain string, not an enum, so a typo here compiles and only
						// fails wherever the string is matched. For BUILD_STRUCTURE entries,
						// StructureName gives the structure to build. UPGRADE, UPGRADE_INTEREST
						// and REPAIR entries use UpgradeName instead. STOP, SELL and SEND_WAVE
						// entries set neither field. Note that the same text can serve as both a
						// StructureName and an UpgradeName: "DoomTower" appears in both, on two
						// different entries.
						Action = "BUILD_STRUCTURE",
						StructureName = "TechCentre",
						Tooltip = "Tech Centre\n\nConstruct a tech centre, allowing you to research new towers and upgrades. Unlocked in Campaign Mode by liberating the Arcturus system.\n\nBuild Limit: 1",
						TooltipTitle = "Tech Centre",
						Name = "BuildTechCentreCommandButton",
						RenderableObjectName = "BuildTechCentreCommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "BUILD_STRUCTURE",
						StructureName = "LaserTower",
						Tooltip = "Laser Tower\n\nA basic defensive tower. Low damage and low range.\n\nDamage: 50dps\nRange: 200",
						TooltipTitle = "Laser Tower",
						Name = "BuildLaserTowerCommandButton",
						RenderableObjectName = "BuildLaserTowerCommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "BUILD_STRUCTURE",
						StructureName = "AdvancedLaserTower",
						Tooltip = "Advanced Laser Tower\n\nAn advanced version of the basic laser tower. Does high damage to a single target at long range.\n\nDamage: 150dps\nRange: 300",
						TooltipTitle = "Advanced Laser Tower",
						Name = "BuildAdvancedLaserTowerCommandButton",
						RenderableObjectName = "BuildAdvancedLaserTowerCommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "BUILD_STRUCTURE",
						StructureName = "RailTower",
						Tooltip = "Rail Tower\n\nArmed with an explosive round, this tower does light splash damage over a small area.\n\nDamage: 32dps\nSplash Radius: 75\nRange: 250",
						TooltipTitle = "Rail Tower",
						Name = "BuildRailTowerCommandButton",
						RenderableObjectName = "BuildRailTowerCommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "BUILD_STRUCTURE",
						StructureName = "PrismTower",
						Tooltip = "Prism Tower\n\nThis tower fires a beam of concentrated energy which has the ability to bounce off nearby prism towers. A beam can bounce through a maximum of 5 towers, and each bounce amplifies the beam's strength by 25%.\n\nBase Damage: 60dps\nRange: 250",
						TooltipTitle = "Prism Tower",
						Name = "BuildPrismTowerCommandButton",
						RenderableObjectName = "BuildPrismTowerCommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "BUILD_STRUCTURE",
						StructureName = "EMPTower",
						Tooltip = "EMP Tower\n\nWhile this tower doesn't have a weapon, it projects an EMP field around itself, slowing down the movement speed of nearby enemy units.\n\nEMP Radius: 150",
						TooltipTitle = "EMP Tower",
						Name = "BuildEMPTowerCommandButton",
						RenderableObjectName = "BuildEMPTowerCommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "BUILD_STRUCTURE",
						StructureName = "DoomTower",
						Tooltip = "Doom Tower\n\nThe ultimate defense structure, this tower fires massive bolts of lighting at any enemy from across the map.\n\nPrimary Damage: 250dps\nPrimary Splash: 75\nSecondary Damage: 100dps\nSecondary Splash: 150\nRange: unlimited",
						TooltipTitle = "Doom Tower",
						Name = "BuildDoomTowerCommandButton",
						RenderableObjectName = "BuildDoomTowerCommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "UPGRADE",
						UpgradeName = "DoomTower",
						Tooltip = "Doom Tower Upgrade\n\nAllows you to construct the Doom Tower.",
						TooltipTitle = "Doom Tower",
						Name = "UpgradeDoomTowerCommandButton",
						RenderableObjectName = "BuildDoomTowerCommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "UPGRADE",
						UpgradeName = "AdvancedLasers",
						Tooltip = "Advanced Lasers Upgrade\n\nAllows you to construct the Advanced Laser Tower.",
						TooltipTitle = "Advanced Lasers",
						Name = "UpgradeAdvancedLasersCommandButton",
						RenderableObjectName = "BuildAdvancedLaserTowerCommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "UPGRADE",
						UpgradeName = "HeadquartersShield",
						Tooltip = "Headquarters Shield Upgrade\n\nEquips your headquarters with a rechargeable energy shield which will absorb damage. The shield can absorb 5 hits before collapsing, and will automatically recharge when not taking damage.",
						TooltipTitle = "Headquarters Shield",
						Name = "UpgradeHeadquartersShieldCommandButton",
						RenderableObjectName = "UpgradeHeadquartersShieldCommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "UPGRADE",
						UpgradeName = "ReinforcedConcrete",
						Tooltip = "Reinforced Concrete Upgrade\n\nIncreases your headquarters' HP by 25%. Your headquarters will regain all lost health once this upgrade completes.",
						TooltipTitle = "Reinforced Concrete",
						Name = "UpgradeReinforcedConcreteCommandButton",
						RenderableObjectName = "UpgradeReinforcedConcreteCommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "UPGRADE",
						UpgradeName = "DefensiveFortress",
						Tooltip = "Defensive Fortress Upgrade\n\nImplement me",
						TooltipTitle = "Defensive Fortress",
						Name = "UpgradeDefensiveFortressCommandButton",
						RenderableObjectName = "UpgradeDefensiveFortressCommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "UPGRADE",
						UpgradeName = "FieldIntensifiers",
						Tooltip = "Field Intensifiers Upgrade\n\nIncreases the EMP Tower's area of effect radius by 20%.\n\nEMP Radius: 180 (prev: 150)",
						TooltipTitle = "Field Intensifiers",
						Name = "UpgradeFieldIntensifiersCommandButton",
						RenderableObjectName = "UpgradeFieldIntensifiersCommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "UPGRADE",
						UpgradeName = "BeamRefocusers",
						Tooltip = "Beam Refocusers Upgrade\n\nIncreases the amplification factor each time a Prism Tower beam makes a bounce by 10%.\n\nAmp. Factor: 35%/bounce (prev: 25%/bounce)",
						TooltipTitle = "Beam Refocusers",
						Name = "UpgradeBeamRefocusersCommandButton",
						RenderableObjectName = "UpgradeBeamRefocusersCommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "UPGRADE",
						UpgradeName = "PhaseShifters",
						Tooltip = "Phase Shifters Upgrade\n\nAllows 25% of damage dealt by Laser Towers and Advanced Laser Towers to bypass shields, damaging enemy units directly.",
						TooltipTitle = "Phase Shifters",
						Name = "UpgradePhaseShiftersCommandButton",
						RenderableObjectName = "UpgradePhaseShiftersCommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "UPGRADE",
						UpgradeName = "HERounds",
						Tooltip = "High Explosives Upgrade\n\nIncreases damage (+25%) and splash radius (+33%) of the Rail Tower's attack.\n\nDamage: 40dps (prev: 32)\nDamage Radius: 100 (prev: 75)",
						TooltipTitle = "High Explosives",
						Name = "UpgradeHERoundsCommandButton",
						RenderableObjectName = "UpgradeHERoundsCommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "UPGRADE_INTEREST",
						UpgradeName = "InterestUpgrade",
						InterestAmount = 3,
						Tooltip = "Interest Upgrade\n\nAdds 3% to your interest.",
						TooltipTitle = "Interest Upgrade",
						Name = "UpgradeInterestCommandButton",
						RenderableObjectName = "UpgradeInterestCommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "STOP",
						Multiselect = true,
						Tooltip = "Stop\n\nStop construction of this building and recieve a credit refund.",
						TooltipTitle = "Stop",
						Name = "StopCommandButton",
						RenderableObjectName = "StopCommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "SELL",
						Multiselect = true,
						Tooltip = "Sell\n\nSell this structure for 50% of the construction cost.",
						TooltipTitle = "Sell",
						Name = "SellCommandButton",
						RenderableObjectName = "SellCommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "REPAIR",
						UpgradeName = "RepairUpgrade",
						RepairAmount = 0.1m,
						Tooltip = "Repair\n\nFor a large price, restore 10% of your headquarter's hitpoints.",
						TooltipTitle = "Repair",
						Name = "RepairCommandButton",
						RenderableObjectName = "RepairCommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "SEND_WAVE",
						Tooltip = "Send Next Wave\n\nImmediately send the next wave of enemies.",
						TooltipTitle = "Send Next Wave",
						Name = "SendWaveCommandButton",
						RenderableObjectName = "SendWaveCommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "UPGRADE",
						Multiselect = true,
						UpgradeName = "LaserTower1Upgrade",
						Tooltip = "Laser Tower 1 Upgrade\n\nIncreases damage by 50% and range by 5%.",
						TooltipTitle = "Laser Tower 1",
						Name = "UpgradeLaserTower1CommandButton",
						RenderableObjectName = "Upgrade1CommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "UPGRADE",
						Multiselect = true,
						UpgradeName = "LaserTower2Upgrade",
						Tooltip = "Laser Tower 2 Upgrade\n\nCumulatively increases damage and range by a further 50% and 5%, respectively.",
						TooltipTitle = "Laser Tower 2",
						Name = "UpgradeLaserTower2CommandButton",
						RenderableObjectName = "Upgrade2CommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "UPGRADE",
						Multiselect = true,
						UpgradeName = "LaserTower3Upgrade",
						Tooltip = "Laser Tower 3 Upgrade\n\nCumulatively increases damage and range by a further 50% and 5%, respectively.",
						TooltipTitle = "Laser Tower 3",
						Name = "UpgradeLaserTower3CommandButton",
						RenderableObjectName = "Upgrade3CommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "UPGRADE",
						Multiselect = true,
						UpgradeName = "LaserTower4Upgrade",
						Tooltip = "Laser Tower 4 Upgrade\n\nCumulatively increases damage and range by a further 50% and 5%, respectively.",
						TooltipTitle = "Laser Tower 4",
						Name = "UpgradeLaserTower4CommandButton",
						RenderableObjectName = "Upgrade4CommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "UPGRADE",
						Multiselect = true,
						UpgradeName = "LaserTower5Upgrade",
						Tooltip = "Laser Tower 5 Upgrade\n\nCumulatively increases damage and range by a further 50% and 5%, respectively.",
						TooltipTitle = "Laser Tower 5",
						Name = "UpgradeLaserTower5CommandButton",
						RenderableObjectName = "Upgrade5CommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "UPGRADE",
						Multiselect = true,
						UpgradeName = "LaserTower6Upgrade",
						Tooltip = "Laser Tower 6 Upgrade\n\nCumulatively increases damage and range by a further 50% and 5%, respectively.",
						TooltipTitle = "Laser Tower 6",
						Name = "UpgradeLaserTower6CommandButton",
						RenderableObjectName = "Upgrade6CommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "UPGRADE",
						Multiselect = true,
						UpgradeName = "AdvLaserTower1Upgrade",
						Tooltip = "Advanced Laser Tower 1 Upgrade\n\nIncreases damage by 50% and range by 5%.",
						TooltipTitle = "Advanced Laser Tower 1",
						Name = "UpgradeAdvLaserTower1CommandButton",
						RenderableObjectName = "Upgrade1CommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "UPGRADE",
						Multiselect = true,
						UpgradeName = "AdvLaserTower2Upgrade",
						Tooltip = "Advanced Laser Tower 2 Upgrade\n\nCumulatively increases damage and range by a further 50% and 5%, respectively.",
						TooltipTitle = "Advanced Laser Tower 2",
						Name = "UpgradeAdvLaserTower2CommandButton",
						RenderableObjectName = "Upgrade2CommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "UPGRADE",
						Multiselect = true,
						UpgradeName = "AdvLaserTower3Upgrade",
						Tooltip = "Advanced Laser Tower 3 Upgrade\n\nCumulatively increases damage and range by a further 50% and 5%, respectively.",
						TooltipTitle = "Advanced Laser Tower 3",
						Name = "UpgradeAdvLaserTower3CommandButton",
						RenderableObjectName = "Upgrade3CommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "UPGRADE",
						Multiselect = true,
						UpgradeName = "AdvLaserTower4Upgrade",
						Tooltip = "Advanced Laser Tower 4 Upgrade\n\nCumulatively increases damage and range by a further 50% and 5%, respectively.",
						TooltipTitle = "Advanced Laser Tower 4",
						Name = "UpgradeAdvLaserTower4CommandButton",
						RenderableObjectName = "Upgrade4CommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "UPGRADE",
						Multiselect = true,
						UpgradeName = "AdvLaserTower5Upgrade",
						Tooltip = "Advanced Laser Tower 5 Upgrade\n\nCumulatively increases damage and range by a further 50% and 5%, respectively.",
						TooltipTitle = "Advanced Laser Tower 5",
						Name = "UpgradeAdvLaserTower5CommandButton",
						RenderableObjectName = "Upgrade5CommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "UPGRADE",
						Multiselect = true,
						UpgradeName = "AdvLaserTower6Upgrade",
						Tooltip = "Advanced Laser Tower 6 Upgrade\n\nCumulatively increases damage and range by a further 50% and 5%, respectively.",
						TooltipTitle = "Advanced Laser Tower 6",
						Name = "UpgradeAdvLaserTower6CommandButton",
						RenderableObjectName = "Upgrade6CommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "UPGRADE",
						Multiselect = true,
						UpgradeName = "RailTower1Upgrade",
						Tooltip = "Rail Tower 1 Upgrade\n\nIncreases damage by 50% and range by 5%.",
						TooltipTitle = "Rail Tower 1",
						Name = "UpgradeRailTower1CommandButton",
						RenderableObjectName = "Upgrade1CommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "UPGRADE",
						Multiselect = true,
						UpgradeName = "RailTower2Upgrade",
						Tooltip = "Rail Tower 2 Upgrade\n\nCumulatively increases damage and range by a further 50% and 5%, respectively.",
						TooltipTitle = "Rail Tower 2",
						Name = "UpgradeRailTower2CommandButton",
						RenderableObjectName = "Upgrade2CommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "UPGRADE",
						Multiselect = true,
						UpgradeName = "RailTower3Upgrade",
						Tooltip = "Rail Tower 3 Upgrade\n\nCumulatively increases damage and range by a further 50% and 5%, respectively.",
						TooltipTitle = "Rail Tower 3",
						Name = "UpgradeRailTower3CommandButton",
						RenderableObjectName = "Upgrade3CommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "UPGRADE",
						Multiselect = true,
						UpgradeName = "RailTower4Upgrade",
						Tooltip = "Rail Tower 4 Upgrade\n\nCumulatively increases damage and range by a further 50% and 5%, respectively.",
						TooltipTitle = "Rail Tower 4",
						Name = "UpgradeRailTower4CommandButton",
						RenderableObjectName = "Upgrade4CommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "UPGRADE",
						Multiselect = true,
						UpgradeName = "RailTower5Upgrade",
						Tooltip = "Rail Tower 5 Upgrade\n\nCumulatively increases damage and range by a further 50% and 5%, respectively.",
						TooltipTitle = "Rail Tower 5",
						Name = "UpgradeRailTower5CommandButton",
						RenderableObjectName = "Upgrade5CommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "UPGRADE",
						Multiselect = true,
						UpgradeName = "RailTower6Upgrade",
						Tooltip = "Rail Tower 6 Upgrade\n\nCumulatively increases damage and range by a further 50% and 5%, respectively.",
						TooltipTitle = "Rail Tower 6",
						Name = "UpgradeRailTower6CommandButton",
						RenderableObjectName = "Upgrade6CommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "UPGRADE",
						Multiselect = true,
						UpgradeName = "PrismTower1Upgrade",
						Tooltip = "Prism Tower 1 Upgrade\n\nIncreases damage by 50% and range by 5%.",
						TooltipTitle = "Prism Tower 1",
						Name = "UpgradePrismTower1CommandButton",
						RenderableObjectName = "Upgrade1CommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "UPGRADE",
						Multiselect = true,
						UpgradeName = "PrismTower2Upgrade",
						Tooltip = "Prism Tower 2 Upgrade\n\nCumulatively increases damage and range by a further 50% and 5%, respectively.",
						TooltipTitle = "Prism Tower 2",
						Name = "UpgradePrismTower2CommandButton",
						RenderableObjectName = "Upgrade2CommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "UPGRADE",
						Multiselect = true,
						UpgradeName = "PrismTower3Upgrade",
						Tooltip = "Prism Tower 3 Upgrade\n\nCumulatively increases damage and range by a further 50% and 5%, respectively.",
						TooltipTitle = "Prism Tower 3",
						Name = "UpgradePrismTower3CommandButton",
						RenderableObjectName = "Upgrade3CommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "UPGRADE",
						Multiselect = true,
						UpgradeName = "PrismTower4Upgrade",
						Tooltip = "Prism Tower 4 Upgrade\n\nCumulatively increases damage and range by a further 50% and 5%, respectively.",
						TooltipTitle = "Prism Tower 4",
						Name = "UpgradePrismTower4CommandButton",
						RenderableObjectName = "Upgrade4CommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "UPGRADE",
						Multiselect = true,
						UpgradeName = "PrismTower5Upgrade",
						Tooltip = "Prism Tower 5 Upgrade\n\nCumulatively increases damage and range by a further 50% and 5%, respectively.",
						TooltipTitle = "Prism Tower 5",
						Name = "UpgradePrismTower5CommandButton",
						RenderableObjectName = "Upgrade5CommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "UPGRADE",
						Multiselect = true,
						UpgradeName = "PrismTower6Upgrade",
						Tooltip = "Prism Tower 6 Upgrade\n\nCumulatively increases damage and range by a further 50% and 5%, respectively.",
						TooltipTitle = "Prism Tower 6",
						Name = "UpgradePrismTower6CommandButton",
						RenderableObjectName = "Upgrade6CommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "UPGRADE",
						Multiselect = true,
						UpgradeName = "DoomTower1Upgrade",
						Tooltip = "Doom Tower 1 Upgrade\n\nIncreases damage by 50%.",
						TooltipTitle = "Doom Tower 1",
						Name = "UpgradeDoomTower1CommandButton",
						RenderableObjectName = "Upgrade1CommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "UPGRADE",
						Multiselect = true,
						UpgradeName = "DoomTower2Upgrade",
						Tooltip = "Doom Tower 2 Upgrade\n\nCumulatively increases damage by a further 50%.",
						TooltipTitle = "Doom Tower 2",
						Name = "UpgradeDoomTower2CommandButton",
						RenderableObjectName = "Upgrade2CommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "UPGRADE",
						Multiselect = true,
						UpgradeName = "DoomTower3Upgrade",
						Tooltip = "Doom Tower 3 Upgrade\n\nCumulatively increases damage by a further 50%.",
						TooltipTitle = "Doom Tower 3",
						Name = "UpgradeDoomTower3CommandButton",
						RenderableObjectName = "Upgrade3CommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "UPGRADE",
						Multiselect = true,
						UpgradeName = "DoomTower4Upgrade",
						Tooltip = "Doom Tower 4 Upgrade\n\nCumulatively increases damage by a further 50%.",
						TooltipTitle = "Doom Tower 4",
						Name = "UpgradeDoomTower4CommandButton",
						RenderableObjectName = "Upgrade4CommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "UPGRADE",
						Multiselect = true,
						UpgradeName = "DoomTower5Upgrade",
						Tooltip = "Doom Tower 5 Upgrade\n\nCumulatively increases damage by a further 50%.",
						TooltipTitle = "Doom Tower 5",
						Name = "UpgradeDoomTower5CommandButton",
						RenderableObjectName = "Upgrade5CommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					},
					new CommandButtonDefinition {
						Action = "UPGRADE",
						Multiselect = true,
						UpgradeName = "DoomTower6Upgrade",
						Tooltip = "Doom Tower 6 Upgrade\n\nCumulatively increases damage by a further 50%.",
						TooltipTitle = "Doom Tower 6",
						Name = "UpgradeDoomTower6CommandButton",
						RenderableObjectName = "Upgrade6CommandButton",
						FocusRenderableObjectName = "CommandButtonFocus",
						HoverSoundName = "ButtonHoverBlip",
						ClickedSoundName = "ButtonClick"
					}
				};
			}
		}
	}
}
