/*
 * Value type holding six integer user settings, with equality that compares them member by member.
 */
using System;

namespace NextWar
{
    public struct Options : IEquatable<Options>
    {
        public int MusicVolume { get; set; }
        public int SFXVolume { get; set; }
        public int CameraSensitivity { get; set; }
        public int Brightness { get; set; }
        public int Contrast { get; set; }
        public int RenderScale { get; set; }

        /// <summary>
        /// True only when all six settings match.
        /// </summary>
        public bool Equals(Options o)
        {
            return
                MusicVolume == o.MusicVolume &&
                SFXVolume == o.SFXVolume &&
                CameraSensitivity == o.CameraSensitivity &&
                Brightness == o.Brightness &&
                Contrast == o.Contrast &&
                RenderScale == o.RenderScale;
        }
    }
}
