/*
 * Checks, through TypeDescriptor, that Orientierung and Richtung round-trip between values and
 * their display text. It also checks that unknown text fails with the same exception type that a
 * plain EnumConverter throws.
 */
using System.ComponentModel;
using Ixlavio.Common.Basis;
using Xunit;

namespace Ixlavio.Common.Geometrie.Tests
{
    public class EnumTests
    {
        [Fact]
        public void BeschreibungHinUndZurueck()
        {
            var orientierung = TypeDescriptor.GetConverter(typeof(Orientierung));
            var richtung = TypeDescriptor.GetConverter(typeof(Richtung));

            Assert.IsType<EnumBeschreibungTypKonverter>(orientierung);
            Assert.Equal("Kollinear", orientierung.ConvertToString(Orientierung.Kollinear));
            Assert.Equal(Orientierung.Rechts, orientierung.ConvertFromString("Rechts"));
            Assert.Equal("Links", richtung.ConvertToString(Richtung.Links));
            Assert.Equal(Richtung.Keine, richtung.ConvertFromString("Keine"));
        }

        [Fact]
        public void UnbekannterTextScheitertWieEnumConverter()
        {
            var konverter = TypeDescriptor.GetConverter(typeof(Orientierung));
            // The expected exception type is taken from EnumConverter itself rather than written
            // out. The test therefore follows whatever the base converter throws for text that
            // names no member.
            var erwartet = Record.Exception(() => new EnumConverter(typeof(Orientierung)).ConvertFromString("Schraeg"));

            var ausnahme = Record.Exception(() => konverter.ConvertFromString("Schraeg"));

            Assert.NotNull(erwartet);
            Assert.IsType(erwartet.GetType(), ausnahme);
        }
    }
}
