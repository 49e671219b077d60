/*
 * Value type for one map tile: its tile type, its path type, and an edge type for each of four
 * diagonal sides.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NextWar
{
    public struct MapTile
    {
        public EdgeTypes TopLeftEdge { get; set; }
        public EdgeTypes TopRightEdge { get; set; }
        public EdgeTypes BottomLeftEdge { get; set; }
        public EdgeTypes BottomRightEdge { get; set; }
        public TileTypes Type { get; set; }
        public PathTypes PathType { get; set; }
    }
}
