using System;

namespace NextWar
{
    /// <summary>
    /// Holds the resume event args
    /// </summary>
    public class ResumeEventArgs : EventArgs
    {
        
    }
}
