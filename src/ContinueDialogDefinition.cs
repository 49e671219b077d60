/*
 * Describes a dialog with a background renderable, four buttons (continue, new campaign, load and
 * back) and a title font. Each background and button is held both as a name string and as an
 * object.
 */
using Microsoft.Xna.Framework;

namespace NextWar
{
    public class ContinueDialogDefinition
    {
        // Overall definition properties
        public string BackgroundRenderableObjectName { get; set; }
        public RenderableObject BackgroundRenderableObject { get; set; }
        public string ContinueButtonName { get; set; }
        public ButtonDefinition ContinueButton { get; set; }
        public string NewCampaignButtonName { get; set; }
        public ButtonDefinition NewCampaignButton { get; set; }
        public string LoadButtonName { get; set; }
        public ButtonDefinition LoadButton { get; set; }
        public string BackButtonName { get; set; }
        public ButtonDefinition BackButton { get; set; }
        public string TitleFont { get; set; }


        /// <summary>
        /// The empty constructor leaves every property null, so each one must be filled in before
        /// the dialog uses it.
        /// </summary>
        public ContinueDialogDefinition()
        {
        }
    }
}
