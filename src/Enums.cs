/*
 * Named value sets for game flow, menu modes, map tiles and edges, shaders, paths, command actions
 * and campaign star systems.
 */
using System;

namespace NextWar
{
    public enum StorageDeviceSelectorEventResponse
    {
        None,
        Prompt,
        Force
    }

    enum GameState
    {
        PreInitialLoad,
        InitialLoad,
        StartScreen,
        MainMenuLoad,
        MainMenu,
        MissionLoad,
        InGame,
        InGameMenu,
        ScoreScreen
    }

    enum CommandMenuStatus
    {
        None,
        SelectTile,
        SelectObject
    }

    public enum TileTypes
    {
        Walkable,
        Unwalkable,
        Path
    }

    /// <summary>
    /// The values are distinct powers of two, so edges combine with bitwise OR; for example
    /// Vertical | CornerTop gives 9, and None is 0, the empty set.
    /// </summary>
    [Flags]
    public enum EdgeTypes
    {
        None = 0,
        Vertical = 1,
        Horizontal = 2,
        Diagonal = 4,
        CornerTop = 8,
        CornerBottom = 16
    }

    public enum ShaderTypes
    {
        Regular,
        Monochrome,
        MonochromeAdditive,
        Displacement
    }

    public enum PathTypes
    {
        /// <summary>
        /// None is 0, the default for an unset field, and it is followed by sixteen lettered paths.
        /// </summary>
        None,
        PathA,
        PathB,
        PathC,
        PathD,
        PathE,
        PathF,
        PathG,
        PathH,
        PathI,
        PathJ,
        PathK,
        PathL,
        PathM,
        PathN,
        PathO,
        PathP
    }

    public enum CommandAction
    {
        Stop,
        Upgrade,
        Upgrade_Interest,
        BuildStructure,
        Sell,
        Repair,
        SendWave
    }

    public enum StarSystem
    {
        Rigel7,
        Capella,
        Arcturus,
        Vega,
        Hyperion,
        TauCeti,
        Procyon,
        EpsilonEridani,
        AlphaCentauri,
        Sol,
        Prometheus,
        /// <summary>
        /// Count follows the eleven systems, so its value is 11 and it works as a loop bound or
        /// array size; new systems must go before it.
        /// </summary>
        Count
    }
}
