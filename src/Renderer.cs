using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NextWar
{
    /// <summary>
    /// Buffers the draws of a frame and draws them at Flush, back (high z) to front (z 0), on the
    /// fixed 1280x720 grid. World-space draws go through the current camera as
    /// GameMath.ToScreenSpace does. Every ShaderType draws like Regular: no effect files exist.
    /// </summary>
    public class Renderer
    {
        /// <summary>
        /// The deepest z a draw may use; the map sits at 500.
        /// </summary>
        public const float MaxDepth = 1000f;

        /// <summary>
        /// The vertex and index buffers of a map, one pair per kind of tile geometry.
        /// </summary>
        public class MapRenderData
        {
            public VertexBuffer EdgeVertices, DiagonalVertices, CornerVertices, WalkableVertices, UnwalkableVertices, PathVertices;
            public IndexBuffer EdgeIndices, DiagonalIndices, CornerIndices, WalkableIndices, UnwalkableIndices, PathIndices;
        }

        private class DrawItem
        {
            public int Z, HashCode, Order;
            public Texture2D Texture;
            public BlendState Blend;
            public SpriteFont Font;
            public string Text;
            public Vector2 Position, Origin, Scale;
            public float Rotation;
            public Color Colour;
        }

        private GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;
        private BasicEffect mapEffect;
        private Dictionary<string, SpriteFont> fonts = new Dictionary<string, SpriteFont>();
        private Dictionary<int, BlendState> blendStates = new Dictionary<int, BlendState>();
        private List<DrawItem> items = new List<DrawItem>();
        private MapRenderData map;
        private RenderTarget2D frame;
        private Texture2D white;

        // dst - src, for taking light away; and src * dst + dst, for multiplying what is drawn.
        private static readonly BlendState Subtract = new BlendState
        {
            ColorBlendFunction = BlendFunction.ReverseSubtract, ColorSourceBlend = Blend.One, ColorDestinationBlend = Blend.One
        };
        private static readonly BlendState ScaleUp = new BlendState
        {
            ColorSourceBlend = Blend.DestinationColor, ColorDestinationBlend = Blend.One
        };

        public GameCamera Camera { get; set; }

        public Renderer(GraphicsDeviceManager graphics, GameCamera camera)
        {
            this.graphics = graphics;
            this.Camera = camera;
            this.spriteBatch = new SpriteBatch(graphics.GraphicsDevice);
            this.mapEffect = new BasicEffect(graphics.GraphicsDevice) { TextureEnabled = true, VertexColorEnabled = true };
            this.white = new Texture2D(graphics.GraphicsDevice, 1, 1);
            this.white.SetData(new[] { Color.White });
        }

        /// <summary>
        /// Loads a font through the AsyncLoader once; further calls for the same name do nothing.
        /// </summary>
        public void LoadFont(string name)
        {
            GetFont(name);
        }

        private SpriteFont GetFont(string name)
        {
            SpriteFont font;
            lock (fonts)
            {
                if (fonts.TryGetValue(name, out font))
                {
                    return font;
                }
            }

            // Loaded outside the lock: a load on a loader thread waits for the main thread,
            // which may be drawing with the fonts already loaded.
            font = Game.AsyncLoader.Load<SpriteFont>(name);
            lock (fonts)
            {
                fonts[name] = font;
            }
            return font;
        }

        private BlendState GetBlendState(RenderableObject ro)
        {
            int key = ((int)ro.SrcBlend << 8) + (int)ro.DestBlend;
            BlendState state;
            if (!blendStates.TryGetValue(key, out state))
            {
                state = new BlendState
                {
                    ColorSourceBlend = ro.SrcBlend, AlphaSourceBlend = ro.SrcBlend,
                    ColorDestinationBlend = ro.DestBlend, AlphaDestinationBlend = ro.DestBlend
                };
                blendStates.Add(key, state);
            }
            return state;
        }

        private void Add(DrawItem item, Vector2 position, bool screenSpace)
        {
            if (!screenSpace)
            {
                position = GameMath.ToScreenSpace(position, Camera);
                item.Scale /= Camera.Zoom;
                item.Rotation -= Camera.Rotation;
            }
            item.Position = position;
            item.Rotation = MathHelper.ToRadians(item.Rotation);
            item.Order = items.Count;
            items.Add(item);
        }

        public void DrawBuffered(RenderableObject ro, Vector2 scale, float rotation, Vector2 position, int z, Color colour, bool screenSpace = true)
        {
            // An object a definition leaves unnamed (such as the galaxy map's intro overlay)
            // draws nothing.
            if (ro == null)
            {
                return;
            }
            Add(new DrawItem
            {
                Z = z, HashCode = ro.HashCode, Texture = ro.Texture, Blend = GetBlendState(ro),
                Origin = ro.Origin, Scale = ro.Scale * scale, Rotation = rotation, Colour = colour
            }, position, screenSpace);
        }

        public void DrawBuffered(RenderableObject ro, Vector2 scale, float rotation, Vector2 position, int z, bool screenSpace = true)
        {
            DrawBuffered(ro, scale, rotation, position, z, Color.White, screenSpace);
        }

        public void DrawBuffered(RenderableObject ro, float scale, float rotation, Vector2 position, int z, Color colour, bool screenSpace = true)
        {
            DrawBuffered(ro, new Vector2(scale), rotation, position, z, colour, screenSpace);
        }

        public void DrawBuffered(RenderableObject ro, float scale, float rotation, Vector2 position, int z, bool screenSpace = true)
        {
            DrawBuffered(ro, new Vector2(scale), rotation, position, z, Color.White, screenSpace);
        }

        public void DrawTextBuffered(string font, string text, Vector2 position, Color colour, HTextAlignment hAlign,
            VTextAlignment vAlign, int z = 0, bool screenSpace = true)
        {
            DrawTextBuffered(font, text, Vector2.One, position, colour, hAlign, vAlign, z, screenSpace);
        }

        public void DrawTextBuffered(string font, string text, Vector2 scale, Vector2 position, Color colour,
            HTextAlignment hAlign, VTextAlignment vAlign, int z, bool screenSpace)
        {
            // A slot with no text (such as an empty command button label) draws nothing.
            if (text == null)
            {
                return;
            }
            SpriteFont spriteFont = GetFont(font);
            Vector2 size = spriteFont.MeasureString(text);
            Vector2 origin = new Vector2(
                hAlign == HTextAlignment.Left ? 0 : hAlign == HTextAlignment.Right ? size.X : size.X / 2,
                vAlign == VTextAlignment.Top ? 0 : vAlign == VTextAlignment.Bottom ? size.Y : size.Y / 2);
            Add(new DrawItem
            {
                Z = z, Font = spriteFont, Text = text, Blend = BlendState.NonPremultiplied,
                Origin = origin, Scale = scale, Colour = colour
            }, position, screenSpace);
        }

        /// <summary>
        /// Draws text wrapped at the box's width; position is the centre of the box and the
        /// alignments place the block inside it.
        /// </summary>
        public void DrawWordWrappedTextBuffered(string font, string text, Vector2 position, Vector2 boxSize, Color colour,
            HTextAlignment hAlign, VTextAlignment vAlign, int z, bool screenSpace = true)
        {
            string wrapped = WordWrap(GetFont(font), text, boxSize.X);
            Vector2 anchor = position + new Vector2(
                hAlign == HTextAlignment.Left ? -boxSize.X / 2 : hAlign == HTextAlignment.Right ? boxSize.X / 2 : 0,
                vAlign == VTextAlignment.Top ? -boxSize.Y / 2 : vAlign == VTextAlignment.Bottom ? boxSize.Y / 2 : 0);
            DrawTextBuffered(font, wrapped, anchor, colour, hAlign, vAlign, z, screenSpace);
        }

        public Vector2 MeasureString(string font, string text)
        {
            return GetFont(font).MeasureString(text);
        }

        public Vector2 MeasureWordwrappedString(string font, string text, Vector2 boxSize)
        {
            SpriteFont spriteFont = GetFont(font);
            return spriteFont.MeasureString(WordWrap(spriteFont, text, boxSize.X));
        }

        private static string WordWrap(SpriteFont font, string text, float width)
        {
            StringBuilder result = new StringBuilder();
            foreach (string paragraph in text.Split('\n'))
            {
                string line = "";
                foreach (string word in paragraph.Split(' '))
                {
                    string candidate = line.Length == 0 ? word : line + " " + word;
                    if (line.Length > 0 && font.MeasureString(candidate).X > width)
                    {
                        result.Append(line).Append('\n');
                        candidate = word;
                    }
                    line = candidate;
                }
                result.Append(line).Append('\n');
            }
            return result.ToString(0, result.Length - 1);
        }

        /// <summary>
        /// True when the point lies on the 1280x720 screen.
        /// </summary>
        public bool PointInFrustum(Vector2 screenPoint)
        {
            return screenPoint.X >= 0 && screenPoint.X <= Game.WindowWidth && screenPoint.Y >= 0 && screenPoint.Y <= Game.WindowHeight;
        }

        public void DrawMapBuffered(MapRenderData renderData)
        {
            this.map = renderData;
        }

        /// <summary>
        /// Draws everything buffered since the last flush into the frame, empties the buffers and
        /// presents the frame on the back buffer.
        /// </summary>
        public void Flush()
        {
            GraphicsDevice device = graphics.GraphicsDevice;
            PresentationParameters pp = device.PresentationParameters;
            // The frame is drawn without multisampling: software rendering draws a multisampled
            // target at half the frame rate.
            if (frame == null || frame.Width != pp.BackBufferWidth || frame.Height != pp.BackBufferHeight)
            {
                if (frame != null) frame.Dispose();
                frame = new RenderTarget2D(device, pp.BackBufferWidth, pp.BackBufferHeight, false, pp.BackBufferFormat,
                    DepthFormat.None, 0, RenderTargetUsage.DiscardContents);
            }
            device.SetRenderTarget(frame);
            device.Clear(Color.Black);
            if (map != null)
            {
                DrawMap(device);
                map = null;
            }

            items.Sort((a, b) => a.Z != b.Z ? b.Z.CompareTo(a.Z)
                : a.HashCode != b.HashCode ? a.HashCode.CompareTo(b.HashCode) : a.Order.CompareTo(b.Order));

            BlendState current = null;
            foreach (DrawItem item in items)
            {
                if (item.Blend != current)
                {
                    if (current != null) spriteBatch.End();
                    current = item.Blend;
                    spriteBatch.Begin(SpriteSortMode.Deferred, current, SamplerState.LinearClamp);
                }
                if (item.Font != null)
                {
                    spriteBatch.DrawString(item.Font, item.Text, item.Position, item.Colour, item.Rotation, item.Origin, item.Scale, SpriteEffects.None, 0);
                }
                else
                {
                    spriteBatch.Draw(item.Texture, item.Position, null, item.Colour, item.Rotation, item.Origin, item.Scale, SpriteEffects.None, 0);
                }
            }
            if (current != null) spriteBatch.End();
            items.Clear();

            device.SetRenderTarget(null);
            Present(device);
        }

        /// <summary>
        /// Draws the frame on the back buffer as the options (0 to 20, 10 leaves it as it is)
        /// ask: RenderScale shrinks it about the centre, from the full frame at 20 to 80 % (the
        /// title-safe area) at 0, inside a black border; Contrast spreads colours away from
        /// mid-grey above 10 and pulls them toward it below; Brightness adds light above 10 and
        /// takes it away below. No effect file exists, so the arithmetic is done by blending
        /// solid quads over the frame.
        /// </summary>
        private void Present(GraphicsDevice device)
        {
            Options options = Game.Options;
            float scale = 0.8f + 0.01f * options.RenderScale;
            Rectangle area = new Rectangle((int)(frame.Width * (1f - scale) / 2f), (int)(frame.Height * (1f - scale) / 2f),
                (int)(frame.Width * scale), (int)(frame.Height * scale));
            float contrast = 1f + (options.Contrast - 10) / 40f;
            float brightness = (options.Brightness - 10) / 40f;

            device.Clear(Color.Black);
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.Opaque);
            spriteBatch.Draw(frame, area, new Color(new Vector3(Math.Min(contrast, 1f))));
            spriteBatch.End();
            if (contrast < 1f)
            {
                // c * k + (1 - k) / 2
                Fill(area, BlendState.Additive, (1f - contrast) / 2f);
            }
            else if (contrast > 1f)
            {
                // (c - (k - 1) / 2k) * k, the subtraction stopping at black first.
                Fill(area, Subtract, (contrast - 1f) / (2f * contrast));
                Fill(area, ScaleUp, contrast - 1f);
            }
            if (brightness != 0f)
            {
                Fill(area, brightness > 0f ? BlendState.Additive : Subtract, Math.Abs(brightness));
            }
        }

        private void Fill(Rectangle area, BlendState blend, float amount)
        {
            spriteBatch.Begin(SpriteSortMode.Immediate, blend);
            spriteBatch.Draw(white, area, new Color(amount, amount, amount, 1f));
            spriteBatch.End();
        }

        private void DrawMap(GraphicsDevice device)
        {
            // World space to the screen grid: the camera's translate, rotate and zoom, then the
            // grid to clip space.
            mapEffect.World = Matrix.CreateTranslation(-Camera.Position.X, -Camera.Position.Y, 0)
                * Matrix.CreateRotationZ(MathHelper.ToRadians(-Camera.Rotation))
                * Matrix.CreateScale(1 / Camera.Zoom, 1 / Camera.Zoom, 1);
            mapEffect.View = Matrix.Identity;
            mapEffect.Projection = Matrix.CreateOrthographicOffCenter(-Game.WindowWidth / 2, Game.WindowWidth / 2,
                Game.WindowHeight / 2, -Game.WindowHeight / 2, -MaxDepth, MaxDepth);
            device.BlendState = BlendState.NonPremultiplied;
            device.DepthStencilState = DepthStencilState.None;
            device.RasterizerState = RasterizerState.CullNone;
            device.SamplerStates[0] = SamplerState.LinearClamp;

            GameData data = Game.GameData;
            DrawMapPart(device, map.WalkableVertices, map.WalkableIndices, data.MapTileWalkableRenderableObject);
            DrawMapPart(device, map.UnwalkableVertices, map.UnwalkableIndices, data.MapTileUnwalkableRenderableObject);
            // The path part holds the path's arrows, which the left stick shows and hides.
            if (Game.DrawPathArrows)
            {
                DrawMapPart(device, map.PathVertices, map.PathIndices, data.MapTilePathRenderableObject);
            }
            DrawMapPart(device, map.EdgeVertices, map.EdgeIndices, data.MapTileEdgeRenderableObject);
            DrawMapPart(device, map.DiagonalVertices, map.DiagonalIndices, data.MapTileDiagonalEdgeRenderableObject);
            DrawMapPart(device, map.CornerVertices, map.CornerIndices, data.MapTileCornerEdgeRenderableObject);
        }

        private void DrawMapPart(GraphicsDevice device, VertexBuffer vertices, IndexBuffer indices, RenderableObject ro)
        {
            if (vertices == null || indices == null)
            {
                return;
            }
            mapEffect.Texture = ro.Texture;
            device.SetVertexBuffer(vertices);
            device.Indices = indices;
            foreach (EffectPass pass in mapEffect.CurrentTechnique.Passes)
            {
                pass.Apply();
                device.DrawIndexedPrimitives(PrimitiveType.TriangleList, 0, 0, indices.IndexCount / 3);
            }
        }
    }
}
