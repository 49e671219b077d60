using Microsoft.Xna.Framework;

namespace NextWar
{
    /// <summary>
    /// Holds the in-game menu definition
    /// </summary>
    public class InGameMenuDefinition
    {
        #region public properties
        /// <summary>
        /// The save button name
        /// </summary>
        public string SaveButtonName { get; set; }

        /// <summary>
        /// The save button object
        /// </summary>
        public ButtonDefinition SaveButton { get; set; }

        /// <summary>
        /// The save button offset
        /// </summary>
        public Vector2 SaveButtonOffset { get; set; }

        /// <summary>
        /// The load button name
        /// </summary>
        public string LoadButtonName { get; set; }

        /// <summary>
        /// The loadbutton object
        /// </summary>
        public ButtonDefinition LoadButton { get; set; }

        /// <summary>
        /// The load button offset
        /// </summary>
        public Vector2 LoadButtonOffset { get; set; }

        /// <summary>
        /// The how to play button name
        /// </summary>
        public string HowToPlayButtonName { get; set; }

        /// <summary>
        /// The how to play button object
        /// </summary>
        public ButtonDefinition HowToPlayButton { get; set; }

        /// <summary>
        /// The how to play button offset
        /// </summary>
        public Vector2 HowToPlayButtonOffset { get; set; }

        /// <summary>
        /// The options button name
        /// </summary>
        public string OptionsButtonName { get; set; }

        /// <summary>
        /// The options button object
        /// </summary>
        public ButtonDefinition OptionsButton { get; set; }

        /// <summary>
        /// The options button offset
        /// </summary>
        public Vector2 OptionsButtonOffset { get; set; }

        /// <summary>
        /// The surrender button name
        /// </summary>
        public string SurrenderButtonName { get; set; }

        /// <summary>
        /// The surrender button object
        /// </summary>
        public ButtonDefinition SurrenderButton { get; set; }

        /// <summary>
        /// The surrender button offset
        /// </summary>
        public Vector2 SurrenderButtonOffset { get; set; }

        /// <summary>
        /// The resume button name
        /// </summary>
        public string ResumeButtonName { get; set; }

        /// <summary>
        /// The resume button object
        /// </summary>
        public ButtonDefinition ResumeButton { get; set; }

        /// <summary>
        /// The resume button offset
        /// </summary>
        public Vector2 ResumeButtonOffset { get; set; }
        
        /// <summary>
        /// The purchase button name
        /// </summary>
        public string PurchaseButtonName { get; set; }

        /// <summary>
        /// The purchase button object
        /// </summary>
        public ButtonDefinition PurchaseButton { get; set; }

        /// <summary>
        /// The purchase button offset
        /// </summary>
        public Vector2 PurchaseButtonOffset { get; set; }


        /// <summary>
        /// The background renderable object name
        /// </summary>
        public string BackgroundRenderableObjectName { get; set; }

        /// <summary>
        /// The background renderable object
        /// </summary>
        public RenderableObject BackgroundRenderableObject { get; set; }

        /// <summary>
        /// The paused font name
        /// </summary>
        public string PausedFont { get; set; }
        #endregion
    }
}
