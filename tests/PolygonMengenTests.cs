/*
 * Tests the set operations on PolygonS: intersection, union, difference and exclusive-or. It also
 * covers merging of holes, validity checks, simplification and offsetting. Nearly all inputs are
 * axis-parallel rectangles from TestHilfe.Rechteck. Results are compared as rings with
 * GleicherUmlauf or as plain point lists with GleichePunkte, and several cases also check areas.
 */
using System.Collections.Generic;
using Xunit;
using static Ixlavio.Common.Geometrie.Tests.TestHilfe;

namespace Ixlavio.Common.Geometrie.Tests
{
    public class PolygonMengenTests
    {
        [Fact]
        public void Ueberschneidung()
        {
            var a = Rechteck(0, 0, 4, 4);
            var b = Rechteck(2, 2, 6, 6);
            var c = Rechteck(3, 0, 5, 5);

            GleicherUmlauf(new[] { P(2, 2), P(4, 2), P(4, 4), P(2, 4) }, a.UeberlappeMit(b));
            // a∩b is [2,4]², and c narrows the x range to [3,5], so the three-way result is the
            // rectangle (3,2)–(4,4).
            GleicherUmlauf(new[] { P(3, 2), P(4, 2), P(4, 4), P(3, 4) }, new List<PolygonS> { a, b, c }.Ueberschneidung());
        }

        [Fact]
        public void Ueberschneidung_GetrenntUndEnthalten()
        {
            var a = Rechteck(0, 0, 4, 4);

            // Disjoint inputs give a polygon with an empty point list, not null. When one
            // rectangle lies fully inside the other, the inner one comes back whichever side it is
            // on.
            Assert.Empty(a.UeberlappeMit(Rechteck(10, 10, 12, 12)).Punkte);
            GleicherUmlauf(Rechteck(1, 1, 2, 2).Punkte, a.UeberlappeMit(Rechteck(1, 1, 2, 2)));
            GleicherUmlauf(a.Punkte, Rechteck(-1, -1, 5, 5).UeberlappeMit(a));

            // Die Aussparungen bleiben, auf das Ergebnis beschnitten.
            a.Aussparungen.Add(Rechteck(1, 1, 2, 2));
            // The 6×6 square covers all of a, so the result keeps a's 1×1 hole: 16 − 1 = 15. The
            // list form with a single element must give the same area.
            Assert.Equal(15, Rechteck(-1, -1, 5, 5).UeberlappeMit(a).Flaeche(), 9);
            Assert.Equal(15, new List<PolygonS> { a }.Ueberschneidung().Flaeche(), 9);
            var gross = Rechteck(0, 0, 10, 10);
            gross.Aussparungen.AddRange(new[] { Rechteck(1, 3, 3, 5), Rechteck(7, 7, 9, 9) });
            // The result is clipped to [2,6]², area 16. The hole [1,3]×[3,5] keeps only
            // [2,3]×[3,5], area 2, and the hole at [7,9]² lies outside and drops, so 16 − 2 = 14.
            Assert.Equal(14, gross.UeberlappeMit(Rechteck(2, 2, 6, 6)).Flaeche(), 9);
        }

        [Fact]
        public void Vereinigung()
        {
            var vereint = Rechteck(0, 0, 4, 4).VereineMit(Rechteck(2, 2, 6, 6));

            // Two 16-unit squares overlap in a 2×2 square: 16 + 16 − 4 = 28. The outline is the
            // eight-corner stepped ring.
            GleicherUmlauf(new[] { P(0, 0), P(4, 0), P(4, 2), P(6, 2), P(6, 6), P(2, 6), P(2, 4), P(0, 4) }, vereint);
            Assert.Equal(28, vereint.Flaeche(), 9);
        }

        [Fact]
        public void Vereinigung_GetrenntGibtKopieDesErsten()
        {
            var a = Rechteck(0, 0, 4, 4);

            var vereint = a.VereineMit(Rechteck(10, 10, 12, 12));

            // Without overlap the union is a new polygon equal to the first input, not the same
            // instance. The second input does not appear in it.
            Assert.NotSame(a, vereint);
            GleichePunkte(a.Punkte, vereint.Punkte);
        }

        [Fact]
        public void Differenz()
        {
            var a = Rechteck(0, 0, 4, 4);
            var b = Rechteck(2, 2, 6, 6);

            GleicherUmlauf(new[] { P(0, 0), P(4, 0), P(4, 2), P(2, 2), P(2, 4), P(0, 4) }, a.SchliesseAus(b));

            // KontraValenz returns one piece per input in input order: a minus b first, then b
            // minus a.
            var rest = new List<PolygonS> { a, b }.KontraValenz();
            Assert.Equal(2, rest.Count);
            GleicherUmlauf(new[] { P(0, 0), P(4, 0), P(4, 2), P(2, 2), P(2, 4), P(0, 4) }, rest[0]);
            GleicherUmlauf(new[] { P(4, 2), P(6, 2), P(6, 6), P(2, 6), P(2, 4), P(4, 4) }, rest[1]);
        }

