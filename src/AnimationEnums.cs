/*
 * Enumerations that choose text alignment, blend mode, keyframe transition style and colour cycle
 * length for drawing and animation.
 */
using System;

namespace NextWar
{
    public enum VTextAlignment
    {
        Centre,
        Top,
        Bottom
    }

    public enum HTextAlignment
    {
        Centre,
        Left,
        Right
    }

    public enum BlendType
    {
        Additive,
        Multiplicative,
    }

    public enum TransitionType
    {
        None,
        Lerp
    }

    public enum ColourAnimationCycleType
    {
        Full,
        Half
    }
}
