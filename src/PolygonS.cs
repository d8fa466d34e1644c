/*
 * Models a polygon as an ordered vertex list (Punkte), a list of boundary edges (Randkanten) and a
 * list of holes (Aussparungen), each of which is itself a PolygonS. A ring counts as closed when
 * the last point equals the first; Schliesse and Oeffne switch between the two forms, and several
 * methods record the open state first and restore it afterwards. AktualisiereRandKanten turns
 * points into edges and ErsetzePunkteMitRandKanten turns edges back into points. The edge list is
 * not kept in step with the points automatically. The cleanup methods work on one of the two
 * lists, and VereinfacheGeometrie chains the point and hole cleanups in a fixed order and ends
 * with a closed ring and fresh edges. Equality treats two rings as equal when they have the same
 * orientation and the same vertex sequence from any common start point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlavio.Common.Basis;

namespace Ixlavio.Common.Geometrie
{
    public class PolygonS : IEquatable<PolygonS>
    {
        public const string PunktIstNichtImPolygonEnthalten = "Der Punkt ist nicht im Polygon enthalten.";

        /// <summary>
        /// Vertices in order; may or may not end with a repeat of the first point, depending on the
        /// last Schliesse or Oeffne call.
        /// </summary>
        public List<PunktS> Punkte = new List<PunktS>();
        /// <summary>
        /// Boundary edges; they only match Punkte right after AktualisiereRandKanten, and point
        /// edits elsewhere leave them as they are.
        /// </summary>
        public List<LinieS> Randkanten = new List<LinieS>();
        /// <summary>
        /// Holes cut out of this polygon; each is a full PolygonS and is processed recursively by
        /// EntferneDuplikate, RundeAllePunkte and the copy constructor.
        /// </summary>
        public List<PolygonS> Aussparungen = new List<PolygonS>();
        private int id;
        private double dicke;

        public PolygonS()
        {
        }

        /// <summary>
        /// Stores the caller's list reference itself, so later changes to Punkte also show in the
        /// caller's list and the other way round.
        /// </summary>
        public PolygonS(List<PunktS> punktenList)
        {
            Punkte = punktenList;
        }

        /// <summary>
        /// Deep copy: every point, hole and edge endpoint is newly constructed, so the copy shares
        /// no PunktS instances with the source, and its edges no longer share instances with its
        /// own Punkte. ID and Dicke are not copied and keep their defaults.
        /// </summary>
        public PolygonS(PolygonS muster)
        {
            foreach (var oPkt in muster.Punkte)
            {
                Punkte.Add(new PunktS(oPkt));
            }
            foreach (var oAussparung in muster.Aussparungen)
            {
                Aussparungen.Add(new PolygonS(oAussparung));
            }
            foreach (var oKannte in muster.Randkanten)
            {
                Randkanten.Add(new LinieS(new PunktS(oKannte.Punkt1), new PunktS(oKannte.Punkt2)));
            }
        }

        public int ID { get => id; set => id = value; }
        public double Dicke { get => dicke; set => dicke = value; }

        /// <summary>
        /// Builds the rectangle spanned by PunktS.MinValue and PunktS.MaxValue in X and Y, with
        /// corners (Min,Min), (Max,Min), (Max,Max), (Min,Max). The ring is left open, with no
        /// repeated start point.
        /// </summary>
        public static PolygonS BildeMaxPoly2D()
        {
            return new PolygonS(new List<PunktS>(4) {
                    { new PunktS(PunktS.MinValue,PunktS.MinValue) },
                    { new PunktS(PunktS.MaxValue,PunktS.MinValue)},
                    { new PunktS(PunktS.MaxValue,PunktS.MaxValue) },
                    { new PunktS(PunktS.MinValue,PunktS.MaxValue) }
                    });
        }

        /// <summary>
        /// LINQ Distinct keeps the first occurrence of each point under PunktS equality and
        /// preserves order, so a closing repeat of the start point is dropped and the ring comes
        /// out open. Randkanten is not rebuilt.
        /// </summary>
        public void EntferneDuplikate()
        {
            IEnumerable<PunktS> queryDistinct = Punkte.Distinct() ;
            Punkte = queryDistinct.ToList();

            foreach (var oPoly in Aussparungen)
            {
                oPoly.EntferneDuplikate();
            }
        }

        /// <summary>
        /// Finds runs of consecutive collinear vertices, sorts each run with PunktS's own ordering
        /// and writes it back in the direction set by umfangPoly's orientation. Example: if points
        /// 2..5 are collinear, the triples at i=2 and i=3 collect them, i=4 flushes the four
        /// distinct points, and intStart (set to 2 at i=1) places them back at indices 2..5.
        /// </summary>
        public void SortKollineare(PolygonS umfangPoly)
        {
            var drehSinn = umfangPoly.Drehsinn();
            if (drehSinn == Orientierung.Kollinear
                ||drehSinn == Orientierung.Keine)
            {
                return;
            }
            List<PunktS> zuSortierendPunkte = new List<PunktS>();
            int intStart = 0;
            bool offen = this.IstOffen();
            // Closing first lets the last triple include the repeated start point. IstOffen and
            // Schliesse both index Punkte, so an empty list throws here.
            Schliesse();
            for (int i = 0; i < Punkte.Count-1; i++)
            {
                // The i < Count-2 guard forces the else branch on the final iteration, so a
                // pending run is always flushed before the loop ends.
                if (i < Punkte.Count - 2 && OperationenPolygonS.GetOrientierung(Punkte[i], Punkte[i + 1],Punkte[i + 2]) == Orientierung.Kollinear)
                {
                    zuSortierendPunkte.Add(Punkte[i]);
                    zuSortierendPunkte.Add(Punkte[i+1]);
                    zuSortierendPunkte.Add(Punkte[i + 2]);
                }
                else
                {
                    // Overlapping triples add the same points more than once; Distinct reduces the
                    // run to its distinct points before sorting.
                    var zuSortierendPunkteListe = zuSortierendPunkte.Distinct().ToList();
                    zuSortierendPunkte = new List<PunktS>();
                    zuSortierendPunkteListe.Sort();
                    if(zuSortierendPunkteListe.Count == 0)
                    {
                        intStart = i + 1;
                        continue;
                    }
                    Orientierung richtung;
                    PunktS prüfPunkt;

                    // A run starting at index 0 has no earlier point in the list, so the
                    // second-to-last point (the one before the closing copy of the start) serves
                    // as its predecessor.
                    if (intStart == 0)
                    {
                        richtung = OperationenPolygonS.GetOrientierung(Punkte[Punkte.Count - 2],zuSortierendPunkteListe[0],zuSortierendPunkteListe[1]);
                        prüfPunkt = new PunktS((Punkte[Punkte.Count - 2] + zuSortierendPunkteListe[zuSortierendPunkteListe.Count-1]) / 2);
                    }
                    else
                    {
                        richtung = OperationenPolygonS.GetOrientierung(Punkte[intStart - 1], zuSortierendPunkteListe[0], zuSortierendPunkteListe[1]);
                        prüfPunkt = new PunktS((Punkte[intStart - 1] + zuSortierendPunkteListe[0]) / 2);
                    }
                    // Inside the outline the run should turn the same way as umfangPoly; outside,
                    // the opposite way. The sorted run is reversed to match whichever case
                    // applies.
                    if (umfangPoly.Beinhaltet(prüfPunkt))
                    {
                        if (richtung != drehSinn)
                        {
                            zuSortierendPunkteListe.Reverse();
                        }
                    }
                    else
                    {
                        if (richtung == drehSinn)
                        {
                            zuSortierendPunkteListe.Reverse();
                        }
                    }

                    for (int j = 0; j < zuSortierendPunkteListe.Count; j++)
                    {
                        Punkte[intStart + j] = zuSortierendPunkteListe[j];
                    }
                    intStart = i + 1;
                }
            }
            if(offen)
            {
                Oeffne();
            }
        }

        /// <summary>
        /// Sorts the vertices by angle around bezug, from about -π upward, then rotates the order
        /// so it starts at the vertex nearest the lower bounding corner. Example: angle order
        /// A,B,C,D with C nearest gives C,D,A,B.
        /// </summary>
        public void SortGegenUhrzeigersinn(PunktS bezug)
        {
            if (Punkte == null || Punkte.Count < 3)
            {
                return;
            }

            //Winkel berechnen
            Dictionary<PunktS, double> dic = new Dictionary<PunktS, double>(Punkte.Count);
            foreach (PunktS pkt in Punkte)
            {
                dic[pkt] = Math.Atan2(pkt.Y - bezug.Y, pkt.X - bezug.X);
            }
            //nach Winkel sortieren
            List<PunktS> queryDistinct = dic.OrderBy(o => o.Value).Select(o => o.Key).ToList();
            
            double min = Double.MaxValue;
            PunktS start = new PunktS();
            //Startpunkt suchen - Punkt mit dem geringsten Abstand zum Tieftsten Linken Punkt
            foreach (var item in queryDistinct)
            {
                // MinPunktBegrenzungsKasten is evaluated on the old vertex list, before
                // Punkte.Clear runs. On a tie the strict less-than keeps the point that comes
                // first in angle order.
                if (item.AbstandZu(this.MinPunktBegrenzungsKasten()) < min)
                {
                    min = item.AbstandZu(this.MinPunktBegrenzungsKasten());
                    start = item;
                }
            }
            //Punkte herausfinden
            Punkte.Clear();
            Punkte.Add(start);
            foreach (var item in queryDistinct)
            {
                if (queryDistinct.IndexOf(item) > queryDistinct.IndexOf(start))
                {
                    Punkte.Add(item);
                }
            }
            foreach (var item in queryDistinct)
            {
                if (queryDistinct.IndexOf(item) < queryDistinct.IndexOf(start))
                {
                    Punkte.Add(item);
                }
            }
        }

        /// <summary>
        /// Removes every vertex whose neighbours on both sides lie on one line with it. It needs at
        /// least two points, because with fewer AktualisiereRandKanten leaves the edge list empty
        /// and Randkanten[0] throws.
        /// </summary>
        public void EntferneKollinearePunkte()
        {
            List<PunktS> entferneListe = new List<PunktS>();

            bool offen = IstOffen();
            // Rebuilding the edges also closes Punkte, so the counts below include the repeated
            // start point.
            AktualisiereRandKanten();
            // Appending the first edge again pairs the last edge with the first, so the vertex at
            // the start of the ring is also tested.
            Randkanten.Add(Randkanten[0]);

            //Kollineare Punkte finden ohne Rande
            for (int i = 0; i < Randkanten.Count - 1; i++)
            {
                if (OperationenPolygonS.GetOrientierung(Randkanten[i].Punkt1, Randkanten[i].Punkt2, Randkanten[i + 1].Punkt2) == Orientierung.Kollinear)
                {
                    entferneListe.Add(Randkanten[i].Punkt2);
                }
                //mindestens 2 Punkte behalten
                if ((Punkte.Count- entferneListe.Count) == 2)
                {
                    // Punkte is closed at this point, so the two remaining entries include the
                    // closing copy of the start point.
                    break;
                }
            }
            foreach (var item in entferneListe)
            {
                // RemoveAll drops every equal occurrence, so when the start vertex is collinear,
                // both it and its closing copy are removed.
                Punkte.RemoveAll(o => o.Equals(item));
            }
            AktualisiereRandKanten();
            if (offen)
            {
                Oeffne();
            }
        }

        /// <summary>
        /// Queues for removal any edge with an endpoint that is not in Punkte, and merges pairs of
        /// collinear edges that share one endpoint into a single edge. Example: A=(P,Q) and B=(Q,R)
        /// on one line give A=(P,R), and B is dropped. Each edge takes part in at most one merge
        /// per call, so three collinear edges in a row come out as two.
        /// </summary>
        public void RandKantenAufRaeumen()
        {
            List<LinieS> entferneListe = new List<LinieS>();
            Dictionary<LinieS, LinieS> aenderungsDic = new Dictionary<LinieS, LinieS>();

            //Kollineare Randkanten finden
            foreach (var itemKante in Randkanten)
            {
                if (!Punkte.Contains(itemKante.Punkt1))
                {
                    entferneListe.Add(itemKante);
                }
                if (!Punkte.Contains(itemKante.Punkt2))
                {
                    entferneListe.Add(itemKante);
                }

                foreach (var itemKant2 in Randkanten)
                {
                    if (itemKante.Punkt1 == itemKant2.Punkt1
                        && itemKante.Punkt2 == itemKant2.Punkt2)
                    {
                        continue;
                    }
                    // An edge already merged or marked for removal is skipped in further pairings.
                    if (aenderungsDic.ContainsKey(itemKante) || aenderungsDic.ContainsKey(itemKant2))
                    {
                        continue;
                    }
                    List<PunktS> zuPrüfen = new List<PunktS>() { itemKante.Punkt1, itemKante.Punkt2,
                                                                    itemKant2.Punkt1, itemKant2.Punkt2};
                    List<PunktS> unique = zuPrüfen.Distinct().ToList();
                    // Four distinct endpoints mean the edges share no point, and fewer than three
                    // mean they are the same edge in some direction. Only exactly three distinct
                    // points, one of them shared, lead on.
                    if (zuPrüfen.Count == unique.Count || unique.Count < 3)
                    {
                        continue;
                    }
                    if (OperationenPolygonS.GetOrientierung(unique[0], unique[1], unique[2]) == Orientierung.Kollinear)
                    {
                        // The first point that occurs twice among the four endpoints is the shared
                        // one, and it decides which end of itemKante is extended.
                        if (zuPrüfen.GroupBy(x => x)
                                        .Where(g => g.Count() > 1)
                                        .Select(y => y.Key)
                                        .ElementAt(0) == itemKante.Punkt2)
                        {
                            aenderungsDic.Add(itemKante, new LinieS(itemKante.Punkt1, itemKant2.Punkt2));
                        }
                        if (zuPrüfen.GroupBy(x => x)
                                        .Where(g => g.Count() > 1)
                                        .Select(y => y.Key)
                                        .ElementAt(0) == itemKante.Punkt1)
                        {
                            aenderungsDic.Add(itemKante, new LinieS(itemKant2.Punkt1, itemKante.Punkt2));
                        }
                        // An edge with both endpoints null marks the partner edge for removal
                        // instead of replacement.
                        aenderungsDic.Add(itemKant2, new LinieS(null, null));
                    }
                }
            }
            foreach (var item in aenderungsDic.Keys)
            {
                if (aenderungsDic[item].Equals(new LinieS(null, null)))
                {
                    entferneListe.Add(item);
                }
                else
                {
                    // Replacement happens in place, so the merged edge keeps the position of the
                    // original in the list.
                    Randkanten[Randkanten.IndexOf(item)] = aenderungsDic[item];
                }
            }
            foreach (var item in entferneListe)
            {
                Randkanten.Remove(item);
            }
        }

        /// <summary>
        /// Always replaces the edge list. With fewer than two points it stays empty, and otherwise
        /// Punkte is closed as a side effect. Example: A,B,C becomes A,B,C,A with edges AB, BC, CA,
        /// and the edges reuse the same PunktS instances as Punkte.
        /// </summary>
        public void AktualisiereRandKanten()
        {
            Randkanten = new List<LinieS>();
            if (Punkte.Count < 2)
            {
                return;
            }

            Schliesse();
            //Bilde Randkanten
            for (int i = 0; i < Punkte.Count - 1; i++)
            {
                Randkanten.Add(new LinieS(Punkte[i], Punkte[i + 1]));
            }
        }

        /// <summary>
        /// Rebuilds Punkte as the start point of each edge, in list order, and leaves the ring
        /// open. Example: edges AB, BC first get the closing edge CA, then give A, B, C.
        /// </summary>
        public void ErsetzePunkteMitRandKanten()
        {
            // Punkte is emptied before the chain check, so when the exception below is thrown, the
            // point list is left empty and the closing edge may already have been added.
            Punkte = new List<PunktS>();

            if (Randkanten[Randkanten.Count - 1].Punkt2 != Randkanten[0].Punkt1)
            {
                Randkanten.Add(new LinieS(Randkanten[Randkanten.Count - 1].Punkt2, Randkanten[0].Punkt1));
            }
            //Geordnete Punkte erstellen
            for (int i = 0; i < Randkanten.Count - 1; i++)
            {
                // Each edge must end where the next one starts; list order is not repaired here
                // (SortRandKanten does that).
                if (Randkanten[i].Punkt2 != Randkanten[i+1].Punkt1)
                {
                    throw new Exception(StringLookup.StringTable.GetThirdString());
                }
                Punkte.Add(Randkanten[i].Punkt1);
            }
            Punkte.Add(Randkanten[Randkanten.Count - 1].Punkt1);
        }

        /// <summary>
        /// Reorders the edges into one chain: it starts at the edge whose start point is nearest
        /// the lower bounding corner of all start points, and then always takes the edge that
        /// starts where the previous one ended. The edges must form a single closed loop. An empty
        /// list makes Min throw, and a missing successor, or a second loop left over, makes First
        /// throw.
        /// </summary>
        public void SortRandKanten()
        {
            var punktePoly = Randkanten.Select(o => o.Punkt1).ToList();
            var poly = new PolygonS(punktePoly);
            var min = poly.MinPunktBegrenzungsKasten();
            var abstände = punktePoly.Select(o => o.AbstandZu(min)).ToList();
            var index = abstände.IndexOf(abstände.Min());

            var start = Randkanten.First(o => o.Punkt1 == punktePoly[index]);
            var sortRandKanten = new List<LinieS>() { start };
            Randkanten.Remove(start);

            while (Randkanten.Count > 0)
            {
                var hit = Randkanten.First(o => o.Punkt1 == sortRandKanten[sortRandKanten.Count - 1].Punkt2);
                sortRandKanten.Add(hit);
                Randkanten.Remove(hit);
            }
            Randkanten = sortRandKanten;
        }

        /// <summary>
        /// Removes from this polygon the edges of the other polygon that also occur here in either
        /// direction. Matching is direction-insensitive, but List.Remove deletes only the first
        /// element equal under LinieS's own equality, once for each queued edge. The final Distinct
        /// collapses any remaining duplicates.
        /// </summary>
        public void EntferneGemeinsameRandKanten(PolygonS anderer)
        {
            List<LinieS> entferne = new List<LinieS>();

            foreach (var item in anderer.Randkanten)
            {
                var anzahl = Randkanten.Count(o => o.Punkt1 == item.Punkt1 && o.Punkt2 == item.Punkt2
                                                || o.Punkt1 == item.Punkt2 && o.Punkt2 == item.Punkt1);
                if (anzahl > 0 && !entferne.Contains(item))
                {
                    entferne.Add(item);
                }
            }
            foreach (var item in entferne)
            {
                Randkanten.Remove(item);
            }
            Randkanten = Randkanten.Distinct().ToList();
        }

        /// <summary>
        /// Drops every edge that occurs more than once in either direction, keeping no copy.
        /// Example: with both AB and BA present, each counts 2, both are queued, and both are
        /// removed, so an edge shared between two outlines disappears entirely.
        /// </summary>
        public void EntferneDuplizierteRandKanten()
        {
            List<LinieS> entferne = new List<LinieS>();

            foreach (var item in Randkanten)
            {
                var anzahl = Randkanten.Count(o => o.Punkt1 == item.Punkt1 && o.Punkt2 == item.Punkt2
                                                || o.Punkt1 == item.Punkt2 && o.Punkt2 == item.Punkt1);
                if (anzahl > 1 && !entferne.Contains(item))
                {
                    entferne.Add(item);
                }
            }
            foreach (var item in entferne)
            {
                Randkanten.RemoveAll(o => o.Punkt1 == item.Punkt1 && o.Punkt2 == item.Punkt2);
            }
            Randkanten = Randkanten.Distinct().ToList();
        }


        /// <summary>
        /// Unlike EntferneDuplikate, every point occurring more than once is removed completely.
        /// Example: a closed ring A,B,C,A becomes B,C, losing its start vertex.
        /// </summary>
        public void EntferneDupliziertePunkte()
        {
            List<PunktS> entferne = new List<PunktS>();

            foreach (var item in Punkte)
            {
                var anzahl = Punkte.Count(o => o == item);
                if (anzahl > 1 && !entferne.Contains(item))
                {
                    entferne.Add(item);
                }
            }
            foreach (var item in entferne)
            {
                Punkte.RemoveAll(o => o == item);
            }
            Punkte = Punkte.Distinct().ToList();
        }

        /// <summary>
        /// Moves vertices so that the two endpoints of each edge are neighbours in Punkte. The
        /// later endpoint is moved next to the earlier one, unless they sit at the first and last
        /// position, which already touch across the ring's wrap. Example: A,C,B with edge AB
        /// becomes A,B,C.
        /// </summary>
        public void HalteRandpunkteZusammen()
        {
            foreach (var rand in Randkanten)
            {
                if (Punkte.Contains(rand.Punkt1)
                    && Punkte.Contains(rand.Punkt2)
                    && (Punkte.IndexOf(rand.Punkt2) > Punkte.IndexOf(rand.Punkt1)))
                {
                    if (Punkte.IndexOf(rand.Punkt1) != 0
                        || Punkte.IndexOf(rand.Punkt2) != Punkte.Count - 1)
                    {
                        Punkte.Remove(rand.Punkt2);
                        Punkte.Insert(Punkte.IndexOf(rand.Punkt1) + 1, rand.Punkt2);
                    }
                }
                if (Punkte.Contains(rand.Punkt1)
                    && Punkte.Contains(rand.Punkt2)
                    && (Punkte.IndexOf(rand.Punkt2) < Punkte.IndexOf(rand.Punkt1)))
                {
                    if (Punkte.IndexOf(rand.Punkt2) != 0
                        || Punkte.IndexOf(rand.Punkt1) != Punkte.Count - 1)
                    {
                        Punkte.Remove(rand.Punkt1);
                        // Removing P1, which sits after P2, leaves P2's index unchanged, so the
                        // insert places P1 directly in front of P2.
                        Punkte.Insert(Punkte.IndexOf(rand.Punkt2), rand.Punkt1);
                    }
                }
            }
        }
        
        /// <summary>
        /// Runs the point and hole cleanups in order: point deduplication first, which leaves the
        /// ring open, then the hole steps, and then a fresh edge list, which closes the ring again.
        /// </summary>
        public void VereinfacheGeometrie()
        {
            EntferneDuplikate();
            EntferneUngueltigeAussparungen();
            KombiniereOeffnungen();
            EntferneAussparungenVomRand();
            AktualisiereRandKanten();
            Schliesse();
        }


        /// <summary>
        /// Replaces each point and each edge endpoint with its Round result, and recurses into the
        /// holes. The edges are built from rounded endpoints separately, not from the new Punkte
        /// entries.
        /// </summary>
        public void RundeAllePunkte()
        {
            Punkte = Punkte.Select(o => o.Round()).ToList();
            List<LinieS> tmpRand = new List<LinieS>();
            foreach (var item in Randkanten)
            {
                tmpRand.Add( new LinieS(item.Punkt1.Round(), item.Punkt2.Round()));
            }
            Randkanten = tmpRand;

            foreach (var item in Aussparungen)
            {
                item.RundeAllePunkte();
            }
        }

        /// <summary>
        /// Aussparungen is empty while UeberlappeMit runs, so those calls see this polygon without
        /// holes. Each result goes through FuegeAussparungHinzu into the new hole list.
        /// </summary>
        public void KombiniereOeffnungen()
        {
            List<PolygonS> tmpListe = new List<PolygonS>(Aussparungen);
            Aussparungen = new List<PolygonS>();
            List<PolygonS> aussparungNeu = new List<PolygonS>();
            foreach (var item in tmpListe)
            {
                aussparungNeu.FuegeAussparungHinzu(this.UeberlappeMit(item));
            }

            Aussparungen = new List<PolygonS>(aussparungNeu);
        }

        /// <summary>
        /// Takes out every hole for which LiegtAmRand is true and folds it into the outline with
        /// SchliesseAus, one after another, so each later hole works on the outline already changed
        /// by the earlier ones. Only the result's Punkte is kept, and Randkanten is left as before.
        /// </summary>
        public void EntferneAussparungenVomRand()
        {
            List<PolygonS> tmpListe = new List<PolygonS>(Aussparungen);
            Aussparungen = new List<PolygonS>();
            List<PolygonS> aussparungNeu = new List<PolygonS>();

            //Entferne Aussparungen die, die Kante berühren
            foreach (var item in tmpListe)
            {
                if (this.LiegtAmRand(item))
                {
                    aussparungNeu.Add(item);
                }
            }
            foreach (var item in aussparungNeu)
            {
                tmpListe.Remove(item);
                PolygonS tmpPolygon = this.SchliesseAus(item);
                this.Punkte = tmpPolygon.Punkte;
            }

            Aussparungen = new List<PolygonS>(tmpListe);
        }

        /// <summary>
        /// Keeps only the holes that IstAussparungGueltig accepts. The hole list is empty while the
        /// checks run.
        /// </summary>
        public void EntferneUngueltigeAussparungen()
        {
            List<PolygonS> tmpListe = new List<PolygonS>(Aussparungen);
            List<PolygonS> aussparungDel = new List<PolygonS>();
            Aussparungen = new List<PolygonS>();

            //Entferene falsche Aussparungen
            foreach (var item in tmpListe)
            {
                if (!this.IstAussparungGueltig(item))
                {
                    aussparungDel.Add(item);
                }
            }
            foreach (var item in aussparungDel)
            {
                tmpListe.Remove(item);
            }

            Aussparungen = new List<PolygonS>(tmpListe);
        }

        /// <summary>
        /// Appends the same PunktS instance as Punkte[0], which lets ZieheAb and Addiere recognise
        /// the closing copy by reference. An empty list throws.
        /// </summary>
        public void Schliesse()
        {
            if (Punkte[Punkte.Count - 1] != Punkte[0])
            {
                Punkte.Add(Punkte[0]);
            }
        }

        /// <summary>
        /// Removes only one trailing copy. An empty list throws.
        /// </summary>
        public void Oeffne()
        {
            if (Punkte[Punkte.Count - 1] == Punkte[0])
            {
                Punkte.RemoveAt(Punkte.Count - 1);
            }
        }

        public bool IstGeschlossen()
        {
            return (Punkte[Punkte.Count - 1] == Punkte[0]);
        }

        public bool IstOffen()
        {
            return (Punkte[Punkte.Count - 1] != Punkte[0]);
        }

        /// <summary>
        /// Reverses the points in place; a closed ring stays closed, since its equal first and last
        /// points swap. Randkanten is not updated.
        /// </summary>
        public void DrehUm()
        {
            Punkte.Reverse();
        }
        /// <summary>
        /// Compares position by position, with each coordinate allowed to differ by up to
        /// PunktS.Toleranz. Unlike Equals, there is no rotation of the start point, and a closed
        /// ring never matches its open form, because the counts differ.
        /// </summary>
        public bool ListIdentisch(List<PunktS> iPunkte)
        {
            if (Punkte.Count != iPunkte.Count)
            {
                return false;
            }
            for (int i = 0; i < Punkte.Count; i++)
            {
                if (Math.Abs(Punkte[i].X - iPunkte[i].X) > PunktS.Toleranz)
                {
                    return false;
                }
                if (Math.Abs(Punkte[i].Y - iPunkte[i].Y) > PunktS.Toleranz)
                {
                    return false;
                }
                if (Math.Abs(Punkte[i].Z - iPunkte[i].Z) > PunktS.Toleranz)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Shifts the points of um, not of this polygon, by -p in place, and returns the same
        /// object. The filter keeps only the first occurrence of each instance, so a closing point
        /// that is the same object as the first is shifted once, not twice. Any other polygon or
        /// edge that holds these instances moves with them.
        /// </summary>
        public PolygonS ZieheAb(PolygonS um, PunktS p)
        {
            foreach (var item in um.Punkte.Where((o, i) => um.Punkte.FindIndex(q => ReferenceEquals(q, o)) == i))
            {
                item.X -= p.X;
                item.Y -= p.Y;
                item.Z -= p.Z;
            }
            return um;
        }

        /// <summary>
        /// Mirror of ZieheAb: shifts um's points by +p in place, and instances repeated by
        /// reference are shifted once.
        /// </summary>
        public PolygonS Addiere(PolygonS um, PunktS p)
        {
            foreach (var item in um.Punkte.Where((o, i) => um.Punkte.FindIndex(q => ReferenceEquals(q, o)) == i))
            {
                item.X += p.X;
                item.Y += p.Y;
                item.Z += p.Z;
            }
            return um;
        }

        /// <summary>
        /// Builds an axis-aligned rectangle at height einfuegPkt.Z, with its first corner at
        /// einfuegPkt offset by deltaX and deltaY. Example: einfuegPkt (0,0,5), delta (1,2), laenge
        /// 3, hoehe 4 gives (1,2,5), (4,2,5), (4,6,5), (1,6,5), closed with a fifth point. For
        /// positive sizes the corners run counterclockwise.
        /// </summary>
        public static PolygonS GetRechteckUmriss(PunktS einfuegPkt, double deltaX, double deltaY, double laenge, double hoehe)
        {
            // The collection initializer calls Add on the list already created by the field
            // initializer.
            PolygonS rechteck = new PolygonS
            {
                Punkte =
                {
                    new PunktS(einfuegPkt.X + deltaX, einfuegPkt.Y + deltaY, einfuegPkt.Z),
                    new PunktS(einfuegPkt.X + deltaX + laenge, einfuegPkt.Y + deltaY, einfuegPkt.Z),
                    new PunktS(einfuegPkt.X + deltaX + laenge, einfuegPkt.Y + deltaY + hoehe, einfuegPkt.Z),
                    new PunktS(einfuegPkt.X + deltaX, einfuegPkt.Y + deltaY + hoehe, einfuegPkt.Z)
                }
            };
            rechteck.Schliesse();
            return rechteck;
        }

        /// <summary>
        /// Two rings are equal when they have the same point count and orientation and the same
        /// sequence after both are rotated to start at the first of this ring's points that the
        /// other one contains. Empty or null lists, or a null argument, give false.
        /// </summary>
        public bool Equals(PolygonS anderer)
        {
            if (Punkte == null || anderer?.Punkte == null || Punkte.Count != anderer.Punkte.Count || Punkte.Count == 0 ||
                anderer.Punkte.Count == 0)
            {
                return false;
            }
            if (this.Drehsinn() != anderer.Drehsinn())
            {
                return false;
            }

            PunktS gleicherPunkt = new PunktS();
            bool gefunden = false;
            foreach (var punkt in Punkte)
            {
                if (anderer.Punkte.Contains(punkt))
                {
                    gleicherPunkt = punkt;
                    gefunden = true;
                    break;
                }
            }
            if (!gefunden)
            {
                return false;
            }

            // Copies are passed, so the stored point lists keep their order.
            var punkteSelber = OperationenPunktS.OrdneNachNeuemStartPunktUm(new List<PunktS>(Punkte), gleicherPunkt);
            var punkteAnderer = OperationenPunktS.OrdneNachNeuemStartPunktUm(new List<PunktS>(anderer.Punkte), gleicherPunkt);

            for (int i = 0; i < punkteSelber.Count; i++)
            {
                if (punkteSelber[i] != punkteAnderer[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Summing makes the hash independent of the start point, which matches Equals treating
        /// rotated rings as equal. In the default unchecked context the sum wraps on overflow.
        /// </summary>
        public override int GetHashCode()
        {
            int gesamt = 0;
            foreach (var oPunkt in Punkte)
            {
                gesamt += oPunkt.GetHashCode();
            }
            gesamt += this.Drehsinn().GetHashCode();
            return gesamt;
        }
    }
}
