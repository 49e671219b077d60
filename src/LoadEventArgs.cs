using System;

namespace NextWar
{
    /// <summary>
    /// Holds the load event args object
    /// </summary>
    public class LoadEventArgs : EventArgs
    {
        #region public properties
        /// <summary>
        /// Slot requested by the user
        /// </summary>
        public int Index { get; set; }
        #endregion
    }
}
