/*
 * Tests LinieS equality with its point tolerance, its vector helpers for a 3-4-5 line, and its
 * relations to points and other lines. Points are built with the P and GleichePunkte helpers from
 * TestHilfe.
 */
using Xunit;
using static Ixlavio.Common.Geometrie.Tests.TestHilfe;

namespace Ixlavio.Common.Geometrie.Tests
{
    public class LinieSTests
    {
        [Fact]
        public void Gleichheit()
        {
            var l1 = new LinieS(P(0, 0), P(1, 1));
            // The end point differs by 0.0005, which the point tolerance absorbs. Direction does
            // count, so the reversed line compares unequal, and both operators handle a null side.
            var l2 = new LinieS(P(0, 0), P(1.0005, 1));
            var umgekehrt = new LinieS(P(1, 1), P(0, 0));
            LinieS leer = null;

            Assert.True(l1 == l2);
            Assert.True(l1.Equals((object)l2));
            Assert.True(l1 != umgekehrt);
            Assert.False(l1 == null);
            Assert.True(leer == null);
            Assert.False(leer != null);
        }

        [Fact]
        public void Vektoren()
        {
            var linie = new LinieS(P(1, 1), P(4, 5));

            Assert.Equal(5, linie.Betrag(), 9);
            // For (1,1)→(4,5) the vector is (3,4) with length 5 and unit vector (0.6,0.8). The
            // left normal is (-0.8,0.6) and the right normal is (0.8,-0.6). Distance 10 along the
            // line gives (1,1)+10·(0.6,0.8) = (7,9). Distance 5 to the left of the start gives
            // (1,1)+5·(-0.8,0.6) = (-3,4). The midpoint is (2.5,3).
            GleichePunkte(new[] { P(3, 4), P(0.6, 0.8), P(-0.8, 0.6), P(0.8, -0.6), P(7, 9), P(-3, 4), P(2.5, 3) },
                new[]
                {
                    linie.OrtsVektor(), linie.EinheitsVektor(), linie.GetOrthogonalLinks(), linie.GetOrthogonalRechts(),
                    linie.PunktInAbstand(10), linie.PunktOrthogonalLinksInAbstand(5), linie.MittelPunkt()
                });
            // A zero-length line must give (0,0,0) as its unit vector. Z takes part in the length:
            // (0,3,4)/5 = (0,0.6,0.8).
            Assert.True(new LinieS(P(2, 2), P(2, 2)).EinheitsVektor() == new PunktS(0, 0, 0));
            Assert.True(new LinieS(new PunktS(1, 1, 1), new PunktS(1, 4, 5)).EinheitsVektor() == new PunktS(0, 0.6, 0.8));
        }

        [Fact]
        public void Beziehungen()
        {
            var linie = new LinieS(P(0, 0), P(4, 4));

            // The diagonals of the square [0,4]² cross each other. The vertical segment at x = 5
            // stops at y = 3 and never reaches the line y = x.
            Assert.True(linie.SchneidenSich(new LinieS(P(0, 4), P(4, 0))));
            Assert.False(linie.SchneidenSich(new LinieS(P(5, 0), P(5, 3))));
            Assert.True(linie.Beinhaltet(P(1, 1)));
            Assert.False(linie.Beinhaltet(P(5, 5)));
            Assert.Equal(2, new LinieS(P(0, 0), P(4, 0)).AbstandZu(P(2, 2)), 9);
            // The foot of the perpendicular from (0,2) onto y = x lies at (1,1).
            Assert.True(linie.LotFussPunkt(P(0, 2)) == P(1, 1));
        }
    }
}
