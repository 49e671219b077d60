/*
 * Holds a star system's changeable state, which here is only whether it is friendly.
 */
namespace NextWar
{
    public class StarSystemState
    {
        public bool IsFriendly
        { get; set; }
    }
}
