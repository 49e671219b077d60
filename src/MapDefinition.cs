/*
 * Plain data describing one map, looked up by name as a definition. It holds the tile rows,
 * starting structures, initial camera, four point paths, the spawn waves and the economy values.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace NextWar
{
    /// <summary>
    /// A structure placed when the map starts, with a tile position and a construction fraction.
    /// </summary>
    public class StartingStructure
    {
        public string Name { get; set; }
        public Point Position { get; set; }
        public StructureType StructureType { get; set; }
        public bool Construct { get; set; }
        public float ConstructFrac { get; set; }
    }

    public class CameraSettings
    {
        public Vector2 Position { get; set; }
        public float Zoom { get; set; }
        public float Rotation { get; set; }
    }

    public class SpawnWave
    {
        /// <summary>
        /// The wave's unit appears both as a type name and as a resolved UnitType reference.
        /// </summary>
        public UnitType UnitType { get; set; }
        public String UnitTypeName { get; set; }
        public float WaveDelay { get; set; }//wave length
        public float UnitDelay { get; set; }//unit interval length
        public int Count { get; set; }
        /// <summary>
        /// Decimal keeps health and cash multipliers exact when scaled.
        /// </summary>
        public decimal HealthMultiplier { get; set; }
        public decimal Cash { get; set; }//cash of the last unit in this wave
    }

    public class MapDefinition : INamedDefinition
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public bool IsSkirmish { get; set; }
        public List<string> TileRowList { get; set; }
        public string MinimapRenderableObjectName { get; set; }
        /// <summary>
        /// Each renderable object is held both as a name string and as an object reference, in
        /// pairs.
        /// </summary>
        public RenderableObject MinimapRenderableObject { get; set; }
        public string PreviewRenderableObjectName { get; set; }
        public RenderableObject PreviewRenderableObject { get; set; }
        public List<StartingStructure> StartingStructureList { get; set; }
        public CameraSettings InitialCameraSettings { get; set; }
        /// <summary>
        /// Paths are four fixed lists of points rather than one collection, so a map has at most
        /// four.
        /// </summary>
        public List<Point> PathList0 { get; set; }
        public List<Point> PathList1 { get; set; }
        public List<Point> PathList2 { get; set; }
        public List<Point> PathList3 { get; set; }
        public List<SpawnWave> SpawnList { get; set; }
        public decimal StartingCredits { get; set; }
        public float SweepDelay { get; set; }
        public float SweepSpeed { get; set; }
        public decimal CashMultiplier { get; set; }
    }
}
