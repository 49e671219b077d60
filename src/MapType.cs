/*
 * Builds a map from a definition by parsing text tile rows into a grid of tiles, working out edge
 * flags for each tile's four quadrants, and then copying the definition's settings and path
 * points. The constructor runs three steps in a fixed order: parsing, a first edge pass that marks
 * each quadrant from its orthogonal neighbours' types, and an override pass that turns straight
 * edges into corner pieces beside a neighbour's diagonal quadrant. The override pass reads the
 * Diagonal flags of every neighbour, including tiles below and to the right that it has not
 * visited yet, so it can only start once the first pass has finished the whole grid. After
 * construction, tiles are read through indexers by column and row, by world position or by Point.
 * Width and Height are set only in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace NextWar
{
    public class MapType
    {
        /// <summary>
        /// Tile grid indexed [column, row] and sized width by height. MapTile is a value type,
        /// since it is used with Nullable, so the indexers hand out copies. Only direct assignments
        /// to array elements, as the constructor makes, change stored tiles.
        /// </summary>
        private MapTile[,] mapTileArray;
        private int width;
        private int height;
        
        public List<StartingStructure> StartingStructureList
        {
            get;
            set;
        }

        public CameraSettings InitialCameraSettings
        {
            get;
            set;
        }

        /// <summary>
        /// The constructor assigns this and the other three path lists only when def supplies at
        /// least one point for them; otherwise they stay null.
        /// </summary>
        public List<Vector2> PathList0
        {
            get;
            set;
        }

        public List<Vector2> PathList1
        {
            get;
            set;
        }

        public List<Vector2> PathList2
        {
            get;
            set;
        }

        public List<Vector2> PathList3
        {
            get;
            set;
        }

		// list of all enemies that should spawn from this map
		public List<SpawnWave> SpawnList
		{
			get;
			set;
		}
		
		public RenderableObject MinimapRenderableObject
		{
			get;
			set;
		}
		
		public RenderableObject PreviewRenderableObject
		{
			get;
			set;
		}
		
		public decimal StartingCredits
		{
			get;
			set;
		}

        // Delay between when the player loses a structure and when the radars sweep by on the map
        public float SweepDelay
        {
            get;
            set;
        }

        // The speed that the sweep moves across the map
        public float SweepSpeed
        {
            get;
            set;
        }

        // Multiplier to all credits income on the map
        public decimal CashMultiplier
        {
            get;
            set;
        }

        /// <summary>
        /// Returns a copy of the tile at column x, row y. Indices outside 0..Width-1 or 0..Height-1
        /// throw from the array access, and changing the returned struct leaves the map unchanged.
        /// </summary>
        public MapTile this[int x, int y]
        {
            get { return mapTileArray[x, y]; }
        }

        /// <summary>
        /// Converts each axis of the world position separately with GameMath.ToMapCoords and
        /// returns the tile there; a result outside the grid throws just like the integer indexer.
        /// </summary>
        public MapTile this[Vector2 worldPos]
        {
            get { return mapTileArray[GameMath.ToMapCoords(worldPos.X), GameMath.ToMapCoords(worldPos.Y)]; }
        }

        /// <summary>
        /// Same lookup as the integer indexer, with Point.X as the column and Point.Y as the row.
        /// </summary>
        public MapTile this[Point mapPos]
        {
            get { return mapTileArray[mapPos.X, mapPos.Y]; }
        }

        public int Width
        {
            get { return width; }
        }

        public int Height
        {
            get { return height; }
        }

        public string DisplayName
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public bool IsSkirmish
        {
            get;
            set;
        }

        /// <summary>
        /// True when any bit of flag is set in type; passing EdgeTypes.None as the flag always
        /// gives false.
        /// </summary>
        private bool HasFlag(EdgeTypes type, EdgeTypes flag)
        {
            return ((type & flag) != 0);
        }

        /// <summary>
        /// Clears the bits of flag and keeps every other bit, so removing Horizontal from
        /// Horizontal|Vertical leaves Vertical.
        /// </summary>
        private EdgeTypes RemoveFlag(EdgeTypes type, EdgeTypes flag)
        {
            return (EdgeTypes)((int)type & ~(int)flag);
        }

        /// <summary>
        /// Each row in def.TileRowList must be single characters separated by single spaces. Any
        /// deviation throws InvalidOperationException before any property is copied from def.
        /// </summary>
        public MapType(MapDefinition def)
        {
            // Width comes from the first row only: n characters plus n-1 separators give a length
            // of 2n-1, so "+ X A" has length 5 and 5/2+1 = 3 columns. Height is the number of
            // rows.
            width = def.TileRowList[0].Length / 2 + 1;
            height = def.TileRowList.Count;

            mapTileArray = new MapTile[width, height];

            for (int y = 0; y < height; y++)
            {
                string[] splitStrings = def.TileRowList[y].Split(' ');
                // Every row is checked against the first row's width, so a row with a missing or
                // extra separator fails here as jagged.
                if (splitStrings.Length != width)
                {
                    throw new InvalidOperationException("Jagged 2D array detected - all maps must be rectangular.");
                }

                for (int x = 0; x < width; x++)
                {
                    // Catches rows with the right piece count but bad pieces. With a first row of
                    // "+ X ", the width is 4/2+1 = 3 and the split gives "+", "X" and an empty
                    // piece, which throws here.
                    if (splitStrings[x].Length != 1)
                    {
                        throw new InvalidOperationException("Invalid map format at tile (" + x + ", " + y + "). Unrecognised tile. Are you missing a space?");
                    }

                    // Each one-character piece sets the tile type and, for the letters A to P,
                    // also a path type.
                    switch (splitStrings[x][0])
                    {
                        case '+':
                            mapTileArray[x, y] = new MapTile()
                            {
                                Type = TileTypes.Walkable
                            };
                            break;
                        case 'X':
                            mapTileArray[x, y] = new MapTile()
                            {
                                Type = TileTypes.Unwalkable
                            };
                            break;
                        // '#' makes a path tile that keeps MapTile's default PathType.
                        case '#':
                            mapTileArray[x, y] = new MapTile()
                            {
                                Type = TileTypes.Path
                            };
                            break;
                        case 'A':
                            mapTileArray[x, y] = new MapTile()
                            {
                                Type = TileTypes.Path,
                                PathType = PathTypes.PathA
                            };
                            break;
						case 'B':
							mapTileArray[x, y] = new MapTile()
							{
								Type = TileTypes.Path,
								PathType = PathTypes.PathB
							};
							break;
						case 'C':
							mapTileArray[x, y] = new MapTile()
							{
								Type = TileTypes.Path,
								PathType = PathTypes.PathC
							};
							break;
						case 'D':
							mapTileArray[x, y] = new MapTile()
							{
								Type = TileTypes.Path,
								PathType = PathTypes.PathD
							};
							break;
						case 'E':
							mapTileArray[x, y] = new MapTile()
							{
								Type = TileTypes.Path,
								PathType = PathTypes.PathE
							};
							break;
						case 'F':
							mapTileArray[x, y] = new MapTile()
							{
								Type = TileTypes.Path,
								PathType = PathTypes.PathF
							};
							break;
						case 'G':
							mapTileArray[x, y] = new MapTile()
							{
								Type = TileTypes.Path,
								PathType = PathTypes.PathG
							};
							break;
						case 'H':
							mapTileArray[x, y] = new MapTile()
							{
								Type = TileTypes.Path,
								PathType = PathTypes.PathH
							};
							break;
						case 'I':
							mapTileArray[x, y] = new MapTile()
							{
								Type = TileTypes.Path,
								PathType = PathTypes.PathI
							};
							break;
						case 'J':
							mapTileArray[x, y] = new MapTile()
							{
								Type = TileTypes.Path,
								PathType = PathTypes.PathJ
							};
							break;
						case 'K':
							mapTileArray[x, y] = new MapTile()
							{
								Type = TileTypes.Path,
								PathType = PathTypes.PathK
							};
							break;
						case 'L':
							mapTileArray[x, y] = new MapTile()
							{
								Type = TileTypes.Path,
								PathType = PathTypes.PathL
							};
							break;
						case 'M':
							mapTileArray[x, y] = new MapTile()
							{
								Type = TileTypes.Path,
								PathType = PathTypes.PathM
							};
							break;
						case 'N':
							mapTileArray[x, y] = new MapTile()
							{
								Type = TileTypes.Path,
								PathType = PathTypes.PathN
							};
							break;
						case 'O':
							mapTileArray[x, y] = new MapTile()
							{
								Type = TileTypes.Path,
								PathType = PathTypes.PathO
							};
							break;
						case 'P':
							mapTileArray[x, y] = new MapTile()
							{
								Type = TileTypes.Path,
								PathType = PathTypes.PathP
							};
							break;
                        // Any other character is rejected, including lowercase letters and letters
                        // after P.
                        default:
                            throw new InvalidOperationException("Invalid map format at tile (" + x + ", " + y + "). Unrecognised tile.");
                    }
                }
            }

            // We've built the array of basic tiles for the map, now work out the edge sections for everything
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    // Each tile has four quadrants. Each quadrant collects edge flags from the two
                    // orthogonal neighbours it touches.
                    EdgeTypes topLeftEdge = EdgeTypes.None;
                    EdgeTypes topRightEdge = EdgeTypes.None;
                    EdgeTypes bottomLeftEdge = EdgeTypes.None;
                    EdgeTypes bottomRightEdge = EdgeTypes.None;

                    // Grab the current tile type, plus around tile types
                    TileTypes type = mapTileArray[x, y].Type;

                    // Neighbour types above (0), below (1), left (2) and right (3) stay null
                    // outside the grid. A tile type never equals null, so the map border gets
                    // edges as if a different tile type lay beyond it.
                    TileTypes? type0 = null;
                    TileTypes? type1 = null;
                    TileTypes? type2 = null;
                    TileTypes? type3 = null;

                    if (y != 0)
                        type0 = mapTileArray[x, y - 1].Type;

                    if (y != height - 1)
                        type1 = mapTileArray[x, y + 1].Type;

                    if (x != 0)
                        type2 = mapTileArray[x - 1, y].Type;

                    if (x != width - 1)
                        type3 = mapTileArray[x + 1, y].Type;

                    // Figure out the diagonals first, remember them for later
                    if (type != type0)
                    {
                        if (type0 == type2)
                        {
                            topLeftEdge |= EdgeTypes.Diagonal;
                        }
                    }

                    if (type != type0)
                    {
                        if (type0 == type3)
                        {
                            topRightEdge |= EdgeTypes.Diagonal;
                        }
                    }

                    if (type != type1)
                    {
                        if (type1 == type2)
                        {
                            bottomLeftEdge |= EdgeTypes.Diagonal;
                        }
                    }

                    if (type != type1)
                    {
                        if (type1 == type3)
                        {
                            bottomRightEdge |= EdgeTypes.Diagonal;
                        }
                    }

                    // Now horizontals and verticals
                    if (type != type0)
                    {
                        // A quadrant already marked Diagonal takes no straight edge. Otherwise a
                        // differing neighbour above or below adds Horizontal to both quadrants on
                        // that side.
                        if (!HasFlag(topLeftEdge, EdgeTypes.Diagonal))
                        {
                            topLeftEdge |= EdgeTypes.Horizontal;
                        }

                        if (!HasFlag(topRightEdge, EdgeTypes.Diagonal))
                        {
                            topRightEdge |= EdgeTypes.Horizontal;
                        }
                    }

                    if (type != type1)
                    {
                        if (!HasFlag(bottomLeftEdge, EdgeTypes.Diagonal))
                        {
                            bottomLeftEdge |= EdgeTypes.Horizontal;
                        }

                        if (!HasFlag(bottomRightEdge, EdgeTypes.Diagonal))
                        {
                            bottomRightEdge |= EdgeTypes.Horizontal;
                        }
                    }

                    // Left and right neighbours add Vertical the same way. A non-diagonal quadrant
                    // can hold both flags: a Walkable tile with Path above and Unwalkable to the
                    // left gets Horizontal|Vertical at top-left.
                    if (type != type2)
                    {
                        if (!HasFlag(topLeftEdge, EdgeTypes.Diagonal))
                        {
                            topLeftEdge |= EdgeTypes.Vertical;
                        }

                        if (!HasFlag(bottomLeftEdge, EdgeTypes.Diagonal))
                        {
                            bottomLeftEdge |= EdgeTypes.Vertical;
                        }
                    }

                    if (type != type3)
                    {
                        if (!HasFlag(topRightEdge, EdgeTypes.Diagonal))
                        {
                            topRightEdge |= EdgeTypes.Vertical;
                        }

                        if (!HasFlag(bottomRightEdge, EdgeTypes.Diagonal))
                        {
                            bottomRightEdge |= EdgeTypes.Vertical;
                        }
                    }

                    // The flags are stored only after all four are worked out from tile types
                    // alone, so this pass gives the same result in any visiting order.
                    mapTileArray[x, y].TopLeftEdge = topLeftEdge;
                    mapTileArray[x, y].TopRightEdge = topRightEdge;
                    mapTileArray[x, y].BottomLeftEdge = bottomLeftEdge;
                    mapTileArray[x, y].BottomRightEdge = bottomRightEdge;
                }
            }

            // Finally, we do edge overrides to give us the final edge flags
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    // This is a copy taken before the pass changes anything at (x, y). It is read
                    // only for the first change to each quadrant; later changes read the array
                    // element so that earlier changes are kept.
                    MapTile tile = mapTileArray[x, y];

                    // Grab neighbouring tiles
                    MapTile? tile0 = null;
                    // Neighbours are read from the array while this pass rewrites it. That holds
                    // up because the pass only tests Diagonal flags and never adds or clears them,
                    // so a visited neighbour answers the same as an unvisited one.
                    MapTile? tile1 = null;
                    MapTile? tile2 = null;
                    MapTile? tile3 = null;

                    if (y != 0)
                        tile0 = mapTileArray[x, y - 1];

                    if (y != height - 1)
                        tile1 = mapTileArray[x, y + 1];

                    if (x != 0)
                        tile2 = mapTileArray[x - 1, y];

                    if (x != width - 1)
                        tile3 = mapTileArray[x + 1, y];

                    // TOP LEFT CORNER
                    if (tile0.HasValue && HasFlag(tile0.Value.BottomLeftEdge, EdgeTypes.Diagonal))
                    {
                        // The tile above has a Diagonal bottom-left quadrant against this one, so
                        // Horizontal is swapped for CornerTop while Vertical and any Diagonal
                        // stay.
                        mapTileArray[x, y].TopLeftEdge = RemoveFlag(tile.TopLeftEdge, EdgeTypes.Horizontal);
                        mapTileArray[x, y].TopLeftEdge |= EdgeTypes.CornerTop;
                    }

                    // A Diagonal top-right in the left neighbour swaps Vertical for CornerBottom.
                    // If both checks apply, the quadrant ends up with CornerTop|CornerBottom.
                    if (tile2.HasValue && HasFlag(tile2.Value.TopRightEdge, EdgeTypes.Diagonal))
                    {
                        mapTileArray[x, y].TopLeftEdge = RemoveFlag(mapTileArray[x, y].TopLeftEdge, EdgeTypes.Vertical);
                        mapTileArray[x, y].TopLeftEdge |= EdgeTypes.CornerBottom;
                    }

                    // TOP RIGHT CORNER
                    if (tile0.HasValue && HasFlag(tile0.Value.BottomRightEdge, EdgeTypes.Diagonal))
                    {
                        mapTileArray[x, y].TopRightEdge = RemoveFlag(tile.TopRightEdge, EdgeTypes.Horizontal);
                        mapTileArray[x, y].TopRightEdge |= EdgeTypes.CornerTop;
                    }

                    // This mirrors the top-left checks, with the right neighbour's top-left
                    // quadrant deciding the Vertical override.
                    if (tile3.HasValue && HasFlag(tile3.Value.TopLeftEdge, EdgeTypes.Diagonal))
                    {
                        mapTileArray[x, y].TopRightEdge = RemoveFlag(mapTileArray[x, y].TopRightEdge, EdgeTypes.Vertical);
                        mapTileArray[x, y].TopRightEdge |= EdgeTypes.CornerBottom;
                    }

                    // BOTTOM LEFT CORNER
                    if (tile1.HasValue && HasFlag(tile1.Value.TopLeftEdge, EdgeTypes.Diagonal))
                    {
                        mapTileArray[x, y].BottomLeftEdge = RemoveFlag(tile.BottomLeftEdge, EdgeTypes.Horizontal);
                        mapTileArray[x, y].BottomLeftEdge |= EdgeTypes.CornerBottom;
                    }

                    // For the bottom quadrants the corner flags are reversed: the tile below gives
                    // CornerBottom and the side neighbour gives CornerTop.
                    if (tile2.HasValue && HasFlag(tile2.Value.BottomRightEdge, EdgeTypes.Diagonal))
                    {
                        mapTileArray[x, y].BottomLeftEdge = RemoveFlag(mapTileArray[x, y].BottomLeftEdge, EdgeTypes.Vertical);
                        mapTileArray[x, y].BottomLeftEdge |= EdgeTypes.CornerTop;
                    }

                    // BOTTOM RIGHT CORNER
                    if (tile1.HasValue && HasFlag(tile1.Value.TopRightEdge, EdgeTypes.Diagonal))
                    {
                        mapTileArray[x, y].BottomRightEdge = RemoveFlag(tile.BottomRightEdge, EdgeTypes.Horizontal);
                        mapTileArray[x, y].BottomRightEdge |= EdgeTypes.CornerBottom;
                    }

                    // The right neighbour's bottom-left Diagonal removes Vertical here, matching
                    // the left-side check above.
                    if (tile3.HasValue && HasFlag(tile3.Value.BottomLeftEdge, EdgeTypes.Diagonal))
                    {
                        mapTileArray[x, y].BottomRightEdge = RemoveFlag(mapTileArray[x, y].BottomRightEdge, EdgeTypes.Vertical);
                        mapTileArray[x, y].BottomRightEdge |= EdgeTypes.CornerTop;
                    }

                }
            }

            // The remaining settings are taken from def as they are, with no range or null checks.
            MinimapRenderableObject = def.MinimapRenderableObject;
            PreviewRenderableObject = def.PreviewRenderableObject;
            DisplayName = def.DisplayName;
            Name = def.Name;
            IsSkirmish = def.IsSkirmish;
			// These list properties are given the same list objects as def, so adding to or
			// removing from one is seen through the other.
			StartingStructureList = def.StartingStructureList;
			SpawnList = def.SpawnList;
            InitialCameraSettings = def.InitialCameraSettings;
			StartingCredits = def.StartingCredits;
            SweepDelay = def.SweepDelay;
            SweepSpeed = def.SweepSpeed;
            CashMultiplier = def.CashMultiplier;

            // The offset is half a tile on each axis; a MapTileSize of 32 would give (16, 16),
            // which is added to every converted path point.
            Vector2 pathOffset = new Vector2(Game.GameData.MapTileSize) / 2f;
            // A null or empty source list leaves the matching PathList property null rather than
            // empty, so readers need a null check. All four lists are handled the same way.
            if (def.PathList0 != null && def.PathList0.Count > 0)
            {
                PathList0 = new List<Vector2>();
                foreach (var point in def.PathList0)
                {
                    // Points are added in def's order, so the resulting list follows the same
                    // sequence as the definition.
                    PathList0.Add(GameMath.FromMapCoords(point) + pathOffset);
                }
            }

            if (def.PathList1 != null && def.PathList1.Count > 0)
            {
                PathList1 = new List<Vector2>();
                foreach (var point in def.PathList1)
                {
                    PathList1.Add(GameMath.FromMapCoords(point) + pathOffset);
                }
            }

            if (def.PathList2 != null && def.PathList2.Count > 0)
            {
                PathList2 = new List<Vector2>();
                foreach (var point in def.PathList2)
                {
                    PathList2.Add(GameMath.FromMapCoords(point) + pathOffset);
                }
            }

            if (def.PathList3 != null && def.PathList3.Count > 0)
            {
                PathList3 = new List<Vector2>();
                foreach (var point in def.PathList3)
                {
                    PathList3.Add(GameMath.FromMapCoords(point) + pathOffset);
                }
            }
        }
    }
}
