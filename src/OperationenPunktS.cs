/*
 * Extension methods on PunktS for distances, rounding, midpoints, neighbours in point lists, feet
 * of perpendiculars, angles, circle tests and evenly spaced points. AbstandZu, Betrag, both Round
 * overloads, MittelPunkt and AequidistanePunkteZwischen use all three coordinates; the line,
 * angle-free circle and bisector methods work in the XY plane and return points with Z 0. List
 * lookups such as Contains, IndexOf and Distinct rely on PunktS equality, so points within
 * PunktS.Toleranz count as the same. GetAequidistantPunktAufLinie builds on LotFussPunktAufLinie,
 * and GemeinsamePunkteMit on OrdneNachNeuemStartPunktUm. No method modifies its inputs; results
 * are new points or new lists.
 */
using Ixlavio.Common.Basis;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixlavio.Common.Geometrie
{
    public static class OperationenPunktS
    {
        /// <summary>
        /// Kürzester Abstand zwischen 2 Punkten
        /// </summary>
        public static double AbstandZu(this PunktS p1, PunktS p2)
        {
            // Full 3D Euclidean distance; e.g. (0,0,0) to (1,2,2) gives sqrt(1+4+4) = 3.
            return Math.Sqrt(Math.Pow(p1.X - p2.X, 2) + Math.Pow(p1.Y - p2.Y, 2) + Math.Pow(p1.Z - p2.Z, 2));
        }

        /// <summary>
        /// Betrag des Vektors von p1 bis 0,0,0
        /// </summary>
        public static double Betrag(this PunktS p1)
        {
            // The same formula as AbstandZu measured against the origin, so it is the length of p1
            // taken as a vector.
            return Math.Sqrt(Math.Pow(p1.X, 2) + Math.Pow(p1.Y, 2) + Math.Pow(p1.Z, 2));
        }

        /// <summary>
        /// Stellt fest ob testPunkt sich auf einer Linie zwischen Punkt1 und Punkt2 befindet
        /// </summary>
        public static bool AufLinie(this PunktS testPunkt, PunktS linienPunkt1, PunktS linienPunkt2)
        {
            //Testpunkt ist kollinear mit den Linienpunkten
            if (OperationenPolygonS.GetOrientierung(testPunkt, linienPunkt1, linienPunkt2) != Orientierung.Kollinear)
            {
                // Not collinear according to GetOrientierung means the point is off the infinite
                // line, so the range check below is skipped.
                return false;
            }

            //Testpunkt ist im Bereich der Linienpunkte
            if (testPunkt.X - Math.Max(linienPunkt1.X, linienPunkt2.X) < PunktS.Toleranz &&
                Math.Min(linienPunkt1.X, linienPunkt2.X) - testPunkt.X < PunktS.Toleranz &&
                testPunkt.Y - Math.Max(linienPunkt1.Y, linienPunkt2.Y) < PunktS.Toleranz &&
                Math.Min(linienPunkt1.Y, linienPunkt2.Y) - testPunkt.Y < PunktS.Toleranz)
            {
                // Only X and Y are range-checked, each against the endpoints' bounding box widened
                // by Toleranz; e.g. for line (0,0)-(10,0) the point (10.0005,0) passes because
                // 10.0005 - 10 = 0.0005 < 0.001.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gibt gerundeten Punkt zurück
        /// </summary>
        public static PunktS Round(this PunktS punkt, int anzahlNachkommastellen)
        {
            // Rounds a copy so the input stays unchanged; the copy constructor copies coordinates
            // only, so the result has ID 0.
            var result = new PunktS(punkt);

            result.X = Math.Round(result.X, anzahlNachkommastellen);
            result.Y = Math.Round(result.Y, anzahlNachkommastellen);
            result.Z = Math.Round(result.Z, anzahlNachkommastellen);

            return result;
        }

        /// <summary>
        /// Rundet Punkt auf Toleranz
        /// </summary>
        public static PunktS Round(this PunktS cp)
        {
            var result = new PunktS(cp);

            // Snaps each coordinate to the nearest multiple of Toleranz with halves away from
            // zero: with 0.001, 1.23456 becomes 1234.56, then 1235, then 1.235. The cast through
            // decimal trims binary noise left by the multiplication; GetHashCode snaps the same
            // way.
            result.X = (double)(decimal)(Math.Round(result.X / PunktS.Toleranz, MidpointRounding.AwayFromZero) * PunktS.Toleranz);
            result.Y = (double)(decimal)(Math.Round(result.Y / PunktS.Toleranz, MidpointRounding.AwayFromZero) * PunktS.Toleranz);
            result.Z = (double)(decimal)(Math.Round(result.Z / PunktS.Toleranz, MidpointRounding.AwayFromZero) * PunktS.Toleranz);

            return result;
        }

        /// <summary>
        /// Gibt Liste von gemeinsamen Punkten an, wenn keine vorhanden dann Liste mit 0 Elementen
        /// </summary>
        public static List<PunktS> GemeinsamePunkteMit(this List<PunktS> punkte, List<PunktS> anderePunkte)
        {
            //Punkte sind einfach verlinkt
            List<PunktS> V1Punkte = new List<PunktS>(punkte.Distinct());
            // Distinct and Contains use PunktS equality, so near-duplicates within Toleranz
            // collapse to their first occurrence.
            List<PunktS> V2Punkte = new List<PunktS>(anderePunkte.Distinct());
            List<PunktS> gemeinsamePunkte = new List<PunktS>();

            //Bool Variablen, um gemeinsamen Start- und Endpunkt abzufangen, sollten beide Elemente in gemeinsamen Punkten auftauchen,
            //danach gemeinsamePunkte ggf. neu sortieren
            bool v1Startpunkt = false;
            bool v1Endpunkt = false;

            // Result keeps V1 order; a V1 point counts as shared when any V2 point lies within
            // tolerance of it.
            foreach (var v1Punkt in V1Punkte)
            {
                if (V2Punkte.Contains(v1Punkt))
                {
                    gemeinsamePunkte.Add(v1Punkt);

                    // After Distinct no two points are within tolerance of each other, so IndexOf
                    // returns this point's own position.
                    if (V1Punkte.IndexOf(v1Punkt) == 0)
                    {
                        v1Startpunkt = true;
                    }

                    if (V1Punkte.IndexOf(v1Punkt) == (V1Punkte.Count - 1))
                    {
                        v1Endpunkt = true;
                    }
                }
            }

            // Exactly two shared points that are V1's first and last mean the shared edge wraps
            // around the list end; the reorder turns [first, last] into [last, first] so the edge
            // follows list order.
            if (v1Startpunkt && v1Endpunkt && (gemeinsamePunkte.Count == 2))
            {
                //Gemeinsame Kante ist Kontur über Start-/Endpunkt -> Punkte neu sortieren, (damit sie NICHT
                //doppelt angemeldet werden

                gemeinsamePunkte = gemeinsamePunkte.OrdneNachNeuemStartPunktUm(V1Punkte[V1Punkte.Count - 1]);
            }

            return gemeinsamePunkte;
        }

        /// <summary>
        /// Gibt den Nachbarn eines Punktes einer Punkte-Kollektion zurück, der sich vor dem gegebenen Punkt in Richtung Startpunkt befindet.
        /// Sollte Sich der gegebene Punkt an der Position 0 der die Liste befinden, so wird der Punkt an der letzten Position der Liste zurückgegeben
        /// </summary>
        public static PunktS NachbarVor(this List<PunktS> punkte, PunktS treffer)
        {
            // IndexOf matches within tolerance, so treffer need not be the same instance as the
            // list entry.
            int indx = punkte.IndexOf(treffer);

            if ((indx != 0) && (indx != punkte.Count - 1))
            {
                return punkte[indx - 1];
            }
            else
            {
                // Returns the last point not equal to treffer. For treffer at index 0 this is the
                // final point, or the one before it when the list repeats its start at the end,
                // e.g. [A,B,C,A] with A gives C; for treffer at the last index it is the
                // predecessor, e.g. [A,B,C] with C gives B.
                return punkte.Last(b => !b.Equals(treffer));
            }
        }

        /// <summary>
        /// Gibt den Nachbarn eines Punktes einer Punkte-Kollektion zurück, der sich nach dem gegebenen Punkt in Richtung zur Liste befindet.
        /// Sollte Sich der gegebene Punkt an der letzten Position der Liste befinden, so wird der Punkt an der ersten Position der Liste zurückgegeben
        /// </summary>
        public static PunktS NachbarNach(this List<PunktS> punkte, PunktS treffer)
        {
            int indx = punkte.IndexOf(treffer);

            if ((indx != 0) && (indx != punkte.Count - 1))
            {
                return punkte[indx + 1];
            }
            else
            {
                // Mirror of NachbarVor: returns the first point not equal to treffer. At the last
                // index this wraps to the start, e.g. [A,B,C] with C gives A; at index 0 it is the
                // successor, skipping a repeated start, e.g. [A,B,C,A] with A gives B.
                return punkte.First(b => !b.Equals(treffer));
            }
        }

        /// <summary>
        /// Gibt mittelpunkt zurück
        /// </summary>
        public static PunktS MittelPunkt(this List<PunktS> inList)
        {
            // Null or empty input yields null instead of a point.
            if (inList == null || inList.Count == 0)
            {
                return null;
            }

            PunktS outPunkt = new PunktS();

            // Arithmetic mean of each coordinate; e.g. (0,0), (2,0), (2,2), (0,2) give (1,1,0).
            foreach (var item in inList)
            {
                outPunkt.X += item.X;
                outPunkt.Y += item.Y;
                outPunkt.Z += item.Z;
            }

            outPunkt.X = outPunkt.X / inList.Count;
            outPunkt.Y = outPunkt.Y / inList.Count;
            outPunkt.Z = outPunkt.Z / inList.Count;

            return outPunkt;
        }

        /// <summary>
        /// Gibt den Abstand zwischen Punkt und Linie an
        /// </summary>
        public static double AbstandZuLinie(this PunktS cp, PunktS linienPunkt1, PunktS linienPunkt2)
        {
            //Formel: d=|(X2-X1)*(Y1-Y0) - (X1-X0)*(Y2-Y1)|/Wurzel((X2-X1)²+(Y2-Y1)²)

            return Math.Abs((linienPunkt2.Y - linienPunkt1.Y) * cp.X - (linienPunkt2.X - linienPunkt1.X) * cp.Y + linienPunkt2.X * linienPunkt1.Y - linienPunkt2.Y * linienPunkt1.X) / Math.Sqrt(Math.Pow(linienPunkt2.Y - linienPunkt1.Y, 2) + Math.Pow(linienPunkt2.X - linienPunkt1.X, 2));
        }

        /// <summary>
        /// Gibt den Lotfußpunkt vom Punkt auf die Linie zurück
        /// </summary>
        public static PunktS LotFussPunktAufLinie(this PunktS cp, PunktS linienPunkt1, PunktS linienPunkt2)
        {
            // Vectors from linienPunkt1 to cp and to linienPunkt2, in XY only; the two-argument
            // constructor sets Z to 0.
            PunktS pL1Pkt = new PunktS(cp.X - linienPunkt1.X, cp.Y - linienPunkt1.Y);
            PunktS pL1L2 = new PunktS(linienPunkt2.X - linienPunkt1.X, linienPunkt2.Y - linienPunkt1.Y);

            //Skalarprodukt (ax*bx + ay*by + az*bz) von zwei Vektoren a und b (z ist hier aber null und wird weg gelassen)
            var skalarProduktPL1Pkt_PL1L2 = (pL1Pkt.X * pL1L2.X) + (pL1Pkt.Y * pL1L2.Y); //Scalarprodukt der Vektoren
            var skalarproduktL1L2 = Math.Pow(pL1L2.X, 2) + Math.Pow(pL1L2.Y, 2);

            // Projection parameter along the line. It is not clamped, so the foot can lie outside
            // the segment. For cp (1,1) on line (0,0)-(2,0), the result is 2/4 = 0.5 and the foot
            // is (1,0). linienPunkt1 and linienPunkt2 must differ, or the divisor is 0.
            var rChange = skalarProduktPL1Pkt_PL1L2 / skalarproduktL1L2;

            //Lotfußpunkt auf linie zwischen P1 und P2 
            return new PunktS(linienPunkt1.X + pL1L2.X * rChange, linienPunkt1.Y + pL1L2.Y * rChange);
        }

        /// <summary>
        /// Gibt den Winkel der von den 3 Punten vorgegeben wird
        /// </summary>
        internal static double AngleAt(this PunktS p, PunktS p1, PunktS p2)
        {
            // Law of cosines with C opposite p, so the result is the angle at p between p1 and p2
            // in radians. For p (0,0), p1 (1,0) and p2 (0,1), B = A = 1 and C = √2, giving Acos(0)
            // = π/2.
            var B = AbstandZu(p1, p);
            var C = AbstandZu(p1, p2);
            var A = AbstandZu(p, p2);

            return Math.Acos((Math.Pow(B, 2) + Math.Pow(A, 2) - Math.Pow(C, 2)) / (2 * B * A));
        }

        /// <summary>
        /// Stellt fest ob ein Punkt innerhalb eines Kreises liegt.
        /// </summary>
        public static bool IstImKreis(this PunktS punkt, PunktS kreismittelpunkt, double radius)
        {
            // Compares the squared XY distance with the squared radius, so no square root is
            // needed. Z is ignored, and a point exactly on the circle counts as inside.
            double xDifference = kreismittelpunkt.X - punkt.X;
            double yDifference = kreismittelpunkt.Y - punkt.Y;
            double squareRadius = radius * radius;

            return xDifference * xDifference + yDifference * yDifference <= squareRadius;
        }

        /// <summary>
        /// Ordnet alle Punkte der Collection um, sodass punkt1 ab jetzt an erster Stelle ist.
        /// </summary>
        public static List<PunktS> OrdneNachNeuemStartPunktUm(this List<PunktS> punktListe, PunktS neuerAnfang)
        {
            //Anfangspunkt muss in Polygon sein
            if (!punktListe.Contains(neuerAnfang))
            {
                // Contains matches within tolerance, so neuerAnfang only has to lie near a list
                // point.
                throw new Exception(PolygonS.PunktIstNichtImPolygonEnthalten);
            }

            List<PunktS> ergebnis = new List<PunktS>(punktListe);

            //Wenn nur ein Punkt übergeben wird einfach den einen Punkt übergeben
            if (ergebnis.Count == 1)
            {
                return ergebnis;
            }

            //Letztel punkt wird bei Punkten von Polygon wiederholt, das raus nehmen
            if (ergebnis[ergebnis.Count - 1] == ergebnis[0])
            {
                // A closed polygon list repeats its first point at the end; dropping it keeps that
                // point from appearing twice after the rotation.
                ergebnis.RemoveAt(ergebnis.Count - 1);
            }

            // Rotates by appending the prefix before neuerAnfang and then removing it: [A,B,C,D,A]
            // with C becomes [A,B,C,D], then [A,B,C,D,A,B], then [C,D,A,B]. The second IndexOf
            // still finds position 2 because it returns the first match.
            ergebnis.AddRange(ergebnis.GetRange(0, ergebnis.IndexOf(neuerAnfang)));
            ergebnis.RemoveRange(0, ergebnis.IndexOf(neuerAnfang));

            return ergebnis;
        }

        /// <summary>
        /// Gibt Liste mit anzahl - 1 aequidistanten Punkten auf der Strecke von punkt1 nach punkt2 zurück. Punkt1 ist nicht in der Liste,
        /// Punkt2 ist der letzte Punkt der Liste.
        /// Anzahl muss >= 2 sein, sonst wird null ausgegeben
        /// </summary>
        public static List<PunktS> AequidistanePunkteZwischen(PunktS punkt1, PunktS punkt2, int anzahl)
        {
            if (punkt1 == null || punkt2 == null || anzahl < 2) return null;

            List<PunktS> punkteSchritt = new List<PunktS>(anzahl);

            // The step is one (anzahl-1)th of the span. Because the loop starts at 1, punkt1 is
            // left out and punkt2 is the last entry: (0,0,0) to (3,0,0) with anzahl 4 gives
            // (1,0,0), (2,0,0) and (3,0,0).
            double xDiff = (punkt2.X - punkt1.X) / (anzahl - 1);
            double yDiff = (punkt2.Y - punkt1.Y) / (anzahl - 1);
            double zDiff = (punkt2.Z - punkt1.Z) / (anzahl - 1);

            for (int i = 1; i < anzahl; i++)
            {
                punkteSchritt.Add(new PunktS(punkt1.X + xDiff * i, punkt1.Y + yDiff * i, punkt1.Z + zDiff * i));
            }

            return punkteSchritt;
        }

        /// <summary>
        /// Gibt den Punkt auf der Linie zurück, der zu p1 und p2 den gleichen Abstand hat. Sollten die Punkte orthogonal zur Linie auf
        /// annähernd den selben Punkt auf der Linie gelegt werden, wird null zurück gegeben. Sind p1 und p2 gleich, wird der Lotfußpunkt
        /// von p1 auf der Linie zurückgegeben
        /// 
        /// ⬤   p1  
        ///               ⬤ 
        ///                  result
        ///       /----|----/
        ///      /    /     /
        ///     /    /     /
        ///                     ⬤
        ///                 p2  
        /// </summary>
        public static PunktS GetAequidistantPunktAufLinie(PunktS p1, PunktS p2, PunktS lp1, PunktS lp2)
        {
            // Coinciding line points give the line no direction.
            if (lp1 == lp2)
            {
                return null;
            }

            //Falls p1=p2 kommt es zu Konvergenzen (Divison durch 0), deshalb hier diesen Fall abfangen
            if (p1 == p2)
            {
                // When p1 and p2 coincide, every point is equidistant to both, so the foot of p1
                // on the line is returned.
                return p1.LotFussPunktAufLinie(lp1, lp2);
            }

            //Haben p1 und p2 denselben Lotfußpunkt auf der Linie, so verläuft die Mittelsenkrechte parallel zur Linie
            if (p1.LotFussPunktAufLinie(lp1, lp2) == p2.LotFussPunktAufLinie(lp1, lp2))
            {
                // When p1p2 is perpendicular to the line, the perpendicular bisector runs parallel
                // to it and never meets it.
                return null;
            }

            #region Schnittpunkt Mittelsenkrechte p1p2 und Linie

            //Mittelsenkrechte: x*(p2.X-p1.X) + y*(p2.Y-p1.Y) = -quadratDifferenz/2
            //Linie:            x*(lp1.Y-lp2.Y) + y*(lp2.X-lp1.X) = lp2.X*lp1.Y - lp1.X*lp2.Y
            double x;
            double y;
            // The bisector equation comes from equating the squared distances to p1 and p2 and
            // cancelling x² and y²; only X and Y enter.
            double quadratDifferenz = Math.Pow(p1.X, 2) + Math.Pow(p1.Y, 2) - Math.Pow(p2.X, 2) - Math.Pow(p2.Y, 2);
            double linienKonstante = (lp2.X * lp1.Y) - (lp1.X * lp2.Y);

            // For a vertical line lp2.X - lp1.X is near 0, so this branch divides by lp1.Y - lp2.Y
            // instead.
            if (Math.Abs(lp1.X - lp2.X) < PunktS.Toleranz)
            {
                //Senkrechte Linie: zuerst nach y auflösen
                y = (-quadratDifferenz / 2 - (p2.X - p1.X) * linienKonstante / (lp1.Y - lp2.Y)) / (p2.Y - p1.Y - (p2.X - p1.X) * (lp2.X - lp1.X) / (lp1.Y - lp2.Y));
                x = (linienKonstante - y * (lp2.X - lp1.X)) / (lp1.Y - lp2.Y);
            }
            else
            {
                //Sonst zuerst nach x auflösen
                x = (-quadratDifferenz / 2 - (p2.Y - p1.Y) * linienKonstante / (lp2.X - lp1.X)) / (p2.X - p1.X - (p2.Y - p1.Y) * (lp1.Y - lp2.Y) / (lp2.X - lp1.X));
                y = (linienKonstante - x * (lp1.Y - lp2.Y)) / (lp2.X - lp1.X);
            }

            // For p1 (0,1), p2 (2,1) and line (0,0)-(4,0), quadratDifferenz is -4 and
            // linienKonstante is 0. This gives x = 2/2 = 1 and y = 0, so the result is (1,0),
            // about 1.414 from both points.
            return new PunktS(x, y);

            #endregion Schnittpunkt Mittelsenkrechte p1p2 und Linie
        }
    }
}
