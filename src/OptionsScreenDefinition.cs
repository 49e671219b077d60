/*
 * Holds settings for an options screen: three renderable objects, each beside a name string, plus
 * two font names; nothing here keeps a name and its object in agreement.
 */
namespace NextWar
{
    public class OptionsScreenDefinition
    {
        public string BackgroundRenderableObjectName { get; set; }

        public RenderableObject BackgroundRenderableObject { get; set; }

        public string ArrowRenderableObjectName { get; set; }

        public RenderableObject ArrowRenderableObject { get; set; }

        public string RectangleRenderableObjectName { get; set; }

        public RenderableObject RectangleRenderableObject { get; set; }

        public string HeadingFont { get; set; }

        public string TextFont { get; set; }
    }
}
