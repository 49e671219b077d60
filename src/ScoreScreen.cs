/*
 * Plays the end-of-mission results sequence and then waits for the player to continue. Update runs
 * once per tick as a numbered stage machine. It darkens the screen, shrinks and regrows three
 * spinning boxes, slides the score table in and starts staggered count-up timers for each column.
 * It then autosaves and, from stage 30, raises OKEvent when A is pressed. Draw renders from the
 * same stage, positions and timers, but it also advances bonusIndex, bonusTimer and flashTimer for
 * the bonus reveal, so stage 26 only ends if Draw keeps being called. Reset must run before each
 * showing because it seeds the stage, scales and positions the other methods read.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace NextWar
{
    class ScoreScreen
    {
        /// <summary>
        /// Stage 0 adds one to darkness per Update until it reaches this value. Draw uses darkness
        /// * 255 / 100 as the overlay alpha, so the fade ends at 75 * 255 / 100 = 191 after 75
        /// ticks.
        /// </summary>
        const int DarkAmount = 75;
        /// <summary>
        /// Rightward speed used by SlideIn, in position units per second, converted to a per-tick
        /// step on each call.
        /// </summary>
        const float SlideInSpeed = 750f;
        /// <summary>
        /// Seconds each score column takes to count up; stage 25 waits this plus 0.3 s after the
        /// last column starts.
        /// </summary>
        const float ScoreCountUpTime = 3f;

        Renderer renderer;
        SoundManager soundManager;
        InputManager inputManager;

        /// <summary>
        /// timer marks when the current stage began. timer1 to timer7 are the start ticks of the
        /// seven column count-ups, set at the end of stages 18 to 24, and timer8 starts the total
        /// count-up. flashTimer starts a white flash in Draw, while bonusTimer and bonusIndex pace
        /// the bonus reveal.
        /// </summary>
        int stage, timer, timer1, timer2, timer3, timer4, timer5, timer6, timer7, timer8, flashTimer, bonusTimer, bonusIndex, darkness;
        /// <summary>
        /// Box scales shrink toward 1 and later grow again. Rotations are degrees kept within one
        /// turn. The Pos fields are x coordinates that SlideIn moves rightward from the negative
        /// starts set in Reset.
        /// </summary>
        float box1Rotation, box2Rotation, box3Rotation, box1Scale, box2Scale, box3Scale, lightPos, headingPos, textPos, line1Pos, line2Pos, line3Pos, heading2Pos;
        ScoreScreenDefinition def;
        OnScreenInstruction continueInstruction;

        public event System.EventHandler OKEvent;
        public void OnOK()
        {
            // OKEvent is invoked without a null check, so a handler must be subscribed before the
            // player can press A at stage 30, or the call throws NullReferenceException.
            OKEvent(this, null);
        }

        public ScoreScreen(Renderer renderer, SoundManager soundManager, InputManager inputManager, ScoreScreenDefinition def)
        {
            this.renderer = renderer;
            this.soundManager = soundManager;
            this.inputManager = inputManager;
            this.def = def;
            // The prompt starts disabled; Update enables it when the sequence reaches stage 30 and
            // disables it again once A is pressed.
            continueInstruction = new OnScreenInstruction() { Button = Buttons.A, Enabled = false, Text = "Continue" };
        }

        public void Reset()
        {
            // Puts the sequence back at stage 0 with no darkness. timer1 to timer8, bonusTimer and
            // bonusIndex are not cleared here because Update assigns each one on the stage change
            // before Draw first reads it.
            stage = 0;
            timer = Game.TickCount;
            darkness = 0;
            stage = 0;

            // Random starting angles give each showing a different box arrangement; scale 4 is the
            // size the boxes shrink from in stages 1 to 3.
            box1Rotation = Rand.GetFloat(0f, 360f);
            box1Scale = 4f;

            box2Rotation = Rand.GetFloat(0f, 360f);
            box2Scale = 4f;

            box3Rotation = Rand.GetFloat(0f, 360f);
            box3Scale = 4f;

            lightPos = -640f;
            // The heading starts left of zero by the full width of "Score" in its font. The column
            // headings and the second heading start 1280 units left, and SlideIn carries each one
            // right to its target.
            headingPos = -renderer.MeasureString(def.ScoreHeadingFont, "Score").X;
            textPos = -1280f;
            line1Pos = -def.Line1RenderableObject.Size.X / 2f;
            line2Pos = -def.Line2RenderableObject.Size.X / 2f;
            line3Pos = -def.Line3RenderableObject.Size.X / 2f;
            heading2Pos = -1280f;
            // With flashTimer at 0, Draw shows no flash as long as TickCount is already more than
            // the flash time past zero.
            flashTimer = 0;
        }

        /// <summary>
        /// Moves pos right by one tick's share of SlideInSpeed and snaps it to target when it
        /// reaches or passes it, playing the sound on that tick. The 0.1 tolerance check turns
        /// later calls into no-ops, so each slide plays its sound once. pos only ever increases, so
        /// a start already at or past target snaps on the first call. An element moves only while
        /// the current stage still calls SlideIn for it.
        /// </summary>
        void SlideIn(ref float pos, int target, SoundType soundToPlay)
        {
            if (Math.Abs(pos - target) < 0.1f) return;

            pos += GameMath.PerSecToPerTick(SlideInSpeed);

            if (pos >= target)
            {
                pos = target;
                soundManager.PlaySound(soundToPlay);
            }
        }

        public void Update()
        {
            // The boxes spin every tick at 45, 75 and -105 degrees per second. C# float % keeps
            // the sign of its left operand, so once box3Rotation goes negative it stays between
            // -360 and 0 instead of wrapping to a positive angle.
            box1Rotation += GameMath.PerSecToPerTick(45f);
            box2Rotation += GameMath.PerSecToPerTick(75f);
            box3Rotation -= GameMath.PerSecToPerTick(105f);
            box1Rotation %= 360f;
            box2Rotation %= 360f;
            box3Rotation %= 360f;
            switch (stage)
            {
                // This stage counts Updates rather than time, so the fade lasts DarkAmount ticks.
                // timer is restarted here because stage 1 measures from the end of the fade.
                case 0:
                    darkness++;
                    if (darkness >= DarkAmount)
                    {
                        stage++;
                        timer = Game.TickCount;
                        soundManager.PlaySound(def.InitialSound);
                    }
                    break;
                // Stages 1 to 3 start the three boxes shrinking 0.05 s apart at 10 units per
                // second, clamped at 1. From 4 this takes 0.3 s, so the 0.35 s hold in stage 3
                // lets box 3 settle.
                case 1:
                    box1Scale -= GameMath.PerSecToPerTick(10f);
                    box1Scale = Math.Max(box1Scale, 1f);
                    if (Game.TickCount - timer > GameMath.ToTicks(0.05f))
                    {
                        timer = Game.TickCount;
                        stage++;
                    }
                    break;
                case 2:
                    box1Scale -= GameMath.PerSecToPerTick(10f);
                    box2Scale -= GameMath.PerSecToPerTick(10f);
                    box1Scale = Math.Max(box1Scale, 1f);
                    box2Scale = Math.Max(box2Scale, 1f);
                    if (Game.TickCount - timer > GameMath.ToTicks(0.05f))
                    {
                        timer = Game.TickCount;
                        stage++;
                    }
                    break;
                case 3:
                    box1Scale -= GameMath.PerSecToPerTick(10f);
                    box2Scale -= GameMath.PerSecToPerTick(10f);
                    box3Scale -= GameMath.PerSecToPerTick(10f);
                    box1Scale = Math.Max(box1Scale, 1f);
                    box2Scale = Math.Max(box2Scale, 1f);
                    box3Scale = Math.Max(box3Scale, 1f);
                    if (Game.TickCount - timer > GameMath.ToTicks(0.35f))
                    {
                        timer = Game.TickCount;
                        stage++;
                    }
                    break;
                // Stages 4, 5, 7 and 8 push lightPos right at 7000 units per second; Draw shows
                // the victory or defeat caption during stages 5 to 7.
                case 4:
                    lightPos += GameMath.PerSecToPerTick(7000f);
                    if (Game.TickCount - timer > GameMath.ToTicks(0.125f))
                    {
                        timer = Game.TickCount;
                        stage++;
                    }
                    break;
                case 5:
                    lightPos += GameMath.PerSecToPerTick(7000f);
                    if (Game.TickCount - timer > GameMath.ToTicks(0.25f))
                    {
                        timer = Game.TickCount;
                        stage++;
                    }
                    break;
                // Holds the caption for 2 s, then resets lightPos to 0 for the second sweep.
                case 6:
                    if (Game.TickCount - timer > GameMath.ToTicks(2f))
                    {
                        lightPos = 0f;
                        timer = Game.TickCount;
                        stage++;
                    }
                    break;
                case 7:
                    lightPos += GameMath.PerSecToPerTick(7000f);
                    if (Game.TickCount - timer > GameMath.ToTicks(0.125f))
                    {
                        timer = Game.TickCount;
                        stage++;
                    }
                    break;
                case 8:
                    lightPos += GameMath.PerSecToPerTick(7000f);
                    if (Game.TickCount - timer > GameMath.ToTicks(0.125f))
                    {
                        timer = Game.TickCount;
                        stage++;
                    }
                    break;
                // Stages 9 to 11 grow the boxes at 7.5 per second with the same 0.05 s stagger and
                // no upper clamp; Draw stops drawing them once stage reaches 13.
                case 9:
                    box1Scale += GameMath.PerSecToPerTick(7.5f);
                    if (Game.TickCount - timer > GameMath.ToTicks(0.05f))
                    {
                        timer = Game.TickCount;
                        stage++;
                    }
                    break;
                case 10:
                    box1Scale += GameMath.PerSecToPerTick(7.5f);
                    box2Scale += GameMath.PerSecToPerTick(7.5f);
                    if (Game.TickCount - timer > GameMath.ToTicks(0.05f))
                    {
                        timer = Game.TickCount;
                        stage++;
                    }
                    break;
                case 11:
                    box1Scale += GameMath.PerSecToPerTick(7.5f);
                    box2Scale += GameMath.PerSecToPerTick(7.5f);
                    box3Scale += GameMath.PerSecToPerTick(7.5f);
                    if (Game.TickCount - timer > GameMath.ToTicks(0.35f))
                    {
                        timer = Game.TickCount;
                        stage++;
                    }
                    break;
                case 12:
                    if (Game.TickCount - timer > GameMath.ToTicks(0.2f))
                    {
                        stage++;
                        timer = Game.TickCount;
                    }
                    break;
                // Stages 13 to 17 add one sliding element every 0.25 s, and each element keeps
                // moving only while later stages still call SlideIn for it. textPos travels 1280
                // units, about 1.71 s at 750 per second, and is slid for about 0.25 + 1.25 + 0.3 =
                // 1.8 s across stages 16 to 18. heading2Pos gets about 1.25 + 0.3 + 0.3 = 1.85 s
                // across stages 17 to 19.
                case 13:
                    SlideIn(ref headingPos, 182, null);
                    if (Game.TickCount - timer > GameMath.ToTicks(0.25f))
                    {
                        timer = Game.TickCount;
                        stage++;
                    }
                    break;
                case 14:
                    SlideIn(ref headingPos, 182, null);
                    SlideIn(ref line1Pos, 640, def.BlipSound);
                    if (Game.TickCount - timer > GameMath.ToTicks(0.25f))
                    {
                        timer = Game.TickCount;
                        stage++;
                    }
                    break;
                case 15:
                    SlideIn(ref headingPos, 182, null);
                    SlideIn(ref line1Pos, 640, def.BlipSound);
                    SlideIn(ref line2Pos, 640, def.BlipSound);
                    if (Game.TickCount - timer > GameMath.ToTicks(0.25f))
                    {
                        timer = Game.TickCount;
                        stage++;
                    }
                    break;
                case 16:
                    SlideIn(ref headingPos, 182, null);
                    SlideIn(ref line1Pos, 640, def.BlipSound);
                    SlideIn(ref line2Pos, 640, def.BlipSound);
                    SlideIn(ref textPos, 0, null);
                    if (Game.TickCount - timer > GameMath.ToTicks(0.25f))
                    {
                        timer = Game.TickCount;
                        stage++;
                    }
                    break;
                case 17:
                    SlideIn(ref headingPos, 182, null);
                    SlideIn(ref line1Pos, 640, def.BlipSound);
                    SlideIn(ref line2Pos, 640, def.BlipSound);
                    SlideIn(ref textPos, 0, def.BlipSound);
                    SlideIn(ref heading2Pos, 0, def.BlipSound);
                    if (Game.TickCount - timer > GameMath.ToTicks(1.25f))
                    {
                        timer = Game.TickCount;
                        stage++;
                    }
                    break;
                case 18:
                    SlideIn(ref heading2Pos, 0, def.BlipSound);
                    SlideIn(ref textPos, 0, def.BlipSound);
                    if (Game.TickCount - timer > GameMath.ToTicks(0.3f))
                    {
                        // The score-count sound starts with the first column; timer1 is the tick
                        // Draw counts Towers Built from.
                        soundManager.PlaySound(def.ScoreCountSound);
                        timer = Game.TickCount;
                        timer1 = Game.TickCount;
                        stage++;
                    }
                    break;
                case 19:
                    SlideIn(ref heading2Pos, 0, def.BlipSound);
                    if (Game.TickCount - timer > GameMath.ToTicks(0.3f))
                    {
                        timer = Game.TickCount;
                        timer2 = Game.TickCount;
                        stage++;
                    }
                    break;
                // Stages 19 to 24 each wait 0.3 s and then start the next column by setting timer2
                // to timer7, so the seven columns begin in a 0.3 s cascade.
                case 20:
                    if (Game.TickCount - timer > GameMath.ToTicks(0.3f))
                    {
                        timer = Game.TickCount;
                        timer3 = Game.TickCount;
                        stage++;
                    }
                    break;
                case 21:
                    if (Game.TickCount - timer > GameMath.ToTicks(0.3f))
                    {
                        timer = Game.TickCount;
                        timer4 = Game.TickCount;
                        stage++;
                    }
                    break;
                case 22:
                    if (Game.TickCount - timer > GameMath.ToTicks(0.3f))
                    {
                        timer = Game.TickCount;
                        timer5 = Game.TickCount;
                        stage++;
                    }
                    break;
                case 23:
                    if (Game.TickCount - timer > GameMath.ToTicks(0.3f))
                    {
                        timer = Game.TickCount;
                        timer6 = Game.TickCount;
                        stage++;
                    }
                    break;
                case 24:
                    if (Game.TickCount - timer > GameMath.ToTicks(0.3f))
                    {
                        // timer is not restarted here because stage 25 measures from timer7, the
                        // start of the last column.
                        timer7 = Game.TickCount;
                        stage++;
                    }
                    break;
                case 25:
                    // Waits until the Score column has finished its 3 s count-up plus 0.3 s. Index
                    // 0 reveals All Towers at once, so its sound and flash play here if that bonus
                    // was earned; Draw reveals the later indices.
                    if (Game.TickCount - timer7 > GameMath.ToTicks(ScoreCountUpTime + 0.3f))
                    {
                        bonusTimer = Game.TickCount;
                        bonusIndex = 0;
                        if (Game.HasAllTowers())
                        {
                            flashTimer = Game.TickCount;
                            soundManager.PlaySound(def.BonusRevealSound);
                        }
                        stage++;
                    }
                    break;
                case 26:
                    // Draw, not Update, raises bonusIndex every 0.4 s, so this stage ends only
                    // after Draw has stepped past all four bonuses.
                    if (bonusIndex >= 4)
                    {
                        timer = Game.TickCount;
                        stage++;
                    }
                    break;
                case 27:
                    // Slides in the line under the bonus rows, then after 0.75 s flashes and plays
                    // the total reveal sound. Draw shows the total multiplier from stage 28.
                    SlideIn(ref line3Pos, 352, def.BlipSound);
                    if (Game.TickCount - timer > GameMath.ToTicks(0.75f))
                    {
                        flashTimer = Game.TickCount;
                        soundManager.PlaySound(def.TotalRevealSound);
                        timer = Game.TickCount;
                        stage++;
                    }
                    break;
                case 28:
                    // After 0.4 s, timer8 starts the 1.5 s grand-total count-up that Draw shows
                    // from stage 29.
                    if (Game.TickCount - timer > GameMath.ToTicks(0.4f))
                    {
                        timer8 = Game.TickCount;
                        timer = Game.TickCount;
                        stage++;
                    }
                    break;
                case 29:
                    // The 1.5 s wait matches the total's count-up time, so the save and the
                    // continue prompt follow it. This block runs once, because no case handles
                    // stage 30 and the stage stops there.
                    if (Game.TickCount - timer > GameMath.ToTicks(1.5f))
                    {
                        stage++;
                        continueInstruction.Enabled = true;

                        SaveGame save = new SaveGame();
                        save.LastMission = Game.LastMission;
                        save.PlayTime = Game.PlayTime;
                        save.Timestamp = DateTime.Now;
                        save.CampaignState = Game.CampaignState;
                        Game.SaveToFile(inputManager, save, 0, null);
                    }
                    break;
            }

            // The stage stays at 30, so from then on every Update runs the prompt and checks A,
            // and each press raises OKEvent.
            if (stage >= 30)
            {
                continueInstruction.Update();

                if (inputManager.IsPressed(Buttons.A))
                {
                    continueInstruction.Enabled = false;
                    OnOK();
                }
            }
        }

        /// <summary>
        /// victory only picks the caption shown in stages 5 to 7 and decides whether the autosave
        /// line appears at stage 30. Draw also changes bonusIndex, bonusTimer and flashTimer and
        /// plays sounds during the bonus reveal.
        /// </summary>
        public void Draw(bool victory)
        {
            string str;
            if (victory)
            {
                str = "Victory!";
            }
            else
            {
                str = "Defeat!";
            }

            Vector2 scale = new Vector2(Game.WindowWidth, Game.WindowHeight);
            const float FlashTime = 0.075f;
            // Outside the flash window the overlay is black with alpha darkness * 255 / 100,
            // reaching 191 at darkness 75. Within 0.075 s of flashTimer it is white with alpha
            // rising from 0 toward 1 (about 0.5 halfway through). It then snaps back to the dark
            // overlay.
            if (Game.TickCount - flashTimer > GameMath.ToTicks(FlashTime))
            {
                renderer.DrawBuffered(def.FillRenderableObject, scale, 0, Game.ScreenCentre, 10, new Color(0, 0, 0, darkness * 255 / 100));
            }
            else
            {
                float flashAmount = (float)(Game.TickCount - flashTimer) / (float)GameMath.ToTicks(FlashTime);
                renderer.DrawBuffered(def.FillRenderableObject, scale, 0, Game.ScreenCentre, 10, new Color(1f, 1f, 1f, flashAmount));
            }

            // The scale factors 0.98, 1.02 and 1 keep the three box outlines apart even when their
            // scales are equal, as after stage 3 clamps all three at 1.
            if (stage < 13)
            {
                renderer.DrawBuffered(def.PostGameScreenRenderableObject, box1Scale * 0.98f, box1Rotation, Game.ScreenCentre, 2);
                renderer.DrawBuffered(def.PostGameScreenRenderableObject, box2Scale * 1.02f, box2Rotation, Game.ScreenCentre, 2);
                renderer.DrawBuffered(def.PostGameScreenRenderableObject, box3Scale * 1f, box3Rotation, Game.ScreenCentre, 2);
            }

            if (stage >= 5 && stage <= 7)
            {
                renderer.DrawTextBuffered(def.VictoryTextFont, str, Game.ScreenCentre, Color.White, HTextAlignment.Centre, VTextAlignment.Centre, 1);
            }

            // From stage 13 the table is drawn every frame. The column headings are offset by
            // textPos so they slide together. The number row uses fixed x values from 160 to 1120
            // in steps of 160, which line up with the headings once textPos reaches 0.
            if (stage >= 13)
            {
                renderer.DrawTextBuffered(def.ScoreHeadingFont, "Score", new Vector2(headingPos, 96f), Color.White, HTextAlignment.Centre, VTextAlignment.Centre, 1);
                renderer.DrawBuffered(def.Line1RenderableObject, 1f, 0f, new Vector2(line1Pos, 143f), 0);
                renderer.DrawBuffered(def.Line2RenderableObject, 1f, 0f, new Vector2(line2Pos, 213f), 0);

                renderer.DrawTextBuffered(def.ScoreSmallHeadingFont, "Towers\nBuilt", new Vector2(textPos + 160f, 180f), Color.White, HTextAlignment.Centre, VTextAlignment.Centre, 1);
                renderer.DrawTextBuffered(def.ScoreSmallHeadingFont, "Towers\nSold", new Vector2(textPos + 320f, 180f), Color.White, HTextAlignment.Centre, VTextAlignment.Centre, 1);
                renderer.DrawTextBuffered(def.ScoreSmallHeadingFont, "Credits\nCollected", new Vector2(textPos + 480f, 180f), Color.White, HTextAlignment.Centre, VTextAlignment.Centre, 1);
                renderer.DrawTextBuffered(def.ScoreSmallHeadingFont, "Credits\nSpent", new Vector2(textPos + 640f, 180f), Color.White, HTextAlignment.Centre, VTextAlignment.Centre, 1);
                renderer.DrawTextBuffered(def.ScoreSmallHeadingFont, "Units\nDestroyed", new Vector2(textPos + 800f, 180f), Color.White, HTextAlignment.Centre, VTextAlignment.Centre, 1);
                renderer.DrawTextBuffered(def.ScoreSmallHeadingFont, "Time\nTaken", new Vector2(textPos + 960f, 180f), Color.White, HTextAlignment.Centre, VTextAlignment.Centre, 1);
                renderer.DrawTextBuffered(def.ScoreSmallHeadingFont, "Score", new Vector2(textPos + 1120f, 180f), Color.White, HTextAlignment.Centre, VTextAlignment.Centre, 1);

                if (stage > 18)
                {
                    // Each column's fraction i is the ticks elapsed since its start timer over
                    // three seconds of ticks, clamped at 1, and the value is drawn rounded with no
                    // decimals. For example, 1.5 s after timer1, i is 0.5.
                    decimal i = Math.Min((decimal)(Game.TickCount - timer1) / GameMath.ToTicks(ScoreCountUpTime), 1m);
                    decimal value = GameMath.Lerp(0, Game.MissionState.TowersBuilt, i);
                    renderer.DrawTextBuffered(def.ScoreLargeFont, value.ToString("F0"), new Vector2(160f, 253f), Color.White, HTextAlignment.Centre, VTextAlignment.Centre, 1);
                }

                if (stage > 19)
                {
                    decimal i = Math.Min((decimal)(Game.TickCount - timer2) / GameMath.ToTicks(ScoreCountUpTime), 1m);
                    decimal value = GameMath.Lerp(0, Game.MissionState.TowersSold, i);
                    renderer.DrawTextBuffered(def.ScoreLargeFont, value.ToString("F0"), new Vector2(320f, 253f), Color.White, HTextAlignment.Centre, VTextAlignment.Centre, 1);
                }

                if (stage > 20)
                {
                    decimal i = Math.Min((decimal)(Game.TickCount - timer3) / GameMath.ToTicks(ScoreCountUpTime), 1m);
                    decimal credits = GameMath.Lerp(0, Game.MissionState.CreditsCollected, i);
                    renderer.DrawTextBuffered(def.ScoreMediumFont, credits.ToString("F0"), new Vector2(480f, 253f), Color.White, HTextAlignment.Centre, VTextAlignment.Centre, 1);
                }

                if (stage > 21)
                {
                    decimal i = Math.Min((decimal)(Game.TickCount - timer4) / GameMath.ToTicks(ScoreCountUpTime), 1m);
                    decimal credits = GameMath.Lerp(0, Game.MissionState.CreditsSpent, i);
                    renderer.DrawTextBuffered(def.ScoreMediumFont, credits.ToString("F0"), new Vector2(640f, 253f), Color.White, HTextAlignment.Centre, VTextAlignment.Centre, 1);
                }

                if (stage > 22)
                {
                    decimal i = Math.Min((decimal)(Game.TickCount - timer5) / GameMath.ToTicks(ScoreCountUpTime), 1m);
                    decimal value = GameMath.Lerp(0, Game.MissionState.UnitsDestroyed, i);
                    renderer.DrawTextBuffered(def.ScoreLargeFont, value.ToString("F0"), new Vector2(800f, 253f), Color.White, HTextAlignment.Centre, VTextAlignment.Centre, 1);
                }

                if (stage > 23)
                {
                    // The time column uses float and TimeSpan instead of decimal. Whether to show
                    // hours is decided from the final TimeTaken, not the interpolated value, so
                    // the format stays fixed during the count. For a 1:05:00 mission the text
                    // counts up from 0:00:00.
                    float i = Math.Min((float)(Game.TickCount - timer6) / GameMath.ToTicks(ScoreCountUpTime), 1f);
                    float lerpAmount = 0;
                    TimeSpan timeTaken = TimeSpan.FromMilliseconds(GameMath.Lerp(lerpAmount, (float)Game.MissionState.TimeTaken.TotalMilliseconds, i));
                    string hours = "";
                    if (Game.MissionState.TimeTaken.Hours != 0)
                    {
                        hours = timeTaken.Hours + ":";
                    }
                    string time = hours + timeTaken.Minutes.ToString("D2") + ":" + timeTaken.Seconds.ToString("D2");
                    renderer.DrawTextBuffered(def.ScoreMediumFont, time, new Vector2(960f, 253f), Color.White, HTextAlignment.Centre, VTextAlignment.Centre, 1);
                }

                if (stage > 24)
                {
                    decimal i = Math.Min((decimal)(Game.TickCount - timer7) / GameMath.ToTicks(ScoreCountUpTime), 1m);
                    // CalculateScore is called on every frame; this column counts from timer7.
                    decimal value = GameMath.Lerp(0, Game.CalculateScore(), i);
                    renderer.DrawTextBuffered(def.ScoreSmallFont, value.ToString("F0"), new Vector2(1120f, 253f), Color.White, HTextAlignment.Centre, VTextAlignment.Centre, 1);
                }

                // The multiplier is rebuilt from 1 on every frame from the bonuses revealed so
                // far, so it never compounds across frames.
                decimal bonus = 1m;

                if (stage >= 26)
                {
                    // Each bonus that is both earned and revealed takes a 36-unit row starting at
                    // y 480, so unearned bonuses leave no gap. With all four bonuses, the
                    // multiplier is 1.5 * 1.5 * 1.2 * 1.2 = 3.24.
                    float bonusY = 480f;
                    if (bonusIndex >= 0 && Game.HasAllTowers())
                    {
                        renderer.DrawTextBuffered(def.BonusFont, "All Towers", new Vector2(207f, bonusY), Color.White, HTextAlignment.Left, VTextAlignment.Top, 1);
                        renderer.DrawTextBuffered(def.BonusFont, "x 1.5", new Vector2(421f, bonusY), Color.White, HTextAlignment.Left, VTextAlignment.Top, 1);
                        bonusY += 36f;
                        bonus *= 1.5m;
                    }

                    if (bonusIndex >= 1 && Game.HasAllUpgrades())
                    {
                        renderer.DrawTextBuffered(def.BonusFont, "All Upgrades", new Vector2(207f, bonusY), Color.White, HTextAlignment.Left, VTextAlignment.Top, 1);
                        renderer.DrawTextBuffered(def.BonusFont, "x 1.5", new Vector2(421f, bonusY), Color.White, HTextAlignment.Left, VTextAlignment.Top, 1);
                        bonusY += 36f;
                        bonus *= 1.5m;
                    }

                    if (bonusIndex >= 2 && Game.MissionState.NoDamage)
                    {
                        renderer.DrawTextBuffered(def.BonusFont, "No Damage", new Vector2(207f, bonusY), Color.White, HTextAlignment.Left, VTextAlignment.Top, 1);
                        renderer.DrawTextBuffered(def.BonusFont, "x 1.2", new Vector2(421f, bonusY), Color.White, HTextAlignment.Left, VTextAlignment.Top, 1);
                        bonusY += 36f;
                        bonus *= 1.2m;
                    }

                    if (bonusIndex >= 3 && Game.MissionState.NoRepairs)
                    {
                        renderer.DrawTextBuffered(def.BonusFont, "No Repairs", new Vector2(207f, bonusY), Color.White, HTextAlignment.Left, VTextAlignment.Top, 1);
                        renderer.DrawTextBuffered(def.BonusFont, "x 1.2", new Vector2(421f, bonusY), Color.White, HTextAlignment.Left, VTextAlignment.Top, 1);
                        bonusY += 36f;
                        bonus *= 1.2m;
                    }

                    // Every 0.4 s the reveal advances one index. The do-while skips indices whose
                    // bonus was not earned, so only earned bonuses cost a 0.4 s step. If only No
                    // Repairs was earned, one step runs 1, 2, 3 in a single pass and plays its
                    // sound at once. Index 3 never sets mod and no case handles 4 or more, so the
                    // loop always ends and bonusIndex keeps growing every 0.4 s.
                    if (Game.TickCount - bonusTimer > GameMath.ToTicks(0.4f))
                    {
                        bonusTimer = Game.TickCount;
                        bonusIndex++;
                        bool mod;
                        do
                        {
                            mod = false;
                            switch (bonusIndex)
                            {
                                case 1:
                                    if (!Game.HasAllUpgrades())
                                    {
                                        bonusIndex++;
                                        mod = true;
                                    }
                                    else
                                    {
                                        soundManager.PlaySound(def.BonusRevealSound);
                                        flashTimer = Game.TickCount;
                                    }
                                    break;
                                case 2:
                                    if (!Game.MissionState.NoDamage)
                                    {
                                        bonusIndex++;
                                        mod = true;
                                    }
                                    else
                                    {
                                        soundManager.PlaySound(def.BonusRevealSound);
                                        flashTimer = Game.TickCount;
                                    }
                                    break;
                                case 3:
                                    if (!Game.MissionState.NoRepairs)
                                    {
                                        bonusIndex++;
                                    }
                                    else
                                    {
                                        soundManager.PlaySound(def.BonusRevealSound);
                                        flashTimer = Game.TickCount;
                                    }

                                    break;
                            }

                        } while (mod);
                    }

                    // The divider sits 4 units above where the next row would go. With two
                    // bonuses, bonusY is 480 + 72 = 552, so the line is at 548 and the Total row
                    // at 564.
                    bonusY -= 4f;
                    renderer.DrawBuffered(def.Line3RenderableObject, 1f, 0f, new Vector2(line3Pos, bonusY), 0);

                    if (stage >= 28)
                    {
                        bonusY += 16f;
                        renderer.DrawTextBuffered(def.BonusFont, "Total:", new Vector2(207f, bonusY), Color.White, HTextAlignment.Left, VTextAlignment.Top, 1);
                        // F02 prints two decimals, such as x 2.25 for two 1.5 bonuses.
                        renderer.DrawTextBuffered(def.BonusFont, "x " + bonus.ToString("F02"), new Vector2(421f, bonusY), Color.White, HTextAlignment.Left, VTextAlignment.Top, 1);
                    }

                    if (stage >= 29)
                    {
                        // The grand total counts up over 1.5 s from timer8 toward CalculateScore()
                        // times the multiplier and is drawn rounded to a whole number.
                        decimal i = Math.Min((decimal)(Game.TickCount - timer8) / GameMath.ToTicks(1.5f), 1m);
                        decimal total = GameMath.Lerp(0, Game.CalculateScore() * bonus, i);
                        renderer.DrawTextBuffered(def.TotalScoreFont, total.ToString("F0"), new Vector2(937f, 495f), Color.White, HTextAlignment.Centre, VTextAlignment.Centre, 1);
                    }

                    if (stage >= 30)
                    {
                        // The autosave message appears only for a victorious campaign mission,
                        // while Update saves at stage 30 without checking either condition.
                        if (Game.MissionState.IsCampaignMission)
                        {
                            if (victory)
                            {
                                renderer.DrawTextBuffered(def.BonusFont, "Campaign progress autosaved.", new Vector2(640f, 650f), Color.White, HTextAlignment.Centre, VTextAlignment.Centre, 1);
                            }
                        }
                        continueInstruction.Draw(renderer, new Vector2(1111f, 650f), new Vector2(20f, 0), HTextAlignment.Left);
                    }
                }

                // These two subheadings are drawn from stage 13 but start 1280 units left through
                // heading2Pos. They reach their places only as stages 17 to 19 slide heading2Pos
                // to 0.
                renderer.DrawTextBuffered(def.ScoreSubHeadingFont, "Bonus", new Vector2(heading2Pos + 223f, 388f), Color.White, HTextAlignment.Centre, VTextAlignment.Centre, 1);
                renderer.DrawTextBuffered(def.ScoreSubHeadingFont, "Total Score:", new Vector2(heading2Pos + 807f, 388f), Color.White, HTextAlignment.Centre, VTextAlignment.Centre, 1);
            }
        }
    }
}
