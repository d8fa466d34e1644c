/*
 * Extension methods that compute geometric results for a line segment given by Punkt1 and Punkt2.
 * Most methods pass the two end points on to helpers on PunktS, OperationenPunktS or
 * OperationenPolygonS. The direction methods build on each other: OrtsVektor feeds EinheitsVektor,
 * and EinheitsVektor feeds the orthogonal vectors and the offset points. The orthogonal and offset
 * results are built only from X and Y.
 */
using System;
using System.Collections.Generic;

namespace Ixlavio.Common.Geometrie
{
    public static class OperationenLinieS
    {
        #region Methods

        #region Public Methods

        /// <summary>
        /// Die Länge der Linie
        /// </summary>
        public static double Betrag(this LinieS linie)
        {
            return linie.Punkt1.AbstandZu(linie.Punkt2);
        }

        public static PunktS OrtsVektor(this LinieS linie)
        {
            // Direction vector Punkt2 minus Punkt1, so for (1,1,0)-(4,5,0) it is (3,4,0).
            return new PunktS(linie.Punkt2.X - linie.Punkt1.X, linie.Punkt2.Y - linie.Punkt1.Y, linie.Punkt2.Z - linie.Punkt1.Z);
        }

        public static PunktS EinheitsVektor(this LinieS linie)
        {
            var betrag = linie.Betrag();
            // Lines shorter than PunktS.Toleranz give the zero vector instead of dividing by a
            // near-zero length; (3,4,0) with length 5 becomes (0.6,0.8,0).
            if (Math.Abs(betrag) > PunktS.Toleranz)
                return new PunktS(
                    linie.OrtsVektor().X / betrag,
                    linie.OrtsVektor().Y / betrag,
                        linie.OrtsVektor().Z / betrag);
            return new PunktS(0, 0, 0);
        }

        public static PunktS GetOrthogonalLinks(this LinieS linie)
        {
            // Turns the unit vector 90 degrees counterclockwise in the XY plane as (-Y, X), so
            // (0.6,0.8) becomes (-0.8,0.6).
            return new PunktS(
                (-1) * linie.EinheitsVektor().Y,
                       linie.EinheitsVektor().X);
        }

        public static PunktS GetOrthogonalRechts(this LinieS linie)
        {
            // Turns the unit vector clockwise as (Y, -X), so (0.6,0.8) becomes (0.8,-0.6).
            return new PunktS(linie.EinheitsVektor().Y,
                       (-1) * linie.EinheitsVektor().X);
        }

        public static PunktS PunktInAbstand(this LinieS linie, double abstand)
        {
            // Steps from Punkt1 along the unit vector; a negative distance goes backwards, and a
            // degenerate line returns Punkt1.
            return new PunktS
            {
                X = linie.Punkt1.X + abstand * linie.EinheitsVektor().X,
                Y = linie.Punkt1.Y + abstand * linie.EinheitsVektor().Y
            };
        }

        public static PunktS PunktOrthogonalLinksInAbstand(this LinieS linie, double abstand)
        {
            var point = new PunktS();
            var orthogonalPoint = linie.GetOrthogonalLinks();
            // Same as PunktInAbstand, but moves along the left normal.
            point.X = linie.Punkt1.X + abstand * orthogonalPoint.X;
            point.Y = linie.Punkt1.Y + abstand * orthogonalPoint.Y;
            return point;
        }

        public static bool SchneidenSich(this LinieS linie1, LinieS linie2)
        {
            var p1 = linie1.Punkt1;
            var p2 = linie1.Punkt2;
            var p3 = linie2.Punkt1;
            var p4 = linie2.Punkt2;
            return OperationenPolygonS.SchneidenSich(p1, p2, p3, p4);
        }

        public static bool Beinhaltet(this LinieS linie, PunktS punkt)
        {
            return punkt.AufLinie(linie.Punkt1, linie.Punkt2);
        }

        public static PunktS MittelPunkt(this LinieS linie)
        {
            return (linie.Punkt1 + linie.Punkt2) / 2;
        }

        public static double AbstandZu(this LinieS linie, PunktS punkt)
        {
            return punkt.AbstandZuLinie(linie.Punkt1, linie.Punkt2);
        }

        public static PunktS LotFussPunkt(this LinieS linie, PunktS punkt)
        {
            return punkt.LotFussPunktAufLinie(linie.Punkt1, linie.Punkt2);
        }

        public static List<PunktS> AequidistanePunkte(this LinieS linie, int anzahl)
        {
            return OperationenPunktS.AequidistanePunkteZwischen(linie.Punkt1, linie.Punkt2, anzahl);
        }

        #endregion Public Methods

        /// <summary>
        /// Liefert eine Linie durch den Punkt a, die senkrecht zur Linie b-c steht
        /// und sich um d nach beiden Seiten von a erstreckt.
        /// </summary>
        /// <param name="a">Mittelpunkt der Ergebnislinie</param>
        /// <param name="b">erster Punkt der Bezugslinie</param>
        /// <param name="c">zweiter Punkt der Bezugslinie</param>
        /// <param name="d">Abstandswert</param>
        /// <returns>LinieS</returns>
        internal static LinieS PerpendicularSegment(this PunktS a, PunktS b, PunktS c, double d = .5)
        {
            // Normal (-dy, dx) of the direction c minus b. There is no tolerance check, so b and c
            // must differ. For b=(0,0), c=(2,0), a=(1,0), d=0.5, the normal is (0,2), normalised
            // to (0,1), giving the segment (1,-0.5) to (1,0.5).
            var n1 = b.Y - c.Y;
            var n2 = c.X - b.X;
            var l1 = Math.Sqrt(n1 * n1 + n2 * n2);

            n1 = n1 / l1;
            n2 = n2 / l1;

            var punkt1 = new PunktS(a.X - n1 * d, a.Y - n2 * d);
            var punkt2 = new PunktS(a.X + n1 * d, a.Y + n2 * d);
            return new LinieS(punkt1, punkt2);
        }

        #endregion Methods
    }
}
