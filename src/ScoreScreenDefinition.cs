/*
 * Holds the fonts, images and sounds the score screen uses, as Xml-settable properties. Fonts are
 * plain names. Each image and sound is a pair: a Name string and, next to it, the loaded
 * RenderableObject or SoundType.
 */
namespace NextWar
{
    public class ScoreScreenDefinition
    {
        public string VictoryTextFont { get; set; }

        public string ScoreHeadingFont { get; set; }

        public string ScoreSubHeadingFont { get; set; }

        public string ScoreSmallHeadingFont { get; set; }

        public string ScoreLargeFont { get; set; }

        public string ScoreMediumFont { get; set; }

        public string ScoreSmallFont { get; set; }

        public string TotalScoreFont { get; set; }

        public string BonusFont { get; set; }

        public string FillRenderableObjectName { get; set; }

        /// <summary>
        /// This object and the Name above it are separate properties; setting one does not fill in
        /// the other.
        /// </summary>
        public RenderableObject FillRenderableObject { get; set; }

        public string PostGameScreenRenderableObjectName { get; set; }

        public RenderableObject PostGameScreenRenderableObject { get; set; }

        public string Line1RenderableObjectName { get; set; }

        public RenderableObject Line1RenderableObject { get; set; }

        public string Line2RenderableObjectName { get; set; }

        public RenderableObject Line2RenderableObject { get; set; }

        public string Line3RenderableObjectName { get; set; }

        public RenderableObject Line3RenderableObject { get; set; }

        public string ScoreCountSoundName { get; set; }

        /// <summary>
        /// A SoundType holds a loaded effect plus its volume, pitch, pan ranges and play limit.
        /// </summary>
        public SoundType ScoreCountSound { get; set; }

        public string BonusRevealSoundName { get; set; }

        public SoundType BonusRevealSound { get; set; }

        public string InitialSoundName { get; set; }

        public SoundType InitialSound { get; set; }

        public string BlipSoundName { get; set; }

        public SoundType BlipSound { get; set; }

        public string TotalRevealSoundName { get; set; }

        public SoundType TotalRevealSound { get; set; }
    }
}
