/*
 * Builds GPU geometry for a tile map once, at construction, and answers walkability queries
 * against the same MapType. The constructor walks every tile and turns each edge flag, and each
 * tile or path type, into textured quads. It uses AddVertices for half-tile quads and
 * AddVerticesBig for full-tile quads, and sorts the results into six vertex/index list pairs by
 * kind. Those lists become buffers in a Renderer.MapRenderData, which Draw hands to the renderer
 * on each call. The IsAreaWalkable and IsTileWalkable overloads read tile types directly and treat
 * anything outside the map as not walkable.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NextWar
{
    /// <summary>
    /// Represents a tile map
    /// </summary>
    public class Map
    {
        #region private members
        /// <summary>
        /// Reference to the renderer
        /// </summary>
        private Renderer renderer;

        /// <summary>
        /// The map type
        /// </summary>
        private MapType type;

        /// <summary>
        /// Grouped up rendering data
        /// </summary>
        private Renderer.MapRenderData renderData;
        #endregion

        #region public properties
        /// <summary>
        /// The type of map
        /// </summary>
        public MapType Type { get { return type; } }

        #endregion
        
        #region private methods
        /// <summary>
        /// Adds vertices for the specified position and rotation
        /// </summary>
        private void AddVertices(Vector2 pos, float rot, List<VertexPositionColorTexture> vertices,
            List<int> indices)
        {
            //Normally this would be a loop.. but we need to linearly add the indices without any repeats so its faster to unroll this
            float size = Game.GameData.MapTileSize / 2.0f;
            // halfSize is a quarter of MapTileSize, so the quad built here is half a tile wide and
            // tall and centered on pos; for a 64 unit tile each corner starts 16 units from pos on
            // each axis.
            float halfSize = size / 2.0f;
            // Corner offsets relative to the center go through GameMath.RotateVector before pos is
            // added, so any turn happens around pos itself; rot is passed to it unchanged.
            Vector2 vTL = GameMath.RotateVector(new Vector2(-halfSize, -halfSize), rot) + pos;
            Vector2 vTR = GameMath.RotateVector(new Vector2(halfSize, -halfSize), rot) + pos;
            Vector2 vBL = GameMath.RotateVector(new Vector2(-halfSize, +halfSize), rot) + pos;
            Vector2 vBR = GameMath.RotateVector(new Vector2(halfSize, +halfSize), rot) + pos;

            // Every map quad from both helpers gets this same depth, MapZOffset scaled by
            // Renderer.MaxDepth.
            float depth = Game.MapZOffset / Renderer.MaxDepth;
            // Half-tile quads are tinted with this mid green, while AddVerticesBig uses white.
            Color c = new Color(0, 128, 0);
            // Texture coordinates map the whole texture onto the quad, from (0,0) at the unrotated
            // top-left corner to (1,1) at the bottom-right.
            VertexPositionColorTexture[] verts =
            {
                new VertexPositionColorTexture(new Vector3(vTL, depth), c, new Vector2(0, 0)),
                new VertexPositionColorTexture(new Vector3(vTR, depth), c, new Vector2(1, 0)),
                new VertexPositionColorTexture(new Vector3(vBL, depth), c, new Vector2(0, 1)),
                new VertexPositionColorTexture(new Vector3(vBR, depth), c, new Vector2(1, 1)),
            };
            // Indices are offset by the vertex count before AddRange, so they must be added first;
            // they point at where the four new vertices will land. With 8 vertices already stored
            // this adds 9, 10, 8 and 11, 10, 9, which are the triangles TR-BL-TL and BR-BL-TR.
            indices.Add(vertices.Count + 0x01);
            indices.Add(vertices.Count + 0x02);
            indices.Add(vertices.Count + 0x00);
            indices.Add(vertices.Count + 0x03);
            indices.Add(vertices.Count + 0x02);
            indices.Add(vertices.Count + 0x01);
            vertices.AddRange(verts);
        }

        /// <summary>
        /// Builds a quad a full MapTileSize on each side; with rot 0, pos becomes its top-left
        /// corner because every corner is shifted by half a tile.
        /// </summary>
        private void AddVerticesBig(Vector2 pos, float rot, List<VertexPositionColorTexture> vertices,
            List<int> indices)
        {
            float size = Game.GameData.MapTileSize / 2.0f;
            Vector2 halfTileVector = new Vector2(size);
            // The half-tile shift is added after rotation, so the quad's center stays at pos plus
            // half a tile. For a 64 unit tile at pos (0,0) with rot 0, the corners are (0,0),
            // (64,0), (0,64) and (64,64).
            Vector2 vTL = GameMath.RotateVector(new Vector2(-size, -size), rot) + halfTileVector + pos;
            Vector2 vTR = GameMath.RotateVector(new Vector2(size, -size), rot) + halfTileVector + pos;
            Vector2 vBL = GameMath.RotateVector(new Vector2(-size, size), rot) + halfTileVector + pos;
            Vector2 vBR = GameMath.RotateVector(new Vector2(size, size), rot) + halfTileVector + pos;

            float depth = Game.MapZOffset / Renderer.MaxDepth;
            // Full-tile quads are white, unlike the green half-tile ones.
            Color c = new Color(255, 255, 255);
            VertexPositionColorTexture[] verts =
            {
                new VertexPositionColorTexture(new Vector3(vTL, depth), c, new Vector2(0, 0)),
                new VertexPositionColorTexture(new Vector3(vTR, depth), c, new Vector2(1, 0)),
                new VertexPositionColorTexture(new Vector3(vBL, depth), c, new Vector2(0, 1)),
                new VertexPositionColorTexture(new Vector3(vBR, depth), c, new Vector2(1, 1)),
            };
            // This uses the same index layout and ordering rule as AddVertices: indices are added
            // first, using the vertex count from before the four new vertices are appended.
            indices.Add(vertices.Count + 0x01);
            indices.Add(vertices.Count + 0x02);
            indices.Add(vertices.Count + 0x00);
            indices.Add(vertices.Count + 0x03);
            indices.Add(vertices.Count + 0x02);
            indices.Add(vertices.Count + 0x01);
            vertices.AddRange(verts);
        }
        #endregion

        #region constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="renderer">Renderer helper object</param>
        /// <param name="type">The type of map</param>
        /// <param name="device">Graphics device</param>
        public Map(Renderer renderer, MapType type, GraphicsDevice device)
        {
            // The renderer is kept for Draw and the MapType for the walkability queries; the drawn
            // geometry is only built here, in the constructor.
            this.renderer = renderer;
            this.type = type;

            //Cache edge rendering offsets
            float size = Game.GameData.MapTileSize / 2.0f;
            // offset is a quarter tile, and the four vectors are the centers of the tile's
            // quadrants, which matches the half-tile quads from AddVertices. For a 64 unit tile
            // they are (16,16), (48,16), (16,48) and (48,48).
            float offset = Game.GameData.MapTileSize / 4.0f;
            Vector2 offTL = new Vector2(offset, offset);
            Vector2 offTR = new Vector2(offset + offset * 2.0f, offset);
            Vector2 offBL = new Vector2(offset, offset + offset * 2.0f);
            Vector2 offBR = new Vector2(offset + offset * 2.0f, offset + offset * 2.0f);

            //Define out vertex/index collections
            List<VertexPositionColorTexture> edgeVertices = new List<VertexPositionColorTexture>();
            // Each kind of geometry has its own vertex and index list pair because each becomes a
            // separate buffer pair in MapRenderData.
            List<VertexPositionColorTexture> diagonalVertices = new List<VertexPositionColorTexture>();
            List<VertexPositionColorTexture> cornerVertices = new List<VertexPositionColorTexture>();
            List<VertexPositionColorTexture> walkableVertices = new List<VertexPositionColorTexture>();
            List<VertexPositionColorTexture> unwalkableVertices = new List<VertexPositionColorTexture>();
            List<VertexPositionColorTexture> pathVertices = new List<VertexPositionColorTexture>();
            List<int> edgeIndices = new List<int>();
            List<int> diagonalIndices = new List<int>();
            List<int> cornerIndices = new List<int>();
            List<int> walkableIndices = new List<int>();
            List<int> unwalkableIndices = new List<int>();
            List<int> pathIndices = new List<int>();

            //Parse the map and add vertices and indices for the data
            //The renderer object also contains things like vertex and index buffers to make this process MUCH faster on the GPU
            for (int y = 0; y < Type.Height; y++)
            {
                // Tiles are visited row by row; this order only decides the order of quads within
                // each buffer.
                for (int x = 0; x < Type.Width; x++)
                {
                    //Draw the default info
                    EdgeTypes topLeftType = Type[x, y].TopLeftEdge;
                    EdgeTypes topRightType = Type[x, y].TopRightEdge;
                    EdgeTypes bottomLeftType = Type[x, y].BottomLeftEdge;
                    EdgeTypes bottomRightType = Type[x, y].BottomRightEdge;
                    // The quadrant offsets above and AddVerticesBig both treat tilePos as the
                    // tile's top-left corner.
                    Vector2 tilePos = GameMath.FromMapCoords(x, y);

                    //Draw edges
                    //TL
                    if (HasFlag(topLeftType, EdgeTypes.Horizontal))
                        AddVertices(tilePos + offTL, 0, edgeVertices, edgeIndices);
                    // Each flag is tested on its own, so an edge value with several bits set adds
                    // several overlapping quads in the same quadrant, each with its own rotation.
                    if (HasFlag(topLeftType, EdgeTypes.Vertical))
                        AddVertices(tilePos + offTL, -90, edgeVertices, edgeIndices);
                    if (HasFlag(topLeftType, EdgeTypes.Diagonal))
                        AddVertices(tilePos + offTL, 0, diagonalVertices, diagonalIndices);
                    if (HasFlag(topLeftType, EdgeTypes.CornerTop))
                        AddVertices(tilePos + offTL, 90, cornerVertices, cornerIndices);
                    if (HasFlag(topLeftType, EdgeTypes.CornerBottom))
                        AddVertices(tilePos + offTL, -90, cornerVertices, cornerIndices);

                    //TR
                    if (HasFlag(topRightType, EdgeTypes.Horizontal))
                        AddVertices(tilePos + offTR, 0, edgeVertices, edgeIndices);
                    // The rotation chosen depends on both the flag and the quadrant; for example,
                    // Vertical is -90 in the left quadrants and 90 in the right ones.
                    if (HasFlag(topRightType, EdgeTypes.Vertical))
                        AddVertices(tilePos + offTR, 90, edgeVertices, edgeIndices);
                    if (HasFlag(topRightType, EdgeTypes.Diagonal))
                        AddVertices(tilePos + offTR, 90, diagonalVertices, diagonalIndices);
                    if (HasFlag(topRightType, EdgeTypes.CornerTop))
                        AddVertices(tilePos + offTR, 0, cornerVertices, cornerIndices);
                    if (HasFlag(topRightType, EdgeTypes.CornerBottom))
                        AddVertices(tilePos + offTR, 180, cornerVertices, cornerIndices);

                    //BL
                    if (HasFlag(bottomLeftType, EdgeTypes.Horizontal))
                        AddVertices(tilePos + offBL, 180, edgeVertices, edgeIndices);
                    if (HasFlag(bottomLeftType, EdgeTypes.Vertical))
                        AddVertices(tilePos + offBL, -90, edgeVertices, edgeIndices);
                    if (HasFlag(bottomLeftType, EdgeTypes.Diagonal))
                        AddVertices(tilePos + offBL, -90, diagonalVertices, diagonalIndices);
                    if (HasFlag(bottomLeftType, EdgeTypes.CornerTop))
                        AddVertices(tilePos + offBL, 0, cornerVertices, cornerIndices);
                    if (HasFlag(bottomLeftType, EdgeTypes.CornerBottom))
                        AddVertices(tilePos + offBL, 180, cornerVertices, cornerIndices);

                    //BR
                    if (HasFlag(bottomRightType, EdgeTypes.Horizontal))
                        AddVertices(tilePos + offBR, 180, edgeVertices, edgeIndices);
                    if (HasFlag(bottomRightType, EdgeTypes.Vertical))
                        AddVertices(tilePos + offBR, 90, edgeVertices, edgeIndices);
                    // Diagonal quads go to their own list, while CornerTop and CornerBottom share
                    // the corner list and differ only in rotation.
                    if (HasFlag(bottomRightType, EdgeTypes.Diagonal))
                        AddVertices(tilePos + offBR, 180, diagonalVertices, diagonalIndices);
                    if (HasFlag(bottomRightType, EdgeTypes.CornerTop))
                        AddVertices(tilePos + offBR, 90, cornerVertices, cornerIndices);
                    if (HasFlag(bottomRightType, EdgeTypes.CornerBottom))
                        AddVertices(tilePos + offBR, -90, cornerVertices, cornerIndices);

                    //Draw gameplay info
                    switch (Type[x, y].Type)
                    {
                        // Walkable and Unwalkable tiles get one full-tile quad each; a tile type
                        // not matched in this switch adds no gameplay quad.
                        case TileTypes.Walkable:
                            AddVerticesBig(tilePos, 0, walkableVertices, walkableIndices);
                            break;
                        case TileTypes.Unwalkable:
                            AddVerticesBig(tilePos, 0, unwalkableVertices, unwalkableIndices);
                            break;
                        case TileTypes.Path:
                            // end is the tile center, half a tile from tilePos on each axis.
                            Vector2 end = tilePos + new Vector2(size);
                            // dist is (√2/2 − 0.5) of a tile, about 0.207 of it; for a 64 unit
                            // tile that is about 13.25 units.
                            float dist = (float)(Math.Sqrt(2) / 2.0 - 0.5) * Game.GameData.MapTileSize;
                            // Each path type picks a rotation for one half-tile quad. PathE
                            // through PathL also shift it diagonally by dist from the center,
                            // while the others stay centered. A path type not listed adds nothing.
                            switch (type[x, y].PathType)
                            {
                                case PathTypes.PathA:
                                    AddVertices(end, -90, pathVertices, pathIndices);
                                    break;
                                case PathTypes.PathB:
                                    AddVertices(end, 0, pathVertices, pathIndices);
                                    break;
                                case PathTypes.PathC:
                                    AddVertices(end, 90, pathVertices, pathIndices);
                                    break;
                                case PathTypes.PathD:
                                    AddVertices(end, 180, pathVertices, pathIndices);
                                    break;
                                case PathTypes.PathE:
                                    AddVertices(end + new Vector2(-dist, -dist), -45, pathVertices, pathIndices);
                                    break;
                                case PathTypes.PathF:
                                    AddVertices(end + new Vector2(dist, -dist), 45, pathVertices, pathIndices);
                                    break;
                                case PathTypes.PathG:
                                    AddVertices(end + new Vector2(dist, dist), 135, pathVertices, pathIndices);
                                    break;
                                case PathTypes.PathH:
                                    AddVertices(end + new Vector2(-dist, dist), -135, pathVertices, pathIndices);
                                    break;
                                case PathTypes.PathI:
                                    AddVertices(end + new Vector2(-dist, -dist), 135, pathVertices, pathIndices);
                                    break;
                                case PathTypes.PathJ:
                                    AddVertices(end + new Vector2(dist, -dist), -135, pathVertices, pathIndices);
                                    break;
                                case PathTypes.PathK:
                                    AddVertices(end + new Vector2(dist, dist), -45, pathVertices, pathIndices);
                                    break;
                                case PathTypes.PathL:
                                    AddVertices(end + new Vector2(-dist, dist), 45, pathVertices, pathIndices);
                                    break;
                                case PathTypes.PathM:
                                    AddVertices(end, -135, pathVertices, pathIndices);
                                    break;
                                case PathTypes.PathN:
                                    AddVertices(end, -45, pathVertices, pathIndices);
                                    break;
                                case PathTypes.PathO:
                                    AddVertices(end, 45, pathVertices, pathIndices);
                                    break;
                                case PathTypes.PathP:
                                    AddVertices(end, 135, pathVertices, pathIndices);
                                    break;
                            }
                            break;
                    }
                }
            }

            //"Load" render buffer
            renderData = new Renderer.MapRenderData();
            // Edge and walkable buffers are always created. Diagonal and corner buffers, like
            // unwalkable and path ones below, only when there is geometry.
            renderData.EdgeVertices = new VertexBuffer(device, typeof(VertexPositionColorTexture), edgeVertices.Count,
                BufferUsage.WriteOnly);
            // Each buffer is sized exactly to its list count and filled from an array copy of that
            // list.
            renderData.EdgeVertices.SetData(edgeVertices.ToArray());
            // Indices use 32-bit elements, so one buffer can address more than 65535 vertices.
            renderData.EdgeIndices = new IndexBuffer(device, IndexElementSize.ThirtyTwoBits, edgeIndices.Count, BufferUsage.WriteOnly);
            renderData.EdgeIndices.SetData(edgeIndices.ToArray());

            // When a list is empty, the matching MapRenderData fields are left unassigned.
            if (diagonalVertices.Count > 0)
            {
                renderData.DiagonalVertices = new VertexBuffer(device, typeof(VertexPositionColorTexture), diagonalVertices.Count,
                    BufferUsage.WriteOnly);
                renderData.DiagonalVertices.SetData(diagonalVertices.ToArray());
                renderData.DiagonalIndices = new IndexBuffer(device, IndexElementSize.ThirtyTwoBits, diagonalIndices.Count, BufferUsage.WriteOnly);
                renderData.DiagonalIndices.SetData(diagonalIndices.ToArray());
            }

            if (cornerVertices.Count > 0)
            {
                renderData.CornerVertices = new VertexBuffer(device, typeof(VertexPositionColorTexture), cornerVertices.Count,
                    BufferUsage.WriteOnly);
                renderData.CornerVertices.SetData(cornerVertices.ToArray());
                renderData.CornerIndices = new IndexBuffer(device, IndexElementSize.ThirtyTwoBits, cornerIndices.Count, BufferUsage.WriteOnly);
                renderData.CornerIndices.SetData(cornerIndices.ToArray());
            }

            renderData.WalkableVertices = new VertexBuffer(device, typeof(VertexPositionColorTexture), walkableVertices.Count,
                BufferUsage.WriteOnly);
            renderData.WalkableVertices.SetData(walkableVertices.ToArray());
            renderData.WalkableIndices = new IndexBuffer(device, IndexElementSize.ThirtyTwoBits, walkableIndices.Count, BufferUsage.WriteOnly);
            renderData.WalkableIndices.SetData(walkableIndices.ToArray());

            if (unwalkableVertices.Count > 0)
            {
                renderData.UnwalkableVertices = new VertexBuffer(device, typeof(VertexPositionColorTexture), unwalkableVertices.Count,
                    BufferUsage.WriteOnly);
                renderData.UnwalkableVertices.SetData(unwalkableVertices.ToArray());
                renderData.UnwalkableIndices = new IndexBuffer(device, IndexElementSize.ThirtyTwoBits, unwalkableIndices.Count, BufferUsage.WriteOnly);
                renderData.UnwalkableIndices.SetData(unwalkableIndices.ToArray());
            }
            if (pathVertices.Count > 0)
            {
                renderData.PathVertices = new VertexBuffer(device, typeof(VertexPositionColorTexture), pathVertices.Count,
                    BufferUsage.WriteOnly);
                renderData.PathVertices.SetData(pathVertices.ToArray());
                renderData.PathIndices = new IndexBuffer(device, IndexElementSize.ThirtyTwoBits, pathIndices.Count, BufferUsage.WriteOnly);
                renderData.PathIndices.SetData(pathIndices.ToArray());
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Determines if the specified type has a flag
        /// </summary>
        /// <param name="type">The type</param>
        /// <param name="flag">Flag to test for</param>
        /// <returns>true if flag is present</returns>
        private bool HasFlag(EdgeTypes type, EdgeTypes flag)
        {
            // This is true when any bit of flag is present in type; with a multi-bit flag, a
            // partial overlap also counts.
            return (type & flag) != 0;
        }

        /// <summary>
        /// Renders this map
        /// </summary>
        public void Draw()
        {
            // Only the buffers prepared in the constructor are drawn, and nothing is rebuilt per
            // call.
            renderer.DrawMapBuffered(renderData);
        }

        /// <summary>
        /// Determines if the specified area is walkable
        /// </summary>
        /// <param name="position">World position</param>
        /// <param name="size">Width/Height</param>
        /// <returns>true if the specified area is walkable</returns>
        public bool IsAreaWalkable(Vector2 position, Vector2 size)
        {
            // Position and size are converted from world units into tile units, so tile x covers
            // the range x up to x+1.
            position /= Game.GameData.MapTileSize;
            size /= Game.GameData.MapTileSize;
            // The box is centered on position. Flooring its low edge and taking the ceiling of its
            // high edge includes every tile it touches at all. With a 64 unit tile, position
            // (96,96) and size (64,64) give the range 1 up to 2 on each axis, so only tile (1,1)
            // is checked.
            int xLo = (int)Math.Floor(position.X - size.X / 2.0f);
            int xHi = (int)Math.Ceiling(position.X + size.X / 2.0f);
            int yLo = (int)Math.Floor(position.Y - size.Y / 2.0f);
            int yHi = (int)Math.Ceiling(position.Y + size.Y / 2.0f);
            // A box that reaches outside the map is rejected outright rather than clamped.
            if (xLo < 0 || xHi > Type.Width)
                return false;
            if (yLo < 0 || yHi > Type.Height)
                return false;

            // Every covered tile must be Walkable, and the first tile of another type ends the
            // check. If size is zero and position lies exactly on a tile boundary, the ranges are
            // empty and the area counts as walkable.
            for (int y = yLo; y < yHi; y++)
            {
                for (int x = xLo; x < xHi; x++)
                {
                    if (Type[x, y].Type != TileTypes.Walkable)
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Determines if the specified area is walkable
        /// </summary>
        /// <param name="position">Map position</param>
        /// <param name="size">Width/Height</param>
        /// <returns>true if the specified area is walkable</returns>
        public bool IsAreaWalkable(Point position, Vector2 size)
        {
            // Here position is already a tile index and only size is converted, so the box is
            // centered on the tile's integer coordinate. For a one-tile size at point (5,5), x and
            // y run from 4 up to 6 exclusive, so four tiles are checked.
            size /= Game.GameData.MapTileSize;
            int xLo = (int)Math.Floor(position.X - size.X / 2.0f);
            int xHi = (int)Math.Ceiling(position.X + size.X / 2.0f);
            int yLo = (int)Math.Floor(position.Y - size.Y / 2.0f);
            int yHi = (int)Math.Ceiling(position.Y + size.Y / 2.0f);
            // The bounds and tile rules are the same as in the world-position overload.
            if (xLo < 0 || xHi > Type.Width)
                return false;
            if (yLo < 0 || yHi > Type.Height)
                return false;

            for (int y = yLo; y < yHi; y++)
            {
                for (int x = xLo; x < xHi; x++)
                {
                    if (Type[x, y].Type != TileTypes.Walkable)
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Determines if the specified map tile is walkable
        /// </summary>
        /// <param name="position">World position</param>
        /// <returns>true if the specified position is walkable</returns>
        public bool IsTileWalkable(Vector2 position)
        {
            // The world position goes through GameMath.ToMapCoords to select a single tile.
            return IsTileWalkable(GameMath.ToMapCoords(position));
        }

        /// <summary>
        /// Determines if the specified map tile is walkable
        /// </summary>
        /// <param name="p">Map Position</param>
        /// <returns>true if the specified position is walkable</returns>
        public bool IsTileWalkable(Point p)
        {
            return IsTileWalkable(p.X, p.Y);
        }

        /// <summary>
        /// Determines if the specified map tile is walkable
        /// </summary>
        /// <param name="x">Map X position</param>
        /// <param name="y">Map Y position</param>
        /// <returns>true if the specified position is walkable</returns>
        public bool IsTileWalkable(int x, int y)
        {
                // Out-of-range coordinates return false instead of indexing the map, so callers
                // may pass positions beyond its edges.
                if(x < 0 || x >= type.Width)
                        return false;
                if(y < 0 || y >= type.Height)
                        return false;
                return type[x, y].Type == TileTypes.Walkable;
        }
        #endregion
    }
}
