/*
 * Exception for an object name that could not be found; its message quotes the name, and the short
 * constructor passes a null inner exception.
 */
using System;

namespace NextWar
{
    public class MissingObjectException : Exception
    {
        public MissingObjectException(string objName, Exception innerException)
            : base("Object name '" + objName + "' was not found.",
            innerException)
        {
        }

        public MissingObjectException(string objName)
            : this(objName, null)
        {
        }
    }
}
