/*
 * Contracts for animated types, positioned world objects, buildable structures and named
 * definitions.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace NextWar
{
    interface IAnimatableType
    {
        AnimationSettings Animation { get; set; }
    }

    public interface IWorldEntity
    {
        Vector2 Position         { get; set; }
        float   Rotation         { get; set; }
    }

    /// <summary>
    /// Every buildable is also an IWorldEntity, so it carries Position and Rotation. BuildableType
    /// and HealthFrac are read-only, while the other properties can be set by any holder of the
    /// interface.
    /// </summary>
    public interface IBuildable : IWorldEntity
    {
        RenderableObject            DefaultRenderableObject     { get; set; }
        BuildableType               BuildableType               { get; }
        CommandSet                  CommandSet                  { get; set; }

        bool                        IsSelected                  { get; set; }
        decimal                     Health                      { get; set; }
        float                       HealthFrac                  { get; }

        List<BuildQueueEntry<UnitType>>     UnitBuildQueue      { get; set;}
        List<BuildQueueEntry<UpgradeType>>  UpgradeBuildQueue   { get; set;}

        List<UpgradeType>                   UpgradeList         { get; set; }

        void Stop();
        bool IsDead();
        decimal CalculateCreditDraw();
        void Damage(decimal damage, decimal shieldBypassFrac);
        bool IsMouseHover();
        bool HasUpgrade(UpgradeType t);
    }

    /// <summary>
    /// Requires only a settable Name.
    /// </summary>
    public interface INamedDefinition
    { 
        string Name { get; set; }
    }
}
