/*
 * Builds the fixed table of unit type definitions that the loader stores in its unitTypes field.
 * It is a single method that creates thirteen UnitType objects with object initializers and
 * assigns them as one array. The array replaces whatever unitTypes held before. Each entry carries
 * movement figures, health, an optional shield, death effects named by string, a renderable name,
 * a command set name and a colour animation. Effects, renderables and command sets are given only
 * by name here, so those names must match entries defined elsewhere. Nothing is loaded from
 * content, so changing a unit means editing its literal values here.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace NextWar
{
	public partial class Game : Microsoft.Xna.Framework.Game
	{
		private partial class Loader
		{
			/// <summary>
			/// Fills unitTypes in one assignment and reads no other state. Entries share most
			/// values. Every entry uses the command set "EmptyCommandSet", a 64 by 64 size, a
			/// BuildTime of 1, a Cost of 10, a DeathDamage of 100, a TurnRate of 750, and an
			/// Acceleration and Braking of 200. They differ in Speed, which is 100 for the Boxy
			/// types, 150 for the Spinners and Companion Square, and 200 for the Speedy types and
			/// Mega. They also differ in health, shield, immunity and rotation. When a field is
			/// added to UnitType, each of the thirteen initializers has to be checked, because none
			/// of them shares a template.
			/// </summary>
			private void InitUnitTypes()
			{
				// Name is distinct across all thirteen entries, but DisplayName and
				// DefaultRenderableObjectName are not. The last three entries, Cine_Enemy2,
				// Cine_Enemy3 and Cine_Enemy4, reuse the display and renderable names of Spinner
				// 1, Spinner 2 and Companion Square. They differ from those types in Name and in
				// much larger health: 1000 health with a 3000 shield, and 5000 health with no
				// shield. The Spinner 3 entry also shows how shield and health split a total. It
				// has a MaxHealth of 0.5 plus a shield MaxHealth of 0.5, which equals the 0.25
				// plus 0.75 of Spinner 1 and the 0.85 plus 0.15 of Speedy 3.
				this.unitTypes = new[]
				{
					new UnitType
					{
						// Description passes an array of trait lines to string.Concat, which adds
						// no separator between them. Every piece except the last therefore ends in
						// "\n". For Mega, the pieces join to "- Fast\n- Shielded\n- EMP Immune",
						// which puts the traits on three lines. The text is kept in step with the
						// data only by hand. "- EMP Immune" appears only where Immune is true
						// (Boxy 2 and Mega), and "- Shielded" appears only where a Shield block is
						// set. Entries without a Shield block leave that property at the default
						// from UnitType. The colour animation on every entry blends from full
						// green to half-intensity green.
						DisplayName = "Spinner 1",
						Description = string.Concat(new[]
						{
							"- Shielded"
						}),
						DeathFXList = new FXList
						{
							SoundNameList = new List<string>(),
							ParticleEmitterNameList = new List<string>
							{
								"SpinnerDeathRing",
								"EnemyDeathDebris",
								"EnemyDeathDistortRing"
							}
						},
						Speed = 150f,
						TurnRate = 750f,
						Acceleration = 200f,
						Braking = 200f,
						DeathDamage = 100m,
						Shield = new ShieldType
						{
							MaxHealth = 0.75m,
							RechargeRate = 0.05m,
							DamageWaitTime = 5f,
							RadiusMult = 1.5f,
							Colour = new Color(0, 192, 255, 192),
							HitColour = new Color(0, 255, 255, 255),
							HitColourFadeTime = 0.5f
						},
						CommandSetName = "EmptyCommandSet",
						MaxHealth = 0.25m,
						DefaultRenderableObjectName = "Spinner1",
						Size = new Vector2
						{
							X = 64f,
							Y = 64f
						},
						Animation = new AnimationSettings
						{
							RotateAnimate = true,
							RotationRate = 360f,
							ColourAnimate = true,
							StartColour = new Color(0f, 1f, 0f, 1f),
							EndColour = new Color(0f, 0.5f, 0f, 1f),
							BlendType = BlendType.Multiplicative,
							BlendTime = 0.5f,
							BlendDelay = 2f,
							AnimationCycleType = ColourAnimationCycleType.Full
						},
						Name = "Spinner1",
						BuildTime = 1f,
						Cost = 10m
					},
					new UnitType
					{
						DisplayName = "Spinner 2",
						Description = string.Concat(new[]
						{
							"- Shielded"
						}),
						DeathFXList = new FXList
						{
							SoundNameList = new List<string>(),
							ParticleEmitterNameList = new List<string>
							{
								"SpinnerDeathRing",
								"EnemyDeathDebris",
								"EnemyDeathDistortRing"
							}
						},
						Speed = 150f,
						TurnRate = 750f,
						Acceleration = 200f,
						Braking = 200f,
						DeathDamage = 100m,
						Shield = new ShieldType
						{
							MaxHealth = 0.75m,
							RechargeRate = 0.05m,
							DamageWaitTime = 5f,
							RadiusMult = 1.5f,
							Colour = new Color(0, 192, 255, 192),
							HitColour = new Color(0, 255, 255, 255),
							HitColourFadeTime = 0.5f
						},
						CommandSetName = "EmptyCommandSet",
						MaxHealth = 0.25m,
						DefaultRenderableObjectName = "Spinner2",			
						Size = new Vector2
						{
							X = 64f,
							Y = 64f
						},
						Animation = new AnimationSettings
						{
							RotateAnimate = true,
							RotationRate = 360f,
							ColourAnimate = true,
							StartColour = new Color(0f, 1f, 0f, 1f),
							EndColour = new Color(0f, 0.5f, 0f, 1f),
							BlendType = BlendType.Multiplicative,
							BlendTime = 0.5f,
							BlendDelay = 2f,
							AnimationCycleType = ColourAnimationCycleType.Full
						},
						Name = "Spinner2",
						BuildTime = 1f,
						Cost = 10m
					},
					new UnitType
					{
						DisplayName = "Spinner 3",
						Description = string.Concat(new[]
						{
							"- Shielded"
						}),
						DeathFXList = new FXList
						{
							SoundNameList = new List<string>(),
							ParticleEmitterNameList = new List<string>
							{
								"SpinnerDeathRing",
								"EnemyDeathDebris",
								"EnemyDeathDistortRing"
							}
						},
						Speed = 150f,
						TurnRate = 750f,
						Acceleration = 200f,
						Braking = 200f,
						DeathDamage = 100m,
						Shield = new ShieldType
						{
							MaxHealth = 0.5m,
							RechargeRate = 0.05m,
							DamageWaitTime = 5f,
							RadiusMult = 1.5f,
							Colour = new Color(0, 192, 255, 192),
							HitColour = new Color(0, 255, 255, 255),
							HitColourFadeTime = 0.5f
						},
						CommandSetName = "EmptyCommandSet",
						MaxHealth = 0.5m,
						DefaultRenderableObjectName = "Spinner3",
						Size = new Vector2
						{
							X = 64f,
							Y = 64f
						},
						Animation = new AnimationSettings
						{
							RotateAnimate = true,
							RotationRate = 180f,
							ColourAnimate = true,
							StartColour = new Color(0f, 1f, 0f, 1f),
							EndColour = new Color(0f, 0.5f, 0f, 1f),
							BlendType = BlendType.Multiplicative,
							BlendTime = 0.5f,
							BlendDelay = 2f,
							AnimationCycleType = ColourAnimationCycleType.Full
						},
						Name = "Spinner3",
						BuildTime = 1f,
						Cost = 10m
					},
					new UnitType
					{
						DisplayName = "Companion Square",
						Description = string.Concat(new[]
						{
							""
						}),
						DeathFXList = new FXList
						{
							SoundNameList = new List<string>(),
							ParticleEmitterNameList = new List<string>
							{
								"EnemyDeathDebris",
								"EnemyDeathDistortRing"
							}
						},
						Speed = 150f,
						TurnRate = 750f,
						Acceleration = 200f,
						Braking = 200f,
						DeathDamage = 100m,
						CommandSetName = "EmptyCommandSet",
						MaxHealth = 1m,
						DefaultRenderableObjectName = "CompanionSquare",
						Size = new Vector2
						{
							X = 64f,
							Y = 64f
						},
						Animation = new AnimationSettings
						{
							RotateAnimate = false,
							ColourAnimate = true,
							StartColour = new Color(0f, 1f, 0f, 1f),
							EndColour = new Color(0f, 0.5f, 0f, 1f),
							BlendType = BlendType.Multiplicative,
							BlendTime = 0.5f,
							BlendDelay = 2f,
							AnimationCycleType = ColourAnimationCycleType.Full
						},
						Name = "CompanionSquare",
						BuildTime = 1f,
						Cost = 10m
					},
					new UnitType
					{
						DisplayName = "Boxy 1",
						Description = string.Concat(new[]
						{
							""
						}),
						DeathFXList = new FXList
						{
							SoundNameList = new List<string>(),
							ParticleEmitterNameList = new List<string>
							{
								"EnemyDeathDebris",
								"EnemyDeathDistortRing"
							}
						},
						Speed = 100f,
						TurnRate = 750f,
						Acceleration = 200f,
						Braking = 200f,
						DeathDamage = 100m,
						CommandSetName = "EmptyCommandSet",
						MaxHealth = 1.5m,
						DefaultRenderableObjectName = "Boxy1",
						Size = new Vector2
						{
							X = 64f,
							Y = 64f
						},
						Animation = new AnimationSettings
						{
							RotateAnimate = false,
							ColourAnimate = true,
							StartColour = new Color(0f, 1f, 0f, 1f),
							EndColour = new Color(0f, 0.5f, 0f, 1f),
							BlendType = BlendType.Multiplicative,
							BlendTime = 0.5f,
							BlendDelay = 2f,
							AnimationCycleType = ColourAnimationCycleType.Full
						},
						Name = "Boxy1",
						BuildTime = 1f,
						Cost = 10m
					},
					new UnitType
					{
						DisplayName = "Boxy 2",
						Description = string.Concat(new[]
						{
							"- EMP Immune"
						}),
						Immune = true,
						DeathFXList = new FXList
						{
							SoundNameList = new List<string>(),
							ParticleEmitterNameList = new List<string>
							{
								"EnemyDeathDebris",
								"EnemyDeathDistortRing"
							}
						},
						Speed = 100f,
						TurnRate = 750f,
						Acceleration = 200f,
						Braking = 200f,
						DeathDamage = 100m,
						CommandSetName = "EmptyCommandSet",
						MaxHealth = 1.5m,
						DefaultRenderableObjectName = "Boxy2",
						Size = new Vector2
						{
							X = 64f,
							Y = 64f
						},
						Animation = new AnimationSettings
						{
							RotateAnimate = false,
							ColourAnimate = true,
							StartColour = new Color(0f, 1f, 0f, 1f),
							EndColour = new Color(0f, 0.5f, 0f, 1f),
							BlendType = BlendType.Multiplicative,
							BlendTime = 0.5f,
							BlendDelay = 2f,
							AnimationCycleType = ColourAnimationCycleType.Full
						},
						Name = "Boxy2",
						BuildTime = 1f,
						Cost = 10m
					},
					new UnitType
					{
						DisplayName = "Speedy 1",
						Description = string.Concat(new[]
						{
							"- Fast"
						}),
						DeathFXList = new FXList
						{
							SoundNameList = new List<string>(),
							ParticleEmitterNameList = new List<string>
							{
								"EnemyDeathDebris",
								"EnemyDeathDistortRing"
							}
						},
						Speed = 200f,
						TurnRate = 750f,
						Acceleration = 200f,
						Braking = 200f,
						DeathDamage = 100m,
						CommandSetName = "EmptyCommandSet",
						MaxHealth = 0.75m,
						DefaultRenderableObjectName = "Speedy1",
						Size = new Vector2
						{
							X = 64f,
							Y = 64f
						},
						Animation = new AnimationSettings
						{
							RotateAnimate = false,
							ColourAnimate = true,
							StartColour = new Color(0f, 1f, 0f, 1f),
							EndColour = new Color(0f, 0.5f, 0f, 1f),
							BlendType = BlendType.Multiplicative,
							BlendTime = 0.5f,
							BlendDelay = 2f,
							AnimationCycleType = ColourAnimationCycleType.Full
						},
						Name = "Speedy1",
						BuildTime = 1f,
						Cost = 10m
					},
					new UnitType
					{
						DisplayName = "Speedy 2",
						Description = string.Concat(new[]
						{
							"- Fast"
						}),
						DeathFXList = new FXList
						{
							SoundNameList = new List<string>(),
							ParticleEmitterNameList = new List<string>
							{
								"EnemyDeathDebris",
								"EnemyDeathDistortRing"
							}
						},
						Speed = 200f,
						TurnRate = 750f,
						Acceleration = 200f,
						Braking = 200f,
						DeathDamage = 100m,
						CommandSetName = "EmptyCommandSet",
						MaxHealth = 0.85m,
						DefaultRenderableObjectName = "Speedy2",
						Size = new Vector2
						{
							X = 64f,
							Y = 64f
						},
						Animation = new AnimationSettings
						{
							RotateAnimate = false,
							ColourAnimate = true,
							StartColour = new Color(0f, 1f, 0f, 1f),
							EndColour = new Color(0f, 0.5f, 0f, 1f),
							BlendType = BlendType.Multiplicative,
							BlendTime = 0.5f,
							BlendDelay = 2f,
							AnimationCycleType = ColourAnimationCycleType.Full
						},
						Name = "Speedy2",
						BuildTime = 1f,
						Cost = 10m
					},
					new UnitType
					{
						DisplayName = "Speedy 3",
						Description = string.Concat(new[]
						{
							"- Fast\n",
							"- Shielded"
						}),
						DeathFXList = new FXList
						{
							SoundNameList = new List<string>(),
							ParticleEmitterNameList = new List<string>
							{
								"EnemyDeathDebris",
								"EnemyDeathDistortRing"
							}
						},
						Speed = 200f,
						TurnRate = 750f,
						Acceleration = 200f,
						Braking = 200f,
						DeathDamage = 100m,
						Shield = new ShieldType
						{
							MaxHealth = 0.15m,
							RechargeRate = 0.05m,
							DamageWaitTime = 5f,
							RadiusMult = 1.2f,
							Colour = new Color(0, 192, 255, 192),
							HitColour = new Color(0, 255, 255, 255),
							HitColourFadeTime = 0.5f
						},
						CommandSetName = "EmptyCommandSet",
						MaxHealth = 0.85m,
						DefaultRenderableObjectName = "Speedy3",
						Size = new Vector2
						{
							X = 64f,
							Y = 64f
						},
						Animation = new AnimationSettings
						{
							RotateAnimate = false,
							ColourAnimate = true,
							StartColour = new Color(0f, 1f, 0f, 1f),
							EndColour = new Color(0f, 0.5f, 0f, 1f),
							BlendType = BlendType.Multiplicative,
							BlendTime = 0.5f,
							BlendDelay = 2f,
							AnimationCycleType = ColourAnimationCycleType.Full
						},
						Name = "Speedy3",
						BuildTime = 1f,
						Cost = 10m
					},
					new UnitType
					{
						DisplayName = "Mega",
						Description = string.Concat(new[]
						{
							"- Fast\n",
							"- Shielded\n",
							"- EMP Immune"
						}),
						Immune = true,
						DeathFXList = new FXList
						{
							SoundNameList = new List<string>(),
							ParticleEmitterNameList = new List<string>
							{
								"EnemyDeathDebris",
								"EnemyDeathDistortRing"
							}
						},
						Speed = 200f,
						TurnRate = 750f,
						Acceleration = 200f,
						Braking = 200f,
						DeathDamage = 100m,
						Shield = new ShieldType
						{
							MaxHealth = 1m,
							RechargeRate = 0.05m,
							DamageWaitTime = 5f,
							RadiusMult = 1.2f,
							Colour = new Color(0, 192, 255, 192),
							HitColour = new Color(0, 255, 255, 255),
							HitColourFadeTime = 0.5f
						},
						CommandSetName = "EmptyCommandSet",
						MaxHealth = 1m,
						DefaultRenderableObjectName = "Mega",
						Size = new Vector2
						{
							X = 64f,
							Y = 64f
						},
						Animation = new AnimationSettings
						{
							RotateAnimate = false,
							ColourAnimate = true,
							StartColour = new Color(0f, 1f, 0f, 1f),
							EndColour = new Color(0f, 0.5f, 0f, 1f),
							BlendType = BlendType.Multiplicative,
							BlendTime = 0.5f,
							BlendDelay = 2f,
							AnimationCycleType = ColourAnimationCycleType.Full
						},
						Name = "Mega",
						BuildTime = 1f,
						Cost = 10m
					},
					new UnitType
					{
						DisplayName = "Spinner 1",
						Description = string.Concat(new[]
						{
							"- Shielded"
						}),
						DeathFXList = new FXList
						{
							SoundNameList = new List<string>(),
							ParticleEmitterNameList = new List<string>
							{
								"SpinnerDeathRing",
								"EnemyDeathDebris",
								"EnemyDeathDistortRing"
							}
						},
						Speed = 150f,
						TurnRate = 750f,
						Acceleration = 200f,
						Braking = 200f,
						DeathDamage = 100m,
						Shield = new ShieldType
						{
							MaxHealth = 3000m,
							RechargeRate = 0.05m,
							DamageWaitTime = 5f,
							RadiusMult = 1.5f,
							Colour = new Color(0, 192, 255, 192),
							HitColour = new Color(0, 255, 255, 255),
							HitColourFadeTime = 0.5f
						},
						CommandSetName = "EmptyCommandSet",
						MaxHealth = 1000m,
						DefaultRenderableObjectName = "Spinner1",
						Size = new Vector2
						{
							X = 64f,
							Y = 64f
						},
						Animation = new AnimationSettings
						{
							RotateAnimate = true,
							RotationRate = 360f,
							ColourAnimate = true,
							StartColour = new Color(0f, 1f, 0f, 1f),
							EndColour = new Color(0f, 0.5f, 0f, 1f),
							BlendType = BlendType.Multiplicative,
							BlendTime = 0.5f,
							BlendDelay = 2f,
							AnimationCycleType = ColourAnimationCycleType.Full
						},
						Name = "Cine_Enemy2",
						BuildTime = 1f,
						Cost = 10m
					},
					new UnitType
					{
						DisplayName = "Spinner 2",
						Description = string.Concat(new[]
						{
							"- Shielded"
						}),
						DeathFXList = new FXList
						{
							SoundNameList = new List<string>(),
							ParticleEmitterNameList = new List<string>
							{
								"SpinnerDeathRing",
								"EnemyDeathDebris",
								"EnemyDeathDistortRing"
							}
						},
						Speed = 150f,
						TurnRate = 750f,
						Acceleration = 200f,
						Braking = 200f,
						DeathDamage = 100m,
						Shield = new ShieldType
						{
							MaxHealth = 3000m,
							RechargeRate = 0.05m,
							DamageWaitTime = 5f,
							RadiusMult = 1.5f,
							Colour = new Color(0, 192, 255, 192),
							HitColour = new Color(0, 255, 255, 255),
							HitColourFadeTime = 0.5f
						},
						CommandSetName = "EmptyCommandSet",
						MaxHealth = 1000m,
						DefaultRenderableObjectName = "Spinner2",
						Size = new Vector2
						{
							X = 64f,
							Y = 64f
						},
						Animation = new AnimationSettings
						{
							RotateAnimate = true,
							RotationRate = 360f,
							ColourAnimate = true,
							StartColour = new Color(0f, 1f, 0f, 1f),
							EndColour = new Color(0f, 0.5f, 0f, 1f),
							BlendType = BlendType.Multiplicative,
							BlendTime = 0.5f,
							BlendDelay = 2f,
							AnimationCycleType = ColourAnimationCycleType.Full
						},
						Name = "Cine_Enemy3",
						BuildTime = 1f,
						Cost = 10m
					},
					new UnitType
					{
						DisplayName = "Companion Square",
						Description = string.Concat(new[]
						{
							""
						}),
						DeathFXList = new FXList
						{
							SoundNameList = new List<string>(),
							ParticleEmitterNameList = new List<string>
							{
								"EnemyDeathDebris",
								"EnemyDeathDistortRing"
							}
						},
						Speed = 150f,
						TurnRate = 750f,
						Acceleration = 200f,
						Braking = 200f,
						DeathDamage = 100m,
						CommandSetName = "EmptyCommandSet",
						MaxHealth = 5000m,
						DefaultRenderableObjectName = "CompanionSquare",
						Size = new Vector2
						{
							X = 64f,
							Y = 64f
						},
						Animation = new AnimationSettings
						{
							RotateAnimate = false,
							ColourAnimate = true,
							StartColour = new Color(0f, 1f, 0f, 1f),
							EndColour = new Color(0f, 0.5f, 0f, 1f),
							BlendType = BlendType.Multiplicative,
							BlendTime = 0.5f,
							BlendDelay = 2f,
							AnimationCycleType = ColourAnimationCycleType.Full
						},
						Name = "Cine_Enemy4",
						BuildTime = 1f,
						Cost = 10m
					}
				};
			}
		}
	}
}
