/*
 * Tests PunktS: comparison within a coordinate tolerance, ordering by axis, arithmetic, distances,
 * rounding, the list helpers and the equidistant-point functions. Equality, hash code and
 * CompareTo are checked together so that points within tolerance act as one in a HashSet and in
 * Distinct.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static Ixlavio.Common.Geometrie.Tests.TestHilfe;

namespace Ixlavio.Common.Geometrie.Tests
{
    public class PunktSTests
    {
        [Fact]
        public void Vergleich_InnerhalbDerToleranz()
        {
            var a = new PunktS(1, 2, 3);
            // A difference of 0.0004 in X is within tolerance. a and b are therefore equal,
            // compare as 0 and share a hash code.
            var b = new PunktS(1.0004, 2, 3);
            var c = new PunktS(2, 0, 0);

            Assert.True(a == b);
            Assert.False(a != b);
            Assert.True(a.Equals(b));
            Assert.True(a.Equals((object)b));
            Assert.True(a != c);
            Assert.Equal(0, a.CompareTo(b));
            Assert.True(a < c);
            Assert.True(c > a);
            Assert.Equal(a.GetHashCode(), b.GetHashCode());
            // 1.0001 and 1.0002 hash alike and are stored once. A PunktS instance also serves as
            // the equality comparer for Distinct.
            Assert.Equal(2, new HashSet<PunktS> { new PunktS(1.0001, 2), new PunktS(1.0002, 2), new PunktS(3, 2) }.Count);
            Assert.Equal(2, new[] { a, b, c }.Distinct(new PunktS()).Count());
        }

        [Fact]
        public void Vergleich_ToleranzGrenzeUndNull()
        {
            PunktS leer = null;
            var p = new PunktS(0, 0);

            // A difference of 0.001 is already outside the tolerance.
            Assert.True(p != new PunktS(0.001, 0));
            Assert.True(leer == null);
            Assert.False(leer != null);
            Assert.False(p == null);
            Assert.True(null != p);
            // The comparer form treats two nulls as equal and a point against null as unequal.
            Assert.True(new PunktS().Equals(null, null));
            Assert.False(new PunktS().Equals(p, null));
        }

        [Theory]
        [InlineData(1, 0, 0, 0, 5, 0, 1)]
        [InlineData(0, 5, 0, 1, 0, 0, -1)]
        [InlineData(0, 5, 0, 0, 1, 0, 1)]
        [InlineData(0, 0, 5, 0, 0, 1, 1)]
        [InlineData(1.0005, 0, 0, 1, 5, 0, -1)]
        [InlineData(0, 5, 0, 0, 0, 7, 1)]
        public void CompareTo_NachAchsen(double x1, double y1, double z1, double x2, double y2, double z2, int erwartet)
        {
            // Ordering goes X first, then Y, then Z, each axis within tolerance. X values of
            // 1.0005 and 1 count as equal, so Y decides, and a larger Y outweighs a larger Z.
            Assert.Equal(erwartet, new PunktS(x1, y1, z1).CompareTo(new PunktS(x2, y2, z2)));
        }

        [Fact]
        public void Arithmetik()
        {
            var p1 = new PunktS(1, 2, 3);
            var p2 = new PunktS(4, 6, 8);

            // Scalar operators apply to every coordinate, for example (1,2,3) + 1 = (2,3,4) and
            // (4,6,8) / 2 = (2,3,4).
            GleichePunkte(new[]
                {
                    new PunktS(5, 8, 11), new PunktS(3, 4, 5), new PunktS(2, 3, 4),
                    new PunktS(0, 1, 2), new PunktS(2, 4, 6), new PunktS(2, 3, 4)
                },
                new[] { p1 + p2, p2 - p1, p1 + 1, p1 - 1, p1 * 2, p2 / 2 });
        }

        [Fact]
        public void Masse()
        {
            // The distance is three-dimensional: √(1 + 4 + 4) = 3.
            Assert.Equal(3, new PunktS(0, 0, 0).AbstandZu(new PunktS(1, 2, 2)), 9);
            Assert.Equal(5, new PunktS(3, 4, 0).Betrag(), 9);
            Assert.Equal(4, P(3, 4).AbstandZuLinie(P(0, 0), P(10, 0)), 9);
            Assert.True(P(3, 4).LotFussPunktAufLinie(P(0, 0), P(10, 0)) == P(3, 0));
            // (2,0) lies exactly on the circle of radius 2 and still counts as inside.
            Assert.True(P(1, 1).IstImKreis(P(0, 0), 2));
            Assert.True(P(2, 0).IstImKreis(P(0, 0), 2));
            Assert.False(P(2, 2).IstImKreis(P(0, 0), 2));
        }

        [Theory]
        [InlineData(5, 0, true)]
        [InlineData(5, 1, false)]
        [InlineData(11, 0, false)]
        [InlineData(-1, 0, false)]
        public void AufLinie_NurAufDerStrecke(double x, double y, bool erwartet)
        {
            // Only points on the segment itself count, not points on its extension past either
            // end.
            Assert.Equal(erwartet, P(x, y).AufLinie(P(0, 0), P(10, 0)));
        }

        [Fact]
        public void Runden()
        {
            // Without an argument Round uses three decimals: −0.0006 becomes −0.001 and 2.0004
            // becomes 2.
            var n = new PunktS(1.23456, 2.71828, 0.5).Round(2);
            var t = new PunktS(1.23456, 2.0004, -0.0006).Round();

            Assert.Equal(new[] { 1.23, 2.72, 0.5 }, new[] { n.X, n.Y, n.Z });
            Assert.Equal(new[] { 1.235, 2.0, -0.001 }, new[] { t.X, t.Y, t.Z });
        }

        [Fact]
        public void PunktListen()
        {
            PunktS a = P(0, 0), b = P(1, 0), c = P(1, 1), d = P(0, 1);
            var liste = new List<PunktS> { a, b, c, d };

            Assert.True(liste.MittelPunkt() == new PunktS(0.5, 0.5, 0));
            // An empty list gives null, not the origin.
            Assert.Null(new List<PunktS>().MittelPunkt());
            // Shared points come out in the first list's order, b before c.
            GleichePunkte(new[] { b, c }, liste.GemeinsamePunkteMit(new List<PunktS> { P(5, 5), c, b }));
            // The closing repeat of a is dropped, and the list restarts at c.
            GleichePunkte(new[] { c, d, a, b }, new List<PunktS> { a, b, c, d, a }.OrdneNachNeuemStartPunktUm(c));
            // The given point is subtracted from each point: (1,1) → (0,0) and (3,2) → (2,1).
            GleichePunkte(new[] { P(0, 0), P(2, 1) }, new List<PunktS> { P(1, 1), P(3, 2) }.VerschiebePunkteLinear(P(1, 1)));
        }

        [Fact]
        public void PunktListen_UmlaufAmListenende()
        {
            PunktS a = P(0, 0), b = P(1, 0), c = P(1, 1), d = P(0, 1);
            var liste = new List<PunktS> { a, b, c };

            // The shared points come out as d, a, reading the ring from its end across to its
            // start.
            GleichePunkte(new[] { d, a }, new List<PunktS> { a, b, c, d }.GemeinsamePunkteMit(new List<PunktS> { a, P(5, 5), d }));
            // Neighbours wrap around the list ends: the point before a is c, and the point after c
            // is a.
            GleichePunkte(new[] { a, c, b, b, c, a }, new[]
            {
                liste.NachbarVor(b), liste.NachbarVor(a), liste.NachbarVor(c),
                liste.NachbarNach(a), liste.NachbarNach(b), liste.NachbarNach(c)
            });
        }

        [Fact]
        public void OrdneNachNeuemStartPunktUm_FremderPunkt_Wirft()
        {
            var punkte = new List<PunktS> { new PunktS(0, 0), new PunktS(1, 0), new PunktS(1, 1) };

            var ausnahme = Assert.Throws<Exception>(() => punkte.OrdneNachNeuemStartPunktUm(new PunktS(5, 5)));

            // The message must be exactly PolygonS.PunktIstNichtImPolygonEnthalten.
            Assert.Equal(PolygonS.PunktIstNichtImPolygonEnthalten, ausnahme.Message);
        }

        [Fact]
        public void AequidistantePunkte()
        {
            // With count n, the step is the length divided by n − 1. The points run from the first
            // step up to the end point and leave out the start. So 0→3 with 4 gives 1, 2, 3, and
            // 0→1 in Z with 3 gives 0.5 and 1.
            GleichePunkte(new[] { new PunktS(1, 0, 0), new PunktS(2, 0, 0), new PunktS(3, 0, 0) },
                OperationenPunktS.AequidistanePunkteZwischen(new PunktS(0, 0, 0), new PunktS(3, 0, 0), 4));
            GleichePunkte(new[] { new PunktS(0, 0, 0.5), new PunktS(0, 0, 1) },
                PunktS.GetAequidistanePunkte(new PunktS(0, 0, 0), new PunktS(0, 0, 1), 3));
            GleichePunkte(new[] { P(0, 2), P(0, 4) }, new LinieS(P(0, 0), P(0, 4)).AequidistanePunkte(3));
            // A count of 1 gives null in all three forms.
            Assert.Null(OperationenPunktS.AequidistanePunkteZwischen(P(0, 0), P(1, 0), 1));
            Assert.Null(PunktS.GetAequidistanePunkte(P(0, 0), P(1, 0), 1));
            Assert.Null(new LinieS(P(0, 0), P(1, 0)).AequidistanePunkte(1));
        }

        [Fact]
        public void AequidistanterPunktAufLinie()
        {
            // (1.5,0) is the point on y = 0 equally far from (0,2) and (4,0): √(2.25 + 4) = 2.5,
            // and 4 − 1.5 = 2.5.
            Assert.True(OperationenPunktS.GetAequidistantPunktAufLinie(P(0, 2), P(4, 0), P(0, 0), P(10, 0)) == P(1.5, 0));
        }

        [Fact]
        public void AequidistanterPunktAufLinie_Sonderfaelle()
        {
            // Null comes back for a line with both ends at (1,1). It also comes back when the two
            // points' perpendicular bisector, here y = 2 for (1,1) and (1,3), runs parallel to the
            // line.
            Assert.Null(OperationenPunktS.GetAequidistantPunktAufLinie(P(0, 2), P(4, 0), P(1, 1), P(1, 1)));
            Assert.Null(OperationenPunktS.GetAequidistantPunktAufLinie(P(1, 1), P(1, 3), P(0, 0), P(4, 0)));
            // Two equal points give their foot point on the line, (3,0). On the line x = 0, the
            // points (1,0) and (1,2) meet at (0,1).
            Assert.True(OperationenPunktS.GetAequidistantPunktAufLinie(P(3, 5), P(3, 5), P(0, 0), P(4, 0)) == P(3, 0));
            Assert.True(OperationenPunktS.GetAequidistantPunktAufLinie(P(1, 0), P(1, 2), P(0, 0), P(0, 4)) == P(0, 1));
        }
    }
}
