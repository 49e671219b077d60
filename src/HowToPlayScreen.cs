/*
 * Shows five instruction images one at a time and fades them in on opening and out on closing.
 * Activate clears the closing flags and starts a fade-in. Update advances the fade, reads
 * page-turn and close input, and sets Closed once the fade-out has finished. Draw draws the
 * current page tinted by the fade alpha. The constructor adds the Back prompt to the shared
 * Game.OnScreenInstructions list, and Update and Deactivate switch its Enabled flag.
 */
using System.Xml.Serialization;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace NextWar
{
	class HowToPlayScreen
	{
		private Renderer renderer;
		private SoundManager soundManager;
		private InputManager inputManager;

		private OnScreenInstruction backInstruction = new OnScreenInstruction(Buttons.B, "Back");

		/// <summary>
		/// Closed turns true only after the fade-out started by B or Back has finished, while
		/// closing is true for the whole fade-out.
		/// </summary>
		public bool Closed { get; private set; }
		private bool closing = false;

		/// <summary>
		/// Alpha used to tint the page in Draw. Activate and the close branch of Update each
		/// replace it with a new animation.
		/// </summary>
		private AnimationFloat contentsAlpha;

		/// <summary>
		/// Holds five pages, and the wrap loops in Update use 5 and 4 to match that length.
		/// </summary>
		private RenderableObject[] screens;
		/// <summary>
		/// Activate does not reset this, so reopening the screen shows the page last viewed.
		/// </summary>
		private int currentScreen = 0;

		public HowToPlayScreen(Renderer renderer, SoundManager soundManager, InputManager inputManager)
		{
			this.renderer = renderer;
			this.soundManager = soundManager;
			this.inputManager = inputManager;

			Game.OnScreenInstructions.Add(backInstruction);

			screens = new RenderableObject[]{
				new RenderableObject(new RenderableDefinition(){ Name = "HowToPlay1", TextureAssetName = "HowToPlay/HowToPlay1", Size = Vector2.Zero, SrcBlend = Blend.SourceAlpha, DestBlend = Blend.InverseSourceAlpha }),
				new RenderableObject(new RenderableDefinition(){ Name = "HowToPlay2", TextureAssetName = "HowToPlay/HowToPlay2", Size = Vector2.Zero, SrcBlend = Blend.SourceAlpha, DestBlend = Blend.InverseSourceAlpha }),
				new RenderableObject(new RenderableDefinition(){ Name = "HowToPlay3", TextureAssetName = "HowToPlay/HowToPlay3", Size = Vector2.Zero, SrcBlend = Blend.SourceAlpha, DestBlend = Blend.InverseSourceAlpha }),
				new RenderableObject(new RenderableDefinition(){ Name = "HowToPlay4", TextureAssetName = "HowToPlay/HowToPlay4", Size = Vector2.Zero, SrcBlend = Blend.SourceAlpha, DestBlend = Blend.InverseSourceAlpha }),
				new RenderableObject(new RenderableDefinition(){ Name = "HowToPlay5", TextureAssetName = "HowToPlay/HowToPlay5", Size = Vector2.Zero, SrcBlend = Blend.SourceAlpha, DestBlend = Blend.InverseSourceAlpha }),
			};
		}

		public void Activate()
		{
			closing = false;
			Closed = false;

			// Fades from 0 at control point 0 to 1 at control point 60. This must run before the
			// first Update or Draw, because both read contentsAlpha.
			contentsAlpha = new AnimationFloat(new ControlPoint<float>(0, 0), new ControlPoint<float>(1, 60));
		}

		public void Deactivate()
		{
			backInstruction.Enabled = false;
		}

		public void Update()
		{
			contentsAlpha.Update();

			if (closing)
			{
				if (contentsAlpha.Finished)
				{
					Closed = true;
					return;
				}
			}
			else
			{
				// Set again on every open tick because Deactivate and the close branch turn the
				// prompt off.
				backInstruction.Enabled = true;
				if (inputManager.IsPressed(Buttons.B) || inputManager.IsPressed(Buttons.Back))
				{
					// Reverses the fade from 1 to 0. The closing branch then waits for Finished
					// before it reports Closed.
					contentsAlpha = new AnimationFloat(new ControlPoint<float>(1, 0), new ControlPoint<float>(0, 60));
					closing = true;

					backInstruction.Enabled = false;
				}

				// Left is tested first, so if left and right are both pressed in one tick the page
				// moves left.
				if (inputManager.IsPressed(Buttons.LeftThumbstickLeft) || inputManager.IsPressed(Buttons.DPadLeft) || inputManager.IsPressed(Buttons.LeftTrigger))
					currentScreen -= 1;
				else if (inputManager.IsPressed(Buttons.LeftThumbstickRight) || inputManager.IsPressed(Buttons.DPadRight) || inputManager.IsPressed(Buttons.RightTrigger))
					currentScreen += 1;
				// Wraps the page index: left from page 0 gives -1, which becomes 4, and right from
				// page 4 gives 5, which becomes 0.
				while (currentScreen < 0)
					currentScreen += 5;
				while (currentScreen > 4)
					currentScreen -= 5;
			}
		}

		public void Draw()
		{
			Color contentsColour = new Color(Color.White, contentsAlpha.Value);
			
			renderer.DrawBuffered(screens[currentScreen], 1, 0, Game.ScreenCentre, 1, contentsColour, true);
		}
	}
}
