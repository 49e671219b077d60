using System;

namespace NextWar
{
    /// <summary>
    /// Holds the save event args object
    /// </summary>
    public class SaveEventArgs : EventArgs
    {
        #region public properties
        /// <summary>
        /// Slot requested by the user
        /// </summary>
        public int Index { get; set; }
        #endregion
    }
}
