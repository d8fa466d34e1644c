using Ixlavio.Common.Basis;
using System.ComponentModel;

namespace Ixlavio.Common.Geometrie
{
    /// <summary>
    /// Richtung von Komponenten, bzw Punkten im Vergleich zu anderen Komponenten bzw. Punkten
    /// </summary>

    [TypeConverter(typeof(EnumBeschreibungTypKonverter))]
    public enum Richtung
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
        /// Oben
        /// </summary>
        [Description("Oben")]
        Oben = 3,
        /// <summary>
        /// Unten
        /// </summary>
        [Description("Unten")]
        Unten = 4,
        /// <summary>
        /// Keine
        /// </summary>
        [Description("Keine")]
        Keine = 999,
    }
}
