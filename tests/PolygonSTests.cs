/*
 * Tests single-polygon operations of PolygonS: measures, point and polygon containment, segment
 * intersection predicates, distances to the boundary, mirroring and translation, shape builders,
 * point cleanup, the Randkanten edge list, equality and deep copying. Many cases use the 10×10
 * square with a centred 2×2 hole from MitAussparung. Several checks require that measuring leaves
 * Punkte as it was, so list order and closure are inputs that matter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static Ixlavio.Common.Geometrie.Tests.TestHilfe;

namespace Ixlavio.Common.Geometrie.Tests
{
    public class PolygonSTests
    {
        /// <summary>
        /// Returns the 10×10 square with a hole at [4,6]², area 100 − 4 = 96. It is built fresh on
        /// each call so that tests can change it freely.
        /// </summary>
        private static PolygonS MitAussparung()
        {
            var poly = Rechteck(0, 0, 10, 10);
            poly.Aussparungen.Add(Rechteck(4, 4, 6, 6));
            return poly;
        }

        [Fact]
        public void Masse()
        {
            var poly = Rechteck(0, 0, 10, 6);
            poly.Aussparungen.Add(Rechteck(1, 1, 3, 3));

            // Area is 60 − 4 = 56, and the perimeter of 32 counts only the outline. The centroid
            // subtracts the hole's moment: x = (60·5 − 4·2)/56 = 292/56 and y = (60·3 − 4·2)/56 =
            // 172/56.
            Assert.Equal(56, poly.Flaeche(), 9);
            Assert.Equal(32, poly.Umfang(), 9);
            Assert.True(poly.SchwerPunkt() == P(292.0 / 56, 172.0 / 56));
            // MittelPunkt is (5,3), the middle of the outline unaffected by the hole, unlike the
            // centroid above.
            Assert.True(poly.MittelPunkt() == P(5, 3));
            Assert.True(poly.MinPunktBegrenzungsKasten() == P(0, 0));
            Assert.True(poly.MaxPunktBegrenzungsKasten() == P(10, 6));
            // Rechteck lists corners counterclockwise, which is reported as Orientierung.Links.
            Assert.Equal(Orientierung.Links, poly.Drehsinn());
        }

        [Theory]
        [InlineData(false, false)]
        [InlineData(false, true)]
        [InlineData(true, false)]
        [InlineData(true, true)]
        public void Masse_UmlaufUndSchluss_GleichesErgebnisPolygonUnveraendert(bool imUhrzeigersinn, bool geschlossen)
        {
            // Covers all four combinations of turning direction and closing point. Area 8,
            // perimeter 12 and centroid (2,1) must stay the same, and Punkte must end as it began,
            // so measuring must not reverse or open the list.
            var poly = Rechteck(0, 0, 4, 2);
            if (imUhrzeigersinn) poly.DrehUm();
            if (geschlossen) poly.Schliesse();
            // The points are copied before measuring so the final check compares against the
            // untouched coordinates.
            var vorher = poly.Punkte.Select(p => new PunktS(p)).ToList();

            Assert.Equal(8, poly.Flaeche(), 9);
            Assert.Equal(12, poly.Umfang(), 9);
            Assert.True(poly.SchwerPunkt() == P(2, 1));
            Assert.Equal(imUhrzeigersinn ? Orientierung.Rechts : Orientierung.Links, poly.Drehsinn());
            GleichePunkte(vorher, poly.Punkte);
        }

        [Fact]
        public void OrientierungUndStrecken()
        {
            // Left, right or collinear describes how (0,0)→(1,0) turns toward the third point.
            Assert.Equal(Orientierung.Links, OperationenPolygonS.GetOrientierung(P(0, 0), P(1, 0), P(1, 1)));
            Assert.Equal(Orientierung.Rechts, OperationenPolygonS.GetOrientierung(P(0, 0), P(1, 0), P(1, -1)));
            Assert.Equal(Orientierung.Kollinear, OperationenPolygonS.GetOrientierung(P(0, 0), P(1, 0), P(3, 0)));
            // For (0,0)→(1,0)→(1,2) the cross product is 1·2 = 2. The factor is expected as −2, so
            // its sign is opposite to a left turn.
            Assert.Equal(-2, OperationenPolygonS.GetKollinearFaktor(P(0, 0), P(1, 0), P(1, 2)), 9);
            Assert.True(OperationenPolygonS.SchneidenSich(P(0, 0), P(2, 2), P(0, 2), P(2, 0)));
            Assert.True(OperationenPolygonS.SchneidenSichOhneKante(P(0, 0), P(2, 2), P(0, 2), P(2, 0)));
            // The segment along y = 0 from x 0 to 4 meets the line x = 1 at (1,0).
            Assert.True(OperationenPolygonS.SchnittPunktZwischen(P(0, 0), P(4, 0), P(1, -1), P(1, 3)) == P(1, 0));
        }

        [Theory]
        [InlineData(2, 0, true, false)]
        [InlineData(3, 0, false, false)]
        public void SchneidenSich_BeruehrungZaehltNurMitKante(double x, double y, bool mitKante, bool ohneKante)
        {
            // At x = 2 the second segment starts exactly at the end (2,0) of the first. That touch
            // counts as an intersection only for SchneidenSich. At x = 3 the segments miss.
            Assert.Equal(mitKante, OperationenPolygonS.SchneidenSich(P(0, 0), P(2, 0), P(x, y), P(x, 2)));
            Assert.Equal(ohneKante, OperationenPolygonS.SchneidenSichOhneKante(P(0, 0), P(2, 0), P(x, y), P(x, 2)));
        }

        [Fact]
        public void SchnittPunktZwischen_Parallele_Wirft()
        {
            // Parallel segments have no intersection point. Assert.Throws requires exactly
            // System.Exception here, not a subclass.
            Assert.Throws<Exception>(() => OperationenPolygonS.SchnittPunktZwischen(P(0, 0), P(2, 0), P(0, 1), P(2, 1)));
        }

        [Theory]
        [InlineData(2, 2, true)]
        [InlineData(12, 5, false)]
        [InlineData(10, 5, true)]
        [InlineData(5, 5, false)]
        public void Beinhaltet_Punkt(double x, double y, bool erwartet)
        {
            // Cases on MitAussparung: (2,2) is inside, (12,5) is outside, and (10,5) on the right
            // edge counts as inside. (5,5) in the hole does not count.
            Assert.Equal(erwartet, MitAussparung().Beinhaltet(P(x, y)));
        }

        [Fact]
        public void Beinhaltet_StrahlDurchEckpunkte()
        {
            // Kerbe oben: der Strahl von (1,1) nach rechts trifft die Ecke (3,1), deren Nachbarn beide höher liegen.
            var kerbe = new PolygonS(new List<PunktS> { P(0, 0), P(4, 0), P(4, 4), P(3, 1), P(2, 4), P(0, 4) });
            var raute = new PolygonS(new List<PunktS> { P(2, 0), P(4, 2), P(2, 4), P(0, 2) });

            Assert.True(kerbe.Beinhaltet(P(1, 1)));
            // (3,3) lies in the notch between (4,4), (3,1) and (2,4), so it is outside the
            // polygon.
            Assert.False(kerbe.Beinhaltet(P(3, 3)));
            // From (1,2) the rightward ray passes the corner (4,2), whose neighbours lie below and
            // above it, and this must count once. From (-1,2) the ray passes both side corners,
            // which gives an even count and so outside.
            Assert.True(raute.Beinhaltet(P(1, 2)));
            Assert.False(raute.Beinhaltet(P(-1, 2)));
        }

        [Fact]
        public void Rand()
        {
            var poly = Rechteck(0, 0, 10, 10);
            poly.Schliesse();

            Assert.True(poly.IstPunktAmRand(P(10, 5)));
            Assert.False(poly.IstPunktAmRand(P(2, 2)));
            // Returns direction vectors for the edges at a point. Mid-edge on the bottom gives
            // (-1,0) and (1,0). The corner (10,0) gives (-1,0) back along the bottom edge and
            // (0,1) up the right edge.
            GleichePunkte(new[] { P(-1, 0), P(1, 0) }, poly.AufWelchemSegmentInWelcherRichtungLiegt(P(5, 0)));
            GleichePunkte(new[] { P(-1, 0), P(0, 1) }, poly.AufWelchemSegmentInWelcherRichtungLiegt(P(10, 0)));
        }

        [Fact]
        public void PolygonGegenPolygon()
        {
            var a = Rechteck(0, 0, 4, 4);
            var innen = Rechteck(1, 1, 2, 2);
            var ueberlappt = Rechteck(2, 2, 6, 6);
            var getrennt = Rechteck(10, 10, 12, 12);
            var anliegend = Rechteck(4, 0, 6, 4);

            Assert.True(a.Beinhaltet(innen));
            Assert.False(a.Beinhaltet(ueberlappt));
            Assert.True(a.IstGeschnittenMit(ueberlappt));
            Assert.False(a.IstGeschnittenMit(getrennt));
            Assert.True(a.SchneidenSich(ueberlappt));
            // A fully inside polygon has no crossing edges, so SchneidenSich is false even though
            // Beinhaltet is true.
            Assert.False(a.SchneidenSich(innen));
            // anliegend touches a only along x = 4. SchneidenSich counts that by default but not
            // with false, and LiegtAmRand reports it.
            Assert.True(a.SchneidenSich(anliegend));
            Assert.False(a.SchneidenSich(anliegend, false));
            Assert.True(a.SchneidenSich(ueberlappt, false));
            Assert.True(a.LiegtAmRand(anliegend));
            Assert.False(a.LiegtAmRand(innen));
            // This point order makes a bow tie whose edges cross at (1,1).
            Assert.True(new PolygonS(new List<PunktS> { P(0, 0), P(2, 2), P(2, 0), P(0, 2) }).SchneidetSichSelbst());
            Assert.False(a.SchneidetSichSelbst());
        }

        [Fact]
        public void Beinhaltet_PolygonUmDieAussparung()
        {
            // [3,7]² lies inside the outline but encloses the hole, so it is not contained.
            Assert.False(MitAussparung().Beinhaltet(Rechteck(3, 3, 7, 7)));
        }

        [Fact]
        public void SchnittPunkteUndNettoStrecken()
        {
            var poly = MitAussparung();

            // The line y = 5 meets the outline at x = 0 and x = 10. Passing true adds the hole's
            // crossings at 4 and 6. The net sections skip the hole, 4 + 4 = 8. At x = 4.5 the
            // vertical line still crosses the hole, so the result is again 10 − 2 = 8.
            GleichePunkte(new[] { P(0, 5), P(10, 5) }, poly.SchnittPunkteMit(P(-5, 5), P(15, 5)));
            GleichePunkte(new[] { P(0, 5), P(4, 5), P(6, 5), P(10, 5) }, poly.SchnittPunkteMit(P(-5, 5), P(15, 5), true));
            Assert.Equal(new[] { new LinieS(P(0, 5), P(4, 5)), new LinieS(P(6, 5), P(10, 5)) }, poly.NettoStreckenAbschnitteHorizontal(5));
            Assert.Equal(new[] { new LinieS(P(5, 0), P(5, 4)), new LinieS(P(5, 6), P(5, 10)) }, poly.NettoStreckenAbschnitteVertikal(5));
            Assert.Equal(8, poly.NettoStreckeHorizontal(5), 9);
            Assert.Equal(8, poly.NettoStreckeVertikal(4.5), 9);
        }

        [Fact]
        public void RandAbstaende()
        {
            var poly = MitAussparung();

            // From (1,5) the left edge is 1 away. To the right the hole edge at x = 4 stops the
            // ray at 3. With false the hole is ignored and the ray runs to x = 10, a distance of
            // 9, which is also what MaxRandAbstand gives. From (5,3) the hole bottom is 1 above
            // and the outline bottom is 3 below.
            Assert.Equal(1, poly.RandAbstand(P(1, 5), Richtung.Links), 9);
            Assert.Equal(3, poly.RandAbstand(P(1, 5), Richtung.Rechts), 9);
            Assert.Equal(9, poly.RandAbstand(P(1, 5), Richtung.Rechts, false), 9);
            Assert.Equal(9, poly.MaxRandAbstand(P(1, 5), Richtung.Rechts), 9);
            Assert.Equal(1, poly.RandAbstand(P(5, 3), Richtung.Oben), 9);
            Assert.Equal(3, poly.RandAbstand(P(5, 3), Richtung.Unten), 9);
            // (1,2) lies below the hole's y range. The nearest edges per axis are therefore 1 (to
            // x = 0) and 2 (to y = 0), and the farthest are 9 and 8.
            Assert.True(poly.MindestRandAbstaende(P(1, 2)) == P(1, 2));
            Assert.True(poly.MaxRandAbstaende(P(1, 2)) == P(9, 8));
        }

        [Fact]
        public void SpiegelnUndVerschieben()
        {
            var poly = Rechteck(0, 0, 2, 1);
            poly.Aussparungen.Add(Rechteck(0.5, 0.25, 1, 0.75));

            // Here each x becomes 2 − x, and the point list is reversed so the result still runs
            // counterclockwise. The hole is mirrored the same way, and the source polygon stays
            // unchanged.
            var gespiegelt = poly.SpiegeleHorizontal(2);

            GleichePunkte(new[] { P(2, 1), P(0, 1), P(0, 0), P(2, 0) }, gespiegelt.Punkte);
            GleichePunkte(new[] { P(1.5, 0.75), P(1, 0.75), P(1, 0.25), P(1.5, 0.25) }, gespiegelt.Aussparungen[0].Punkte);
            GleichePunkte(Rechteck(0, 0, 2, 1).Punkte, poly.Punkte);
            // ZieheAb shifts the polygon in place and returns the same instance, subtracting
            // (1,1,1) from every point including Z. Addiere then adds the same vector back.
            Assert.Same(poly, poly.ZieheAb(poly, new PunktS(1, 1, 1)));
            GleichePunkte(new[] { new PunktS(-1, -1, -1), new PunktS(1, -1, -1), new PunktS(1, 0, -1), new PunktS(-1, 0, -1) }, poly.Punkte);
            GleichePunkte(Rechteck(0, 0, 2, 1).Punkte, poly.Addiere(poly, new PunktS(1, 1, 1)).Punkte);

            // Geschlossen: der End- ist derselbe Punkt wie der Startpunkt und wird nur einmal verschoben.
            var umriss = PolygonS.GetRechteckUmriss(P(0, 0), 0, 0, 2, 1);
            GleichePunkte(new[] { P(1, 1), P(3, 1), P(3, 2), P(1, 2), P(1, 1) }, umriss.Addiere(umriss, P(1, 1)).Punkte);
            GleichePunkte(PolygonS.GetRechteckUmriss(P(0, 0), 0, 0, 2, 1).Punkte, umriss.ZieheAb(umriss, P(1, 1)).Punkte);
        }

        [Fact]
        public void Formen()
        {
            var w = Math.Sqrt(2);

            // The start is the base point plus the two offsets, (1,1) + (1,2) = (2,3). The
            // rectangle spans width 3 and height 4, keeps Z = 5, and repeats the start to close
            // the ring.
            GleichePunkte(new[] { new PunktS(2, 3, 5), new PunktS(5, 3, 5), new PunktS(5, 7, 5), new PunktS(2, 7, 5), new PunktS(2, 3, 5) },
                PolygonS.GetRechteckUmriss(new PunktS(1, 1, 5), 1, 2, 3, 4).Punkte);
            // BildeMaxPoly2D is a square reaching ±1e12 on both axes.
            GleichePunkte(new[] { P(-1e12, -1e12), P(1e12, -1e12), P(1e12, 1e12), P(-1e12, 1e12) }, PolygonS.BildeMaxPoly2D().Punkte);
            // Three points on a 90° arc of radius 2 around (1,1): (3,1) at 0°, (1+√2, 1+√2) at
            // 45°, and (1,3) at 90°. Given explicit start and end angles, 0 to 180 gives (2,0),
            // (0,2) and (-2,0).
            GleichePunkte(new[] { P(3, 1), P(1 + w, 1 + w), P(1, 3) }, OperationenPolygonS.TeilKreisAlsPolygon(2, P(1, 1), 90, 3));
            GleichePunkte(new[] { P(2, 0), P(0, 2), P(-2, 0) }, OperationenPolygonS.TeilKreisAlsPolygon(2, P(0, 0), 0, 180, 3));

            // The shape is a half-width-1 rectangle from y = −3 to y = 2 with half circles on both
            // ends, 12 points in all. Points 0–5 form the top arc from (1,2) to (-1,2), in steps
            // of π/5, so point 3 sits at 0.6π. Points 6–11 form the bottom arc from (-1,-3) to
            // (1,-3), so point 8 sits at π + 2π/5 = 1.4π.
            var bereich = OperationenPolygonS.GetBereichRechteckMitHalbkreisen(1, P(0, 0), 2, 3);
            Assert.Equal(12, bereich.Count);
            GleichePunkte(new[] { P(1, 2), P(-1, 2), P(-1, -3), P(1, -3) }, new[] { bereich[0], bereich[5], bereich[6], bereich[11] });
            Assert.True(bereich[3] == P(Math.Cos(Math.PI * 0.6), 2 + Math.Sin(Math.PI * 0.6)));
            Assert.True(bereich[8] == P(Math.Cos(Math.PI * 1.4), -3 + Math.Sin(Math.PI * 1.4)));
        }

        [Fact]
        public void TeilKreis_NegativeWinkelDrehenDieListe()
        {
            var w = Math.Sqrt(2);

            // A negative angle reverses the order a plain sweep would give. Sweeping 0 to −90
            // lists (0,-2) first and (2,0) last, and −90 to 90 lists (0,1) first.
            GleichePunkte(new[] { P(0, -2), P(w, -w), P(2, 0) }, OperationenPolygonS.TeilKreisAlsPolygon(2, P(0, 0), -90, 3));
            GleichePunkte(new[] { P(0, 1), P(1, 0), P(0, -1) }, OperationenPolygonS.TeilKreisAlsPolygon(1, P(0, 0), -90, 90, 3));
        }

        [Fact]
        public void PunkteBereinigen()
        {
            var duplikate = Rechteck(0, 0, 2, 2);
            duplikate.Schliesse();
            // (1.0002,1) is within the point tolerance of (1,1) and is removed from the hole. The
            // outline's closing point also goes as a duplicate of its start.
            duplikate.Aussparungen.Add(new PolygonS(new List<PunktS> { P(1, 1), P(1.0002, 1), P(1.5, 1), P(1, 1.5) }));
            duplikate.EntferneDuplikate();
            GleichePunkte(Rechteck(0, 0, 2, 2).Punkte, duplikate.Punkte);
            GleichePunkte(new[] { P(1, 1), P(1.5, 1), P(1, 1.5) }, duplikate.Aussparungen[0].Punkte);

            var doppelt = new PolygonS(new List<PunktS> { P(0, 0), P(1, 0), P(1, 1), P(1, 0) });
            // Every copy of a repeated point is removed, not just the extra one. (1,0) appears
            // twice and both copies go.
            doppelt.EntferneDupliziertePunkte();
            GleichePunkte(new[] { P(0, 0), P(1, 1) }, doppelt.Punkte);

            var kollinear = new PolygonS(new List<PunktS> { P(0, 0), P(1, 0), P(2, 0), P(2, 2), P(0, 2) });
            // (1,0) lies on the straight run from (0,0) to (2,0) and is dropped.
            kollinear.EntferneKollinearePunkte();
            GleichePunkte(Rechteck(0, 0, 2, 2).Punkte, kollinear.Punkte);

            var durcheinander = new PolygonS(new List<PunktS> { P(2, 2), P(0, 0), P(0, 2), P(2, 0) });
            // Sorting around (1,1) leaves the corners counterclockwise, starting at (0,0).
            durcheinander.SortGegenUhrzeigersinn(P(1, 1));
            GleichePunkte(Rechteck(0, 0, 2, 2).Punkte, durcheinander.Punkte);

            var lauf = new PolygonS(new List<PunktS> { P(0, 4), P(0, 0), P(3, 0), P(1, 0), P(4, 0), P(4, 4) });
            // Points on one straight run along an edge of the reference rectangle are reordered
            // along that run. On the bottom edge, heading right, (3,0),(1,0) become (1,0),(3,0).
            // On the left edge, heading down, (0,1),(0,3) become (0,3),(0,1).
            lauf.SortKollineare(Rechteck(0, 0, 4, 4));
            GleichePunkte(new[] { P(0, 4), P(0, 0), P(1, 0), P(3, 0), P(4, 0), P(4, 4) }, lauf.Punkte);
            var laufAmEnde = new PolygonS(new List<PunktS> { P(0, 0), P(4, 0), P(4, 4), P(0, 4), P(0, 1), P(0, 3) });
            laufAmEnde.SortKollineare(Rechteck(0, 0, 4, 4));
            GleichePunkte(new[] { P(0, 0), P(4, 0), P(4, 4), P(0, 4), P(0, 3), P(0, 1) }, laufAmEnde.Punkte);

            var gerundet = new PolygonS(new List<PunktS> { P(0.0004, 1.2346) }) { Randkanten = { new LinieS(P(0.0004, 0), P(1.9996, 0)) } };
            gerundet.Aussparungen.Add(new PolygonS(new List<PunktS> { P(3.1416, 0) }));
            // Rounds outline points, edge end points and hole points to three decimals: 1.2346 →
            // 1.235, 1.9996 → 2, and 3.1416 → 3.142.
            gerundet.RundeAllePunkte();
            Assert.Equal(new[] { 0, 1.235, 0, 2, 3.142 }, new[]
            {
                gerundet.Punkte[0].X, gerundet.Punkte[0].Y, gerundet.Randkanten[0].Punkt1.X, gerundet.Randkanten[0].Punkt2.X,
                gerundet.Aussparungen[0].Punkte[0].X
            });
        }

        [Fact]
        public void PunkteBereinigen_RandpunkteSchliessenDrehen()
        {
            PunktS a = P(0, 0), b = P(1, 0), c = P(1, 1), d = P(0, 1);
            var poly = new PolygonS(new List<PunktS> { a, b, c, d }) { Randkanten = { new LinieS(a, c) } };
            // The edge a–c pulls c next to a, giving a, c, b, d. The edge d–c then puts d directly
            // before c, giving a, d, c, b.
            poly.HalteRandpunkteZusammen();
            GleichePunkte(new[] { a, c, b, d }, poly.Punkte);

            poly.Randkanten = new List<LinieS> { new LinieS(d, c) };
            poly.HalteRandpunkteZusammen();
            GleichePunkte(new[] { a, d, c, b }, poly.Punkte);

            Assert.True(poly.IstOffen());
            // Calling Schliesse twice adds the closing point only once, and the same holds for
            // Oeffne removing it. DrehUm reverses the ring while a stays as start and end.
            poly.Schliesse();
            poly.Schliesse();
            Assert.True(poly.IstGeschlossen());
            GleichePunkte(new[] { a, d, c, b, a }, poly.Punkte);
            poly.DrehUm();
            GleichePunkte(new[] { a, b, c, d, a }, poly.Punkte);
            poly.Oeffne();
            poly.Oeffne();
            GleichePunkte(new[] { a, b, c, d }, poly.Punkte);
        }

        [Fact]
        public void RandKanten()
        {
            PunktS a = P(0, 0), m = P(1, 0), b = P(2, 0), c = P(2, 2), d = P(0, 2);
            var poly = new PolygonS(new List<PunktS> { a, m, b, c, d });

            // One edge is built per consecutive pair, plus the closing edge d→a.
            // RandKantenAufRaeumen then merges the collinear a–m and m–b into a–b.
            poly.AktualisiereRandKanten();
            Assert.Equal(new[] { new LinieS(a, m), new LinieS(m, b), new LinieS(b, c), new LinieS(c, d), new LinieS(d, a) }, poly.Randkanten);

            poly.RandKantenAufRaeumen();
            Assert.Equal(new[] { new LinieS(a, b), new LinieS(b, c), new LinieS(c, d), new LinieS(d, a) }, poly.Randkanten);

            poly.Randkanten = new List<LinieS> { new LinieS(c, d), new LinieS(a, b), new LinieS(d, a), new LinieS(b, c) };
            // SortRandKanten chains the edges end to start, beginning with a–b.
            poly.SortRandKanten();
            Assert.Equal(new[] { new LinieS(a, b), new LinieS(b, c), new LinieS(c, d), new LinieS(d, a) }, poly.Randkanten);

            // Punkte is rebuilt from the chained edges, one point per edge start, so m no longer
            // appears.
            poly.ErsetzePunkteMitRandKanten();
            GleichePunkte(new[] { a, b, c, d }, poly.Punkte);

            poly.Randkanten.Add(new LinieS(b, c));
            poly.Randkanten.Add(new LinieS(c, b));
            // The original b–c, its added copy and the reversed c–b are all removed, which leaves
            // no edge between b and c.
            poly.EntferneDuplizierteRandKanten();
            Assert.Equal(new[] { new LinieS(a, b), new LinieS(c, d), new LinieS(d, a) }, poly.Randkanten);

            // Only edges that also occur in the other polygon are removed. c–d goes, and m–c
            // matches nothing.
            poly.EntferneGemeinsameRandKanten(new PolygonS { Randkanten = { new LinieS(c, d), new LinieS(m, c) } });
            Assert.Equal(new[] { new LinieS(a, b), new LinieS(d, a) }, poly.Randkanten);

            // Dieselbe Kante in beiden Richtungen ist nicht kollinear zusammenzufassen.
            poly.Randkanten = new List<LinieS> { new LinieS(a, b), new LinieS(b, a) };
            poly.RandKantenAufRaeumen();
            Assert.Equal(new[] { new LinieS(a, b), new LinieS(b, a) }, poly.Randkanten);
        }

        [Fact]
        public void ErsetzePunkteMitRandKanten_NichtVerbundeneKanten_Wirft()
        {
            var poly = new PolygonS
            {
                Randkanten = new List<LinieS>
                {
                    new LinieS(new PunktS(0, 0), new PunktS(1, 0)),
                    new LinieS(new PunktS(2, 0), new PunktS(2, 2)),
                    new LinieS(new PunktS(2, 2), new PunktS(0, 0)),
                }
            };

            // The first edge ends at (1,0) but the next one starts at (2,0). The chain breaks, and
            // a plain Exception is expected.
            Assert.Throws<Exception>(() => poly.ErsetzePunkteMitRandKanten());
        }

        [Fact]
        public void Gleichheit()
        {
            var poly = Rechteck(0, 0, 2, 1);
            var andererStart = new PolygonS(new List<PunktS> { P(2, 1), P(0, 1), P(0, 0), P(2, 0) });
            var umgekehrt = Rechteck(0, 0, 2, 1);
            umgekehrt.DrehUm();

            // Equality ignores which corner starts the list but not the direction, and the hash
            // code agrees across starting corners. ListIdentisch compares point by point in list
            // order.
            Assert.True(poly.Equals(andererStart));
            Assert.Equal(poly.GetHashCode(), andererStart.GetHashCode());
            Assert.False(poly.Equals(umgekehrt));
            Assert.False(poly.Equals(Rechteck(0, 0, 2, 2)));
            Assert.True(poly.ListIdentisch(Rechteck(0, 0, 2, 1).Punkte));
            Assert.False(poly.ListIdentisch(andererStart.Punkte));
        }

        [Fact]
        public void Kopie_IstTief()
        {
            var poly = Rechteck(0, 0, 2, 1);
            poly.Aussparungen.Add(Rechteck(0.5, 0.25, 1, 0.75));
            poly.AktualisiereRandKanten();

            // The copy must duplicate points, hole points and edge points. Changing X in the copy
            // must leave the original at 0, 0.5 and 0.
            var kopie = new PolygonS(poly);
            kopie.Punkte[0].X = 9;
            kopie.Aussparungen[0].Punkte[0].X = 9;
            kopie.Randkanten[0].Punkt1.X = 9;

            Assert.Equal(new double[] { 0, 0.5, 0 }, new[] { poly.Punkte[0].X, poly.Aussparungen[0].Punkte[0].X, poly.Randkanten[0].Punkt1.X });
            Assert.Equal(poly.Punkte.Count, kopie.Punkte.Count);
        }
    }
}
