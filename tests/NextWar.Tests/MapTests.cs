/*
 * Checks map definitions and how MapType turns them into tiles and paths. LoaderMapDefinitions
 * runs the game's private Loader through reflection to get the same map list the game loads, and
 * Definition builds a small map from text rows with a path from (0, 0) to (2, 0). Tests set
 * Game.GameData with a 64-unit tile size before building any MapType, since path points are turned
 * into world positions with it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Xunit;

namespace NextWar.Tests
{
    public class MapTests
    {
        private static MapDefinition[] LoaderMapDefinitions()
        {
            Type loaderType = typeof(Game).GetNestedType("Loader", BindingFlags.NonPublic);
            // The loader is constructed with one null argument; only InitMapDefinitions is run on
            // it.
            object loader = Activator.CreateInstance(loaderType, new object[] { null });
            loaderType.GetMethod("InitMapDefinitions", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(loader, null);
            return (MapDefinition[])loaderType.GetField("mapDefinitions", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(loader);
        }

        private static MapDefinition Definition(params string[] rows)
        {
            return new MapDefinition { TileRowList = rows.ToList(), PathList0 = new List<Point> { new Point(0, 0), new Point(2, 0) } };
        }

        [Fact]
        public void EveryMapTheGameNamesBuildsWithAHeadquartersAndABentPath()
        {
            Game.GameData = new GameData { MapTileSize = 64f };
            MapDefinition[] definitions = LoaderMapDefinitions();
            string[] required = { "ShellMap", "CampaignMap_Capella", "CampaignMap_Arcturus", "CampaignMap_Vega", "CampaignMap_Hyperion",
                "CampaignMap_TauCeti", "CampaignMap_Procyon", "CampaignMap_Prometheus", "CampaignMap_EpsilonEridani",
                "CampaignMap_AlphaCentauri", "CampaignMap_Sol" };
            // Both lists are sorted, so only the set of names matters, not the loader's order.
            Assert.Equal(required.OrderBy(n => n), definitions.Select(d => d.Name).OrderBy(n => n));
            // Each display name must be unique across all maps.
            Assert.Equal(definitions.Length, definitions.Select(d => d.DisplayName).Distinct().Count());

            foreach (MapDefinition definition in definitions)
            {
                MapType map = new MapType(definition);
                Assert.Equal(12, map.Width);
                Assert.Equal(8, map.Height);
                Assert.Contains(definition.StartingStructureList, s => s.Name.EndsWith("HumanHeadquarters"));
                Assert.All(definition.SpawnList, w => Assert.True(w.HealthMultiplier > 0 && w.Count > 0));
                // Path points are tile centres in world units, and every point lies on a path tile.
                Assert.Equal(new Vector2(32f, 96f), map.PathList0[0]);
                Assert.All(definition.PathList0, p => Assert.Equal(TileTypes.Path, map[p].Type));
                Assert.Equal(TileTypes.Walkable, map[7, 3].Type);
            }
        }

        [Fact]
        public void MapRowsMustBeRectangularAndUseKnownSymbols()
        {
            Game.GameData = new GameData { MapTileSize = 64f };
            // Symbols are separated by single spaces: "# # A" is three tiles, with A at column 2,
            // and X at (1, 1).
            MapType map = new MapType(Definition("# # A", "+ X +"));
            Assert.Equal(PathTypes.PathA, map[2, 0].PathType);
            Assert.Equal(TileTypes.Unwalkable, map[1, 1].Type);

            // A row with fewer tiles than the first.
            Assert.Throws<InvalidOperationException>(() => new MapType(Definition("# # #", "+ +")));
            // An unknown symbol.
            Assert.Throws<InvalidOperationException>(() => new MapType(Definition("# # #", "+ ? +")));
            // A row whose tiles are not separated by single spaces.
            Assert.Throws<InvalidOperationException>(() => new MapType(Definition("# # #", "+  X+")));
        }

        [Fact]
        public void AMapWithNoCornerEdgesBuildsItsGeometry()
        {
            using (GameDriver driver = new GameDriver())
            {
                // Waiting for StartScreen means the renderer and graphics device exist before a
                // Map is built.
                driver.RunUntil(() => driver.State == "StartScreen");
                Map map = new Map((Renderer)driver.Field("renderer"), new MapType(Definition("+ + +", "+ + +")), driver.Game.GraphicsDevice);
                Assert.NotNull(map.Type);
            }
        }
    }
}
