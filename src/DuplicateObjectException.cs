/*
 * Exception for an object name that is already in use; its message quotes the name, and the
 * one-argument constructor passes a null inner exception.
 */
using System;

namespace NextWar
{
    public class DuplicateObjectException : Exception
    {
        public DuplicateObjectException(string objName, Exception innerException)
            : base("A duplicate object name '" + objName + "' was found. All objects must have unique names.", 
            innerException)
        {
        }

        public DuplicateObjectException(string objName)
            : this(objName, null)
        {
        }
    }
}