        [Fact]
        public void Aussparungen()
        {
            var liste = new List<PolygonS> { Rechteck(1, 1, 3, 3) };
            // The added rectangle overlaps the first element and merges into it. The disjoint
            // [6,10]² is appended as a new element.
            liste.FuegeAussparungHinzu(Rechteck(2, 2, 4, 4));
            liste.FuegeAussparungHinzu(Rechteck(6, 6, 10, 10));
            Assert.Equal(2, liste.Count);
            GleicherUmlauf(new[] { P(1, 1), P(3, 1), P(3, 2), P(4, 2), P(4, 4), P(2, 4), P(2, 3), P(1, 3) }, liste[0]);
            GleicherUmlauf(Rechteck(6, 6, 10, 10).Punkte, liste[1]);
            // [10,12]×[7,9] only touches the second element along x = 10, yet it still merges into
            // it, so the count stays 2.
            liste.FuegeAussparungHinzu(Rechteck(10, 7, 12, 9));
            Assert.Equal(2, liste.Count);
            GleicherUmlauf(new[] { P(6, 6), P(10, 6), P(10, 7), P(12, 7), P(12, 9), P(10, 9), P(10, 10), P(6, 10) }, liste[1]);

            var poly = Rechteck(0, 0, 2, 2);
            // A point is inserted only where it lies on an edge and is not already a corner. (1,0)
            // goes between (0,0) and (2,0), (5,5) is off the outline, and (2,0) is already a
            // corner.
            Assert.True(poly.FuegePunktHinzu(P(1, 0)));
            Assert.False(poly.FuegePunktHinzu(P(5, 5)));
            Assert.False(poly.FuegePunktHinzu(P(2, 0)));
            GleichePunkte(new[] { P(0, 0), P(1, 0), P(2, 0), P(2, 2), P(0, 2) }, poly.Punkte);

            var gross = Rechteck(0, 0, 10, 10);
            // A hole counts as valid when it overlaps the outline, even if it sticks out past it.
            // A hole entirely outside is rejected.
            Assert.True(gross.IstAussparungGueltig(Rechteck(2, 2, 4, 4)));
            Assert.True(gross.IstAussparungGueltig(Rechteck(8, 8, 12, 12)));
            Assert.False(gross.IstAussparungGueltig(Rechteck(20, 20, 22, 22)));
        }

        [Fact]
        public void VereinfacheGeometrie()
        {
            var poly = Rechteck(0, 0, 10, 10);
            poly.Aussparungen.Add(Rechteck(1, 1, 3, 3));
            poly.Aussparungen.Add(Rechteck(2, 2, 4, 4));
            poly.Aussparungen.Add(Rechteck(20, 20, 21, 21));
            poly.Aussparungen.Add(Rechteck(8, 8, 10, 10));

            // The two overlapping holes merge into one. The hole far outside is dropped, and the
            // hole at the corner (10,10) is cut out of the outline itself, which leaves exactly
            // one hole.
            poly.VereinfacheGeometrie();

            GleicherUmlauf(new[] { P(0, 0), P(10, 0), P(10, 8), P(8, 8), P(8, 10), P(0, 10) }, poly);
            Assert.Single(poly.Aussparungen);
            GleicherUmlauf(new[] { P(1, 1), P(3, 1), P(3, 2), P(4, 2), P(4, 4), P(2, 4), P(2, 3), P(1, 3) }, poly.Aussparungen[0]);
        }

        [Fact]
        public void Versatz()
        {
            var poly = Rechteck(0, 0, 10, 10);
            poly.Aussparungen.Add(Rechteck(3, 3, 7, 7));

            // An offset of 1 grows the outline to [-1,11]² and shrinks the hole [3,7]² to [4,6]².
            // Passing false drops the holes, and the alternating variant gives the same result for
            // this shape.
            var mit = poly.Versatz(1);
            var ohne = poly.Versatz(1, false);
            var alternierend = poly.VersatzMitAussparungenAlternierend(1);

            GleichePunkte(new[] { P(-1, -1), P(11, -1), P(11, 11), P(-1, 11) }, mit.Punkte);
            GleichePunkte(new[] { P(4, 4), P(6, 4), P(6, 6), P(4, 6) }, mit.Aussparungen[0].Punkte);
            GleichePunkte(mit.Punkte, ohne.Punkte);
            Assert.Empty(ohne.Aussparungen);
            GleichePunkte(mit.Punkte, alternierend.Punkte);
            GleichePunkte(new[] { P(4, 4), P(6, 4), P(6, 6), P(4, 6) }, alternierend.Aussparungen[0].Punkte);
            // A negative distance moves the outline inward to [1,9]².
            GleichePunkte(new[] { P(1, 1), P(9, 1), P(9, 9), P(1, 9) }, poly.Versatz(-1, false).Punkte);

            // Geschlossener Umriss und drei Punkte auf einer Geraden.
            GleichePunkte(new[] { P(-1, -1), P(11, -1), P(11, 11), P(-1, 11), P(-1, -1) },
                PolygonS.GetRechteckUmriss(P(0, 0), 0, 0, 10, 10).Versatz(1).Punkte);
            // The collinear middle point (5,0) is kept and moves with its edge to (5,-1).
            GleichePunkte(new[] { P(-1, -1), P(5, -1), P(11, -1), P(11, 11), P(-1, 11) },
                new PolygonS(new List<PunktS> { P(0, 0), P(5, 0), P(10, 0), P(10, 10), P(0, 10) }).Versatz(1).Punkte);
        }
    }
}
