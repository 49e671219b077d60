using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NextWar
{
    /// <summary>
    /// Definition of a renderable object. Populated by the XML loader, used to
    /// create a renderable object.
    /// </summary>
    public class RenderableDefinition : INamedDefinition
    {
        /// <summary>
        /// The name of the renderable object.
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// The name of the texture asset to load.
        /// </summary>
        public string TextureAssetName
        {
            get;
            set;
        }

        /// <summary>
        /// Then size of the object, in pixels. If width or height are specified
        /// as zero, the image size will be the one set.
        /// </summary>
        public Vector2 Size
        {
            get;
            set;
        }

        /// <summary>
        /// Source blend mode. Is ignored if a custom shader is used.
        /// </summary>
        public Blend SrcBlend
        {
            get;
            set;
        }

        /// <summary>
        /// Destination blend mode. Is ignored if a custom shader is used.
        /// </summary>
        public Blend DestBlend
        {
            get;
            set;
        }

        /// <summary>
        /// What shader to use to draw the renderable object.
        /// </summary>
        public ShaderTypes ShaderType
        {
            get;
            set;
        }
    }

    /// <summary>
    /// A texture with a unique ID. Usually you want to get this from an instance
    /// of RenderableObject, but for programmer convenience the Renderer
    /// has a method to create them directly.
    /// </summary>
    public class TaggedTexture2D
    {
        /// <summary>
        /// The XNA Texture2D object.
        /// </summary>
        public Texture2D Texture
        {
            get;
            set;
        }

        /// <summary>
        /// A unique ID for the texture.
        /// </summary>
        public ushort ID
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Every object that can be rendered to the screen using the renderer
    /// is an instance of RenderableObject. RenderableObject does not hold
    /// animation data.
    /// </summary>
    public class RenderableObject
    {
        /// <summary>
        /// The texture to draw.
        /// </summary>
        public TaggedTexture2D TaggedTexture
        {
            get;
            private set;
        }

        /// <summary>
        /// The XNA Texture2D underlying the RenderableObject.
        /// </summary>
        public Texture2D Texture
        {
            get
            {
                return TaggedTexture.Texture;
            }
        }

        /// <summary>
        /// The size of the image in pixels.
        /// </summary>
        public Vector2 Size
        {
            get;
            private set;
        }

        /// <summary>
        /// The blend mode that should be used for the lower (i.e. existing) colour
        /// when drawing this object using Lerp blending. Does nothing when a custom shader is used.
        /// Typically should be set to Additive.
        /// </summary>
        public Blend SrcBlend
        {
            get;
            private set;
        }

        /// <summary>
        /// The blend mode that should be used for the higher (i.e. new) colour
        /// when drawing this object using Lerp blending. Does nothing when a custom shader is used.
        /// Typically should be set to Additive.
        /// </summary>
        public Blend DestBlend
        {
            get;
            private set;
        }

        /// <summary>
        /// Specifies which shader to use when drawing this object.
        /// </summary>
        public ShaderTypes ShaderType
        {
            get;
            private set;
        }

        /// <summary>
        /// The point within the renderable object's texture to treat as the center
        /// of the object - which is the origin when rotating or stretching the
        /// renderable object. The renderable object is given a point in screen space,
        /// i.e. on the 1280x720 grid, to draw it to. This point is the centre of that
        /// point, but when the renderable object is rotated, the origin of the rotation
        /// will be this point, in texture space.
        /// </summary>
        public Vector2 Origin
        {
            get;
            private set;
        }

        /// <summary>
        /// The underlying texture resolution. Used in conjunction with the Size
        /// property to properly scale the renderable object.
        /// </summary>
        public Vector2 TextureSize
        {
            get;
            private set;
        }

        /// <summary>
        /// Scale to be applied to object to make it the correct size.
        /// </summary>
        public Vector2 Scale
        {
            get;
            private set;
        }

        /// <summary>
        /// Handy bounding radius in pixels.
        /// </summary>
        public float BoundingCircleRadius
        {
            get;
            private set;
        }

        /// <summary>
        /// The sorting hash code. Do not change.
        /// </summary>
        public int HashCode
        {
            get;
            private set;
        }

        /// <summary>
        /// Creates a RenderableObject from the parameters. Note that
        /// you usually want to create RenderableObjects via the
        /// AsyncLoader.
        /// </summary>
        /// <param name="tex">The texture to assign to this renderable object.</param>
        /// <param name="size">The size of the renderable object, in pixels.</param>
        /// <param name="srcBlend">The source blend mode (ignored if using a custom shader).</param>
        /// <param name="destBlend">The destination blend mode (ignored if using a custom shader).</param>
        /// <param name="shaderType">The shader to use to draw this renderable object</param>
        public RenderableObject(Texture2D tex, Vector2 size, Blend srcBlend,
            Blend destBlend, ShaderTypes shaderType)
        {
            SrcBlend = srcBlend;
            DestBlend = destBlend;
            ShaderType = shaderType;
            // Built directly, the texture gets ID 0, so all such objects share that part of the
            // sort key.
            TaggedTexture = new TaggedTexture2D()
            {
                ID = 0,
                Texture = tex
            };

            float sizeX = size.X;
            float sizeY = size.Y;
            // A size of zero or less on either axis falls back to the texture's own pixel size on
            // that axis.
            if (sizeX <= 0)
            {
                sizeX = this.Texture.Width;
            }
            if (sizeY <= 0)
            {
                sizeY = this.Texture.Height;
            }
            this.Size = new Vector2(sizeX, sizeY);
            // Half the diagonal: 60x80 gives a radius of 50.
            BoundingCircleRadius = this.Size.Length() / 2;

            // Set up origin, scale
            TextureSize = new Vector2(Texture.Width, Texture.Height);
            Origin = TextureSize / 2;
            // Per-axis stretch from the texture to the requested size. A size of 128 on a 256
            // texture gives 0.5.
            Scale = this.Size / TextureSize;

            // A zero blend counts as unset. Both factors are then replaced with One/Zero, which
            // draws the texture opaque.
            if (SrcBlend == 0 || DestBlend == 0)
            {
                SrcBlend = Blend.One;
                DestBlend = Blend.Zero;
            }

            // Sort key: shader type in the top byte, then texture ID from bit 8, then DestBlend in
            // bits 4-7 and SrcBlend in bits 0-3. Sorting groups draws by shader, then texture. The
            // blend values must fit in 4 bits not to overlap.
            HashCode = ((int)ShaderType << 24) + (TaggedTexture.ID << 8)
                + ((int)DestBlend << 4) + ((int)SrcBlend << 0);
        }

        /// <summary>
        /// Creates a renderable object from an object loaded from the XML.
        /// </summary>
        /// <param name="def">The renderableObject definition object loaded from XML.</param>
        public RenderableObject(RenderableDefinition def)
        {
            // The tagged texture, including its ID for the sort key, comes from AsyncLoader.
            this.TaggedTexture = Game.AsyncLoader.Load(def.TextureAssetName);
            this.SrcBlend = def.SrcBlend;
            this.DestBlend = def.DestBlend;
            this.ShaderType = def.ShaderType;

            float sizeX = def.Size.X;
            float sizeY = def.Size.Y;
            // The same zero-or-less fallback as the other constructor. Keep the two in step.
            if (sizeX <= 0)
            {
                sizeX = this.Texture.Width;
            }
            if (sizeY <= 0)
            {
                sizeY = this.Texture.Height;
            }
            this.Size = new Vector2(sizeX, sizeY);
            BoundingCircleRadius = this.Size.Length() / 2;

            // Set up origin, scale
            TextureSize = new Vector2(Texture.Width, Texture.Height);
            Origin = TextureSize / 2;
            Scale = this.Size / TextureSize;

            // The same unset-blend default as the other constructor.
            if (SrcBlend == 0 || DestBlend == 0)
            {
                SrcBlend = Blend.One;
                DestBlend = Blend.Zero;
            }

            // The same packing as the other constructor. Both must match, or objects from the two
            // paths will not sort together.
            HashCode = ((int)ShaderType << 24) + (TaggedTexture.ID << 8)
                + ((int)DestBlend << 4) + ((int)SrcBlend << 0);
        }
    }
}
