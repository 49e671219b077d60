/*
 * Shows a modal message panel that grows open, waits for A or B, then shrinks away. The owner
 * calls Activate, then calls Update and Draw each frame until Closed turns true, and then calls
 * Deactivate. Closed turns true only after both closing animations finish. An OK hint for the A
 * button is registered in the shared instruction list at construction, and it is enabled only
 * while the box is open.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace NextWar
{
	public class MessageBoxDefinition
	{
		public String BackgroundRenderableObjectName { get; set; }
		public RenderableObject BackgroundRenderableObject { get; set; }
		public String HeadingFont { get; set; }
		public String TextFont { get; set; }
	}

	class MessageBox
	{
		private Renderer renderer;
		private SoundManager soundManager;
		private InputManager inputManager;

		private MessageBoxDefinition def;

		private AnimationFloat contentsAlpha;
		private AnimationVector2 backgroundSize;

		private bool closing;
		/// <summary>
		/// Stays true from the end of the closing animations until the next Activate.
		/// </summary>
		public bool Closed
		{
			get;
			private set;
		}

		OnScreenInstruction selectInstruction = new OnScreenInstruction(Buttons.A, "OK");

		public MessageBox(Renderer renderer, SoundManager soundManager,
			InputManager inputManager, MessageBoxDefinition def)
		{
			this.renderer = renderer;
			this.soundManager = soundManager;
			this.inputManager = inputManager;
			this.def = def;
			// Added once per instance to the shared list. Close disables it, and Update re-enables
			// it on each call while the box is open.
			Game.OnScreenInstructions.Add(selectInstruction);
		}

		/// <summary>
		/// The contents stay invisible until the background is fully open at time 12, then fade in
		/// by 20. The hint is re-enabled on the first Update after this.
		/// </summary>
		public void Activate()
		{
			closing = false;
			Closed = false;
			contentsAlpha = new AnimationFloat(new ControlPoint<float>[] {
				new ControlPoint<float>(0.0f, 0, TransitionType.Lerp),
				new ControlPoint<float>(0.0f, 12, TransitionType.Lerp),
				new ControlPoint<float>(1.0f, 20, TransitionType.Lerp)
			});

			backgroundSize = new AnimationVector2(new ControlPoint<Vector2>[] {
				new ControlPoint<Vector2>(new Vector2(0.0f, 0.0f), 0, TransitionType.Lerp),
				new ControlPoint<Vector2>(new Vector2(1.0f, 0.05f), 0 + 6, TransitionType.Lerp),
				new ControlPoint<Vector2>(new Vector2(1.0f, 1.0f), 12, TransitionType.Lerp)
			});
		}

		public void Deactivate()
		{

		}

		/// <summary>
		/// The contents fade out by 5 while the background squashes to a strip by 6 and vanishes by
		/// 12.
		/// </summary>
		private void Close()
		{
			closing = true;

			selectInstruction.Enabled = false;

			contentsAlpha = new AnimationFloat(new ControlPoint<float>[] {
				new ControlPoint<float>(1.0f, 0, TransitionType.Lerp),
				new ControlPoint<float>(0.0f, 5, TransitionType.Lerp)
			});

			backgroundSize = new AnimationVector2(new ControlPoint<Vector2>[] {
				new ControlPoint<Vector2>(new Vector2(1.0f, 1.0f), 0, TransitionType.Lerp),
				new ControlPoint<Vector2>(new Vector2(1.0f, 0.05f), 0 + 6, TransitionType.Lerp),
				new ControlPoint<Vector2>(new Vector2(0.0f, 0.0f), 12, TransitionType.Lerp)
			});
		}

		public void Update()
		{
			contentsAlpha.Update();
			backgroundSize.Update();

			// Input is ignored while closing, so a second press cannot restart the close.
			if (closing)
			{
				if (contentsAlpha.Finished && backgroundSize.Finished)
				{
					Closed = true;
				}
			}
			else
			{
				selectInstruction.Enabled = true;

				if (inputManager.IsPressed(Buttons.B) ||
					inputManager.IsPressed(Buttons.A))
				{
					Close();
				}
			}
		}

		/// <summary>
		/// The title sits at a fixed left-top position and the message is centred at (640, 375).
		/// Both fade with contentsAlpha.
		/// </summary>
		public void Draw(String title, String message)
		{
			Microsoft.Xna.Framework.Color headingColour = new Microsoft.Xna.Framework.Color(Microsoft.Xna.Framework.Color.White, contentsAlpha.Value);
			Microsoft.Xna.Framework.Color shadowColour = new Microsoft.Xna.Framework.Color(Microsoft.Xna.Framework.Color.LightGray, contentsAlpha.Value * 0.75f);

			renderer.DrawTextBuffered(def.HeadingFont, title,
				new Vector2(480, 275), headingColour, HTextAlignment.Left, VTextAlignment.Top);

			renderer.DrawTextBuffered(def.TextFont, message,
				new Vector2(640, 375), headingColour, HTextAlignment.Centre,
				VTextAlignment.Centre);

			renderer.DrawBuffered(def.BackgroundRenderableObject, backgroundSize.Value, 0.0f, Game.ScreenCentre, 1, 
				Microsoft.Xna.Framework.Color.White);
		}
	}
}
