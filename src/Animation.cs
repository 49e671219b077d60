/*
 * Animates an entity's rotation and colour over game ticks. AnimationSettings holds the values in
 * seconds and degrees. AnimationManager converts them to ticks once, in its constructor, and picks
 * a random starting rotation and colour phase. Its Update must run once per tick: it spins the
 * rotation and moves a colour timer through a blend between the start and end colours. In sweep
 * mode, a wave spreading from the map origin restarts each entity's blend as it reaches that
 * entity. The constructor reads the map size and sweep values from Game.MissionState, so a mission
 * must be loaded before any manager is built.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NextWar
{
    public class AnimationSettings
    {
        public bool RotateAnimate { get; set; }
        public float RotationRate { get; set; }

        public bool ColourAnimate { get; set; }
        public Color StartColour { get; set; }
        public Color EndColour { get; set; }
        public BlendType BlendType { get; set; }

        public float BlendTime { get; set; }
        public float BlendDelay { get; set; }
        public ColourAnimationCycleType AnimationCycleType { get; set; }
        public bool Sweep { get; set; }
    }

    class AnimationManager
    {
        AnimationSettings settings;

        float rotation;
        Color colour;

        int colourAnimateTimer;
        float rotateRate;

        int sweepDelay;
        Vector2 mapSize;

        int blendTime;
        int blendDelay;
        
        public float CurrentRotation
        {
            get
            {
                return rotation;
            }
        }

        public Color CurrentColour
        {
            get
            {
                return colour;
            }
        }

        public AnimationManager(AnimationSettings settings)
        {
            this.settings = settings;

            if (settings.RotateAnimate)
                rotation = Rand.GetFloat(0, 360);
            else
                rotation = 0;

            blendTime = GameMath.ToTicks(settings.BlendTime);

            if (settings.ColourAnimate)
            {
                if (settings.AnimationCycleType == ColourAnimationCycleType.Full)
                {
                    // A full cycle blends there and back, so its phase is picked over two blend
                    // lengths. This keeps neighbouring entities out of step.
                    colourAnimateTimer = Rand.Get(0, blendTime * 2);
                }
                else
                {
                    colourAnimateTimer = Rand.Get(0, blendTime);
                }
            }
            
            rotateRate = GameMath.PerSecToPerTick(settings.RotationRate);

            mapSize = new Vector2(Game.MissionState.Map.Type.Width, Game.MissionState.Map.Type.Height) * Game.GameData.MapTileSize;
            sweepDelay = GameMath.ToTicks(Game.MissionState.Map.Type.SweepDelay);
            // The sweep period is never shorter than the time a wave needs to cross the map
            // diagonal. For example, a diagonal of 1000 at a speed of 100 gives 10 seconds, so one
            // sweep reaches the far corner before the next begins.
            sweepDelay = Math.Max(sweepDelay, GameMath.ToTicks(mapSize.Length() / Game.MissionState.Map.Type.SweepSpeed));

            blendDelay = GameMath.ToTicks(settings.BlendDelay);
        }

        public void Update(Vector2 position)
        {
            if (settings.RotateAnimate)
            {
                rotation += rotateRate;
                // Keeps the angle below 360. With a negative rate, C# remainder keeps the sign, so
                // the angle can go below zero.
                rotation %= 360;
            }

            if (settings.ColourAnimate)
            {
                if (settings.Sweep)
                {
                    // The tick offset at which the wave reaches this position. With sweepDelay 600
                    // and time 120, the timer resets on ticks 120, 720 and so on.
                    int time = GameMath.ToTicks(position.Length() / Game.MissionState.Map.Type.SweepSpeed);
                    if (Game.TickCount % sweepDelay == time)
                    {
                        colourAnimateTimer = 0;
                    }
                }

                if (settings.AnimationCycleType == ColourAnimationCycleType.Full)
                {
                    // The period is: blend forward, blend back, then hold for blendDelay. With
                    // blendTime 60 and delay 30, the period is 150. A timer of 90 gives (90/60)-1
                    // = 0.5, halfway back to the start colour.
                    colourAnimateTimer %= (blendTime * 2) + blendDelay;
                    if (colourAnimateTimer < blendTime)
                    {
                        colour = GameMath.Lerp(
                            settings.StartColour,
                            settings.EndColour,
                            colourAnimateTimer / (float)blendTime
                            );
                    }
                    else if (colourAnimateTimer < (blendTime * 2))
                    {
                        colour = GameMath.Lerp(
                            settings.EndColour,
                            settings.StartColour,
                            (colourAnimateTimer / (float)blendTime) - 1
                            );
                    }
                    else if (colourAnimateTimer < (blendTime * 2) + blendDelay)
                    {
                        // Cancels the increment below, so in sweep mode the timer parks in the
                        // hold phase until the next wave resets it to zero.
                        if (settings.Sweep)
                            colourAnimateTimer--;
                    }
                }
                else
                {
                    colourAnimateTimer %= blendTime + blendDelay;
                    if (colourAnimateTimer < blendTime)
                    {
                        colour = GameMath.Lerp(
                            settings.StartColour,
                            settings.EndColour,
                            colourAnimateTimer / (float)blendTime
                            );
                    }
                    else if (colourAnimateTimer < blendTime + blendDelay)
                    {
                        // Same parking as in the full cycle: the colour stays at its last value
                        // until the sweep restarts the blend.
                        if (settings.Sweep)
                            colourAnimateTimer--;
                    }
                }

                // Advanced after the phase checks, so a reset to zero is first drawn at the start
                // colour.
                colourAnimateTimer++;
            }
        }
    }
}
