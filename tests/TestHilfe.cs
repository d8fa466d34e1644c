/*
 * Test helpers build points and rectangles and assert point sequences match, with the ring check
 * rotating actual points to the expected start before comparing them in order.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Ixlavio.Common.Geometrie.Tests
{
    internal static class TestHilfe
    {
        public static PunktS P(double x, double y) => new PunktS(x, y);

        /// <summary>Offenes Rechteck gegen den Uhrzeigersinn.</summary>
        public static PolygonS Rechteck(double x0, double y0, double x1, double y1) =>
            new PolygonS(new List<PunktS> { P(x0, y0), P(x1, y0), P(x1, y1), P(x0, y1) });

        /// <summary>
        /// A fresh PunktS is passed as the equality comparer, so points are matched pairwise in
        /// order by its Equals.
        /// </summary>
        public static void GleichePunkte(IEnumerable<PunktS> erwartet, IEnumerable<PunktS> ist) =>
            Assert.Equal(erwartet.ToList(), ist.ToList(), new PunktS());

        /// <summary>Gleicher Umlauf, gleich welcher Startpunkt und ob der Endpunkt wiederholt wird.</summary>
        public static void GleicherUmlauf(IList<PunktS> erwartet, PolygonS ist)
        {
            var punkte = ist.Punkte.ToList();
            // Removes a repeated closing point so closed and open rings compare equally.
            if (punkte.Count > 1 && punkte[0] == punkte[punkte.Count - 1]) punkte.RemoveAt(punkte.Count - 1);
            Assert.Equal(erwartet.Count, punkte.Count);
            var start = punkte.IndexOf(erwartet[0]);
            Assert.True(start >= 0, $"{erwartet[0].X}, {erwartet[0].Y} fehlt");
            // Rotates the actual points so they begin at the first expected point, e.g. [B,C,A]
            // becomes [A,B,C]; a reversed order still fails.
            GleichePunkte(erwartet, punkte.Skip(start).Concat(punkte.Take(start)));
        }
    }
}
