/*
 * Mutable 3D point with an ID whose equality, hashing and ordering all share one static tolerance.
 * Equals, ==, !=, both IEqualityComparer implementations and CompareTo treat coordinates within
 * Toleranz as equal, and GetHashCode snaps coordinates to the tolerance grid the same way
 * OperationenPunktS.Round does. Toleranz is static and settable, so changing it changes how every
 * point compares, including points already stored in hashed collections. Constructors and
 * arithmetic operators produce new points whose ID is 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Ixlavio.Common.Geometrie
{
    /// <summary>
    /// The debugger view shows only ID, X and Y, not Z.
    /// </summary>
    [DebuggerDisplay("ID {ID} [{X}, {Y}]")]
    public class PunktS : IEqualityComparer, IEquatable<PunktS>, IComparable, IEqualityComparer<PunktS>
    {
        private int _iD;
        private double _x;
        private double _y;
        private double _z;
        /// <summary>
        /// Default per-coordinate equality threshold and rounding grid step.
        /// </summary>
        private static double _toleranz = 0.001d;
        private static double _maxValue = 1000000000000;
        private static double _minValue = -1000000000000;

        public static double Toleranz { get => _toleranz; set => _toleranz = value; }
        public static double MaxValue { get => _maxValue; set => _maxValue = value; }
        public static double MinValue { get => _minValue; set => _minValue = value; }

        [Category("Punkt")][Description("Punkt-ID")] public int ID { get => this._iD; set => _iD = value; }
        [Category("Punkt")][Description("X-Koordinate")] public double X { get => _x; set => _x = value; }
        [Category("Punkt")][Description("Y-Koordinate")] public double Y { get => _y; set => _y = value; }
        [Category("Punkt")][Description("Z-Koordinate")] public double Z { get => _z; set => _z = value; }

        public PunktS()
        {
        }

        public PunktS(double x, double y)
        {
            this.X = x;
            this.Y = y;
            this.Z = 0;
        }

        /// <summary>
        /// Erzeugt einen neuen Punkt
        /// </summary>
        public PunktS(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>
        /// Copies coordinates only; ID keeps its default of 0.
        /// </summary>
        public PunktS(PunktS cp)
        {
            X = cp.X;
            Y = cp.Y;
            Z = cp.Z;
        }
        #region Operatoren

        /// <summary>
        /// Sagt aus ob die Punkte x,y und z als Koordinaten überein stimmen bei gegebener Toleranz
        /// </summary>
        public new bool Equals(object o1, object o2)
        {
            PunktS z0 = o1 as PunktS;
            PunktS z1 = o2 as PunktS;

            // Exactly one null gives false; two nulls give true further down.
            if ((z0 == null) ^ (z1 == null))
            {
                return false;
            }

            //Falls beide punkte null sind return true
            if (((object)z0 == null) && ((object)z1 == null))
            {
                return true;
            }

            // Each axis is tested separately with a strict <, so a difference of exactly Toleranz
            // counts as unequal.
            if (Math.Abs(z0.X - z1.X) < Toleranz &&
                Math.Abs(z0.Y - z1.Y) < Toleranz &&
                Math.Abs(z0.Z - z1.Z) < Toleranz)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Berechnet den Hashcode des übergebenen Objekts
        /// </summary>
        public int GetHashCode(object o)
        {
            PunktS z = o as PunktS;

            if (z == null)
            {
                return 0;
            }

            // Null hashes to 0, which fits Equals(object, object) treating two nulls as equal.
            return z.GetHashCode();
        }

        /// <summary>
        /// Gibt true zurück wenn die Koordinaten der Punkte bei gegebener Toleranz überein stimmen
        /// </summary>
        public bool Equals(PunktS o)
        {
            if ((object)o == null)
            {
                return false;
            }

            if (Math.Abs(this.X - o.X) < Toleranz &&
                Math.Abs(this.Y - o.Y) < Toleranz &&
                Math.Abs(this.Z - o.Z) < Toleranz)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gibt true zurück wenn die Koordinaten der Punkte bei gegebener Toleranz überein stimmt
        /// </summary>
        public override bool Equals(object o)
        {
            // The exact-type test means an instance of a derived class never equals a PunktS
            // through this overload.
            if (o == null || o.GetType() != typeof(PunktS))
            {
                return false;
            }

            var p = o as PunktS;
            return this.Equals(p);
        }

        /// <summary>
        /// Gibt Zahl im Bezug von 2 Koordinaten zurück -> 0 = gleich
        /// </summary>
        public int CompareTo(object o)
        {
            if (o == null)
            {
                return 1;
            }

            PunktS p = o as PunktS;

            // Within tolerance on all axes the points compare as 0.
            if (Math.Abs(this.X - p.X) < Toleranz && Math.Abs(this.Y - p.Y) < Toleranz && Math.Abs(this.Z - p.Z) < Toleranz)
            {
                return 0;
            }

            // X decides once it differs by at least Toleranz; e.g. (1,0,0) against (0,5,0) gives 1.
            if ((this.X > p.X) && (Math.Abs(this.X - p.X) >= Toleranz))
            {
                return 1;
            }

            if ((this.Y > p.Y) && (Math.Abs(this.X - p.X) < Toleranz) && (Math.Abs(this.Y - p.Y) >= Toleranz))
            {
                return 1;
            }

            if ((this.Z > p.Z) && (Math.Abs(this.X - p.X) < Toleranz) && (Math.Abs(this.Y - p.Y) < Toleranz))
            {
                return 1;
            }

            // Every remaining case gives -1, e.g. (0,5,0) against (1,0,0).
            return -1;
        }

        /// <summary>
        /// Berechnet den Hashcode der Koordinaten eines Punktes.
        /// </summary>
        /// <returns>Hashcode des Punktes</returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // The seed and multiplier combine the three coordinate hashes in X, Y, Z order;
                // unchecked lets the products wrap on overflow instead of throwing.
                int hash = -860260075;

                // Hashes the tolerance-snapped coordinate so points snapping to the same grid
                // value hash alike; e.g. 1.2346 and 1.2354 both snap to 1.235.
                hash = (hash * -1521134295) + ((double)(decimal)(Math.Round(this.X / Toleranz, MidpointRounding.AwayFromZero) * Toleranz)).GetHashCode();
                hash = (hash * -1521134295) + ((double)(decimal)(Math.Round(this.Y / Toleranz, MidpointRounding.AwayFromZero) * Toleranz)).GetHashCode();
                hash = (hash * -1521134295) + ((double)(decimal)(Math.Round(this.Z / Toleranz, MidpointRounding.AwayFromZero) * Toleranz)).GetHashCode();

                return hash;
            }
        }

        /// <summary>
        /// Vergleich der Koordinaten bei gegebener Toleranz
        /// </summary>
        public static bool operator ==(PunktS p1, PunktS p2)
        {
            // The casts to object compare references and keep this check from calling the operator
            // itself.
            if ((object)p1 == null && (object)p2 == null)
            {
                return true;
            }

            if ((object)p1 == null || (object)p2 == null)
            {
                return false;
            }

            // Delegates to the tolerance-based Equals(PunktS).
            if (p1.Equals(p2))
            {
                return true;
            }

            return false;
        }

        public static bool operator !=(PunktS p1, PunktS p2)
        {
            // Exact negation of ==, with the same null handling.
            if ((object)p1 == null && (object)p2 == null)
            {
                return false;
            }

            if ((object)p1 == null || (object)p2 == null)
            {
                return true;
            }

            if (p1.Equals(p2))
            {
                return false;
            }

            return true;
        }

        public static PunktS operator +(PunktS p1, double summand)
        {
            // Adds the scalar to all three coordinates.
            return new PunktS() { X = p1.X + summand, Y = p1.Y + summand, Z = p1.Z + summand };
        }

        public static PunktS operator -(PunktS p1, double subtrahend)
        {
            return new PunktS() { X = p1.X - subtrahend, Y = p1.Y - subtrahend, Z = p1.Z - subtrahend };
        }

        public static PunktS operator -(PunktS p1, PunktS p2)
        {
            return new PunktS() { X = p1.X - p2.X, Y = p1.Y - p2.Y, Z = p1.Z - p2.Z };
        }

        public static PunktS operator +(PunktS p1, PunktS p2)
        {
            return new PunktS() { X = p1.X + p2.X, Y = p1.Y + p2.Y, Z = p1.Z + p2.Z };
        }

        public static bool operator <(PunktS p1, PunktS p2)
        {
            // < and > map to CompareTo's -1 and 1, so points within tolerance are neither smaller
            // nor larger than each other.
            return p1.CompareTo(p2) == -1;
        }

        public static bool operator >(PunktS p1, PunktS p2)
        {
            return p1.CompareTo(p2) == 1;
        }

        public static PunktS operator /(PunktS p1, double divisor)
        {
            // A divisor of 0 yields infinities or NaN, following double arithmetic.
            return new PunktS() { X = p1.X / divisor, Y = p1.Y / divisor, Z = p1.Z / divisor };
        }

        public static PunktS operator *(PunktS p1, double multiplikator)
        {
            return new PunktS() { X = p1.X * multiplikator, Y = p1.Y * multiplikator, Z = p1.Z * multiplikator };
        }
        #endregion Operatoren

        /// <summary>
        /// Gibt Liste von aequidistanten Punkten zwischen Punkt1 (ausgenommen) und Punkt2 (als letztem Punkt) wieder. Ist die Anzahl zu groß zu den Punkten
        /// mit Ungenauigkeit welche bspätenstens ab der 6 Nachkommastelle auffällt, also bei einem Abstand < 0.000001. Anzahl muss >= 2 sein, sonst wird
        /// null ausgegeben
        /// </summary>
        public static List<PunktS> GetAequidistanePunkte(PunktS pkt1, PunktS pkt2, int anzahl)
        {
            if (pkt1 == null || pkt2 == null || anzahl < 2) return null;
            List<PunktS> punkteSchritt = new List<PunktS>(anzahl);

            // Same stepping as OperationenPunktS.AequidistanePunkteZwischen: (0,0,0) to (0,0,1)
            // with anzahl 3 gives (0,0,0.5) and (0,0,1).
            double xDiff = (pkt2.X - pkt1.X) / (anzahl - 1);
            double yDiff = (pkt2.Y - pkt1.Y) / (anzahl - 1);
            double zDiff = (pkt2.Z - pkt1.Z) / (anzahl - 1);

            for (int i = 1; i < anzahl; i++)
            {
                punkteSchritt.Add(new PunktS(pkt1.X + (xDiff * i), pkt1.Y + (yDiff * i), pkt1.Z + (zDiff * i)));
            }

            return punkteSchritt;
        }

        /// <summary>
        /// Gleichwertigkeit nach X, Y, Z Koordinaten (bei gegebener Toleranz)
        /// </summary>
        public bool Equals(PunktS x, PunktS y)
        {
            // Lets any PunktS instance serve as an IEqualityComparer<PunktS>; the instance's own
            // coordinates play no part.
            return this.Equals((object)x, (object)y);
        }

        /// <summary>
        /// Berechnet den Hashcode des übergebenen Objekts
        /// </summary>
        public int GetHashCode(PunktS obj)
        {
            // The cast to object selects the GetHashCode(object) overload, which maps null to 0.
            return GetHashCode(obj as object);
        }
    }
}
