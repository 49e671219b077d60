/*
 * Holds settings for a load screen. Four visual elements (background, selected, arrow, arrow glow)
 * each have a name string paired with a RenderableObject, and there are two font names. It
 * contains no logic, only auto-properties.
 */
namespace NextWar
{
    public class LoadScreenDefinition
    {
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
