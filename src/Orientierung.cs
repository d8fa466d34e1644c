using Ixlavio.Common.Basis;
using System.ComponentModel;

namespace Ixlavio.Common.Geometrie
{
    /// <summary>
    /// Orientierung von Vektoren bzw Punkten
    /// </summary>
    [TypeConverter(typeof(EnumBeschreibungTypKonverter))]
    public enum Orientierung
    {
        /// <summary>
        /// Links
        /// </summary>
        [Description("Links")]
        Links = 1,

        /// <summary>
        /// Rechts
        /// </summary>
        [Description("Rechts")]
        Rechts = 2,

        /// <summary>
        /// Kollinear
        /// </summary>
        [Description("Kollinear")]
        Kollinear = 3,
        /// <summary>
        /// Keine
        /// </summary>
        [Description("Keine")]
        Keine = 999,
    }
}
