/*
 * Builds the table of map definitions: a shell map for the menu's background battle and ten
 * campaign maps, all made by PlainMap from one shared layout. PlainMap fixes the tiles, path,
 * headquarters position, camera, credits and three rising waves, and its callers vary only the
 * names, preview and the single enemy type. ShellMap takes that result and changes it, adding
 * cinematic structures and swapping the wave list for a longer, weaker one.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace NextWar
{
    public partial class Game : Microsoft.Xna.Framework.Game
    {
        private partial class Loader
        {
            /// <summary>
            /// One plain map, a path entering on the left and turning down past the headquarters
            /// (its letters give the arrows: B right, F the turn from right to down, C down),
            /// under the shell map's name and each campaign map's name. The shell map uses the
            /// "Cine_" structure and unit types.
            /// </summary>
            private void InitMapDefinitions()
            {
                // The ten campaign entries differ only in strings and the enemy unit type, so
                // changing the layout, path or waves in PlainMap changes every campaign map at
                // once.
                this.mapDefinitions = new MapDefinition[]
                {
                    ShellMap(),
                    PlainMap("CampaignMap_Capella", "Capella", "CapellaPreview", "HumanHeadquarters", "Spinner1"),
                    PlainMap("CampaignMap_Arcturus", "Arcturus", "ArcturusPreview", "HumanHeadquarters", "Spinner2"),
                    PlainMap("CampaignMap_Vega", "Vega", "VegaPreview", "HumanHeadquarters", "Boxy1"),
                    PlainMap("CampaignMap_Hyperion", "Hyperion", "HyperionPreview", "HumanHeadquarters", "Speedy1"),
                    PlainMap("CampaignMap_TauCeti", "Tau Ceti", "TauCetiPreview", "HumanHeadquarters", "Spinner3"),
                    PlainMap("CampaignMap_Procyon", "Procyon", "ProcyonPreview", "HumanHeadquarters", "Boxy2"),
                    PlainMap("CampaignMap_Prometheus", "Prometheus", "PrometheusPreview", "HumanHeadquarters", "Speedy2"),
                    PlainMap("CampaignMap_EpsilonEridani", "Epsilon Eridani", "EpsilonEridaniPreview", "HumanHeadquarters", "CompanionSquare"),
                    PlainMap("CampaignMap_AlphaCentauri", "Alpha Centauri", "AlphaCentauriPreview", "HumanHeadquarters", "Speedy3"),
                    PlainMap("CampaignMap_Sol", "Sol", "SolPreview", "HumanHeadquarters", "Mega"),
                };
            }

            /// <summary>
            /// The menu's battle: the plain map held by the cinematic tech centre and towers
            /// beside its path, against thirty waves of the cinematic enemies (about ten minutes).
            /// </summary>
            private static MapDefinition ShellMap()
            {
                // Starting from PlainMap keeps the shared layout, path and headquarters at (7, 3);
                // the preview name is reused from Capella.
                MapDefinition map = PlainMap("ShellMap", "Shell", "CapellaPreview", "Cine_HumanHeadquarters", "Cine_Enemy2");
                // Positions are (column, row) tiles, as in PathList0 where (0, 1) is the first B
                // of row 1. AddRange appends, so the headquarters stays first in the list.
                map.StartingStructureList.AddRange(new[]
                {
                    new StartingStructure { Name = "Cine_TechCentre", Position = new Point(3, 3) },
                    new StartingStructure { Name = "Cine_LaserTower", Position = new Point(2, 0) },
                    new StartingStructure { Name = "Cine_AdvancedLaserTower", Position = new Point(4, 0) },
                    new StartingStructure { Name = "Cine_RailTower", Position = new Point(5, 2) },
                    new StartingStructure { Name = "Cine_PrismTower", Position = new Point(7, 1) },
                    new StartingStructure { Name = "Cine_EMPTower", Position = new Point(5, 6) },
                    new StartingStructure { Name = "Cine_DoomTower", Position = new Point(8, 0) }
                });
                string[] enemies = { "Cine_Enemy2", "Cine_Enemy3", "Cine_Enemy4" };
                // Clearing drops the three waves PlainMap built, leaving only the thirty cinematic
                // waves below.
                map.SpawnList.Clear();
                // i % 3 cycles the three enemies: waves 0, 3, 6 use Cine_Enemy2, waves 1, 4, 7
                // Cine_Enemy3, and so on.
                for (int i = 0; i < 30; i++)
                {
                    // Every wave is identical apart from its unit type: five units two seconds
                    // apart, at a fifth of normal health.
                    map.SpawnList.Add(new SpawnWave { UnitTypeName = enemies[i % 3], WaveDelay = 10f, UnitDelay = 2f, Count = 5, HealthMultiplier = 0.2m, Cash = 10m });
                }
                return map;
            }

            private static MapDefinition PlainMap(string name, string displayName, string preview, string headquarters, string unitType)
            {
                List<SpawnWave> waves = new List<SpawnWave>();
                // Waves grow with i: 4, 8 and 12 units at health multipliers 1, 2 and 3, so a
                // plain map sends 24 units in all.
                for (int i = 1; i <= 3; i++)
                {
                    waves.Add(new SpawnWave { UnitTypeName = unitType, WaveDelay = 10f, UnitDelay = 1f, Count = 4 * i, HealthMultiplier = i, Cash = 10m });
                }

                // Each tile row holds twelve space-separated symbols, and there are eight rows.
                // PathList0 lists only the path's corners: along row 1 from column 0 to the turn
                // at column 6, then down column 6 to the bottom row, matching the B, F and C
                // tiles.
                return new MapDefinition
                {
                    Name = name,
                    DisplayName = displayName,
                    PreviewRenderableObjectName = preview,
                    TileRowList = new List<string>
                    {
                        "+ + + + + + + + + + + +",
                        "B B B B B B F + + + + +",
                        "+ + + + + + C + + + + +",
                        "+ X X + + + C + + + + +",
                        "+ X X + + + C + + + + +",
                        "+ + + + + + C + + + + +",
                        "+ + + + + + C + + + + +",
                        "+ + + + + + C + + + + +",
                    },
                    StartingStructureList = new List<StartingStructure>
                    {
                        new StartingStructure { Name = headquarters, Position = new Point(7, 3) }
                    },
                    PathList0 = new List<Point> { new Point(0, 1), new Point(6, 1), new Point(6, 7) },
                    SpawnList = waves,
                    InitialCameraSettings = new CameraSettings { Position = new Vector2(384f, 330f), Zoom = 1f },
                    StartingCredits = 1000m,
                    SweepDelay = 1f,
                    SweepSpeed = 1f,
                    CashMultiplier = 1m
                };
            }
        }
    }
}
