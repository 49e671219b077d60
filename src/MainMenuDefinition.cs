/*
 * Holds menu layout data for seven buttons: campaign, skirmish, how-to-play, options, credits,
 * exit and purchase. Each button has three settable properties: a string name, a ButtonDefinition
 * and a Vector2 offset. A background and a logo each have a name and a RenderableObject. The class
 * has a public parameterless constructor and only public get/set properties.
 */
using Microsoft.Xna.Framework;

namespace NextWar
{
	public class MainMenuDefinition
	{
		public string CampaignButtonName { get; set; }
		public ButtonDefinition CampaignButton { get; set; }
		public Vector2 CampaignButtonOffset { get; set; }

		public string SkirmishButtonName { get; set; }
		public ButtonDefinition SkirmishButton { get; set; }
		public Vector2 SkirmishButtonOffset { get; set; }

		public string HowToPlayButtonName { get; set; }
		public ButtonDefinition HowToPlayButton { get; set; }
		public Vector2 HowToPlayButtonOffset { get; set; }

		public string OptionsButtonName { get; set; }
		public ButtonDefinition OptionsButton { get; set; }
		public Vector2 OptionsButtonOffset { get; set; }

		public string CreditsButtonName { get; set; }
		public ButtonDefinition CreditsButton { get; set; }
		public Vector2 CreditsButtonOffset { get; set; }

		public string ExitButtonName { get; set; }
		public ButtonDefinition ExitButton { get; set; }
		public Vector2 ExitButtonOffset { get; set; }

		public string PurchaseButtonName { get; set; }
		public ButtonDefinition PurchaseButton { get; set; }
		public Vector2 PurchaseButtonOffset { get; set; }

		public MainMenuDefinition() { }

		public string BackgroundRenderableObjectName { get; set; }
		public RenderableObject BackgroundRenderableObject { get; set; }

		public string LogoRenderableObjectName { get; set; }
		public RenderableObject LogoRenderableObject { get; set; }
	}
}
