using System;

namespace NextWar
{
    /// <summary>
    /// Holds the surrender event args
    /// </summary>
    public class SurrenderEventArgs : EventArgs
    {
        
    }
}
