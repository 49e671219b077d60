/*
 * Holds the assets used to draw a save screen. Each of the background, selection highlight, arrow
 * and arrow glow has a name string and a RenderableObject, and there are heading and text font
 * names.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace NextWar
{
    public class SaveScreenDefinition
    {
        /// <summary>
        /// Nothing in this class fills an object from its name.
        /// </summary>
        public string BackgroundRenderableObjectName { get; set; }
        public RenderableObject BackgroundRenderableObject { get; set; }
        public string SelectedRenderableObjectName { get; set; }
        public RenderableObject SelectedRenderableObject { get; set; }
        public string ArrowRenderableObjectName { get; set; }
        public RenderableObject ArrowRenderableObject { get; set; }
        public string ArrowGlowRenderableObjectName { get; set; }
        public RenderableObject ArrowGlowRenderableObject { get; set; }
        public string HeadingFont { get; set; }
        public string TextFont { get; set; }
    }
}
