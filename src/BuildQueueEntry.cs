using System;

namespace NextWar
{
    /// <summary>
    /// A single item in a build queue that draws credits a little each tick until its cost is fully
    /// paid.
    /// </summary>
    public class BuildQueueEntry<T>
        where T : ConstructibleType
    {
        private decimal constructionCreditsDrawn;

        private readonly T type;

        // Link back to the factory, or whatever builds this
        private readonly IBuildable parent;

        public bool OnHold { get; set; }

        public float CompleteFrac { get; set; }

        public T Type { get { return type; } }

        public IBuildable Parent { get { return parent; } }

        public decimal CreditsUsedSoFar { get { return constructionCreditsDrawn; } }

        public decimal CreditDrawRate
        {
            get
            {
                // Cost spread over BuildTime seconds at 60 ticks a second; for example, a cost of
                // 600 with a BuildTime of 5 draws 2 credits per tick.
                return type.Cost / (decimal)(type.BuildTime * Game.FrameRate);
            }
        }

        public BuildQueueEntry(IBuildable parent, T type)
        {
            this.type = type;
            this.parent = parent;
        }

        public void Update(decimal creditDrawRateModifier)
        {
            // Completion is only ever set to exactly 1.0 below, so this exact float comparison
            // matches that assignment.
            if (CompleteFrac == 1.0f)
            {
                // Item completed - do nothing
                return;
            }

            if (OnHold)
            {
                return;
            }

            // Attempt to spend money to build this article
            decimal creditsRequired = this.CreditDrawRate * creditDrawRateModifier;

            // The remaining cost; when it is less than one tick's draw, the entry finishes and
            // pays only the remainder.
            decimal moneyRequired = type.Cost - CreditsUsedSoFar;

            if (moneyRequired < creditsRequired)
            {
                // Complete up the required amount
                this.CompleteFrac = 1.0f;

                // The final payment is not checked against the player's credits and is not added
                // to constructionCreditsDrawn.
                Game.SpendCredits(moneyRequired);

                return;
            }
            else
            {
                // If the player cannot afford this tick's draw, nothing is spent and progress
                // stalls without being put on hold.
                if (Game.MissionState.HumanPlayer.Credits >= creditsRequired)
                {
                    Game.SpendCredits(creditsRequired);

                    // Add the cost of the article to the amount of money
                    // drawn so far for this article
                    constructionCreditsDrawn += creditsRequired;

                    // Always increase by at most 1/Xth of the cost of the article created
                    float inc = 1.0f / GameMath.ToTicks(type.BuildTime);
                    // The modifier scales spending and progress by the same amount, so faster
                    // building costs proportionally more per tick.
                    this.CompleteFrac += inc * (float)creditDrawRateModifier;
                }
            }
        }
    }
}
