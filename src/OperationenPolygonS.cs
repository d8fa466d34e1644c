using System;
using System.Collections.Generic;
using System.Linq;
using MathNet.Spatial.Euclidean;

namespace Ixlavio.Common.Geometrie
{
    public static class OperationenPolygonS
    {
        #region ZweiDimesional

        /// <summary>
        /// Entfernt Teile einer Liste von PolygonS die in einem weiteren PolygonS liegen.
        /// </summary>
        public static List<PolygonS> KontraValenz(this List<PolygonS> geschnittenePolygone)
        {
            var ueberschneidung = geschnittenePolygone.Ueberschneidung();
            return new List<PolygonS>(geschnittenePolygone).Select(b => b.SchliesseAus(ueberschneidung)).ToList();
        }

        /// <summary>
        /// Bildet Schnittmenge einer Liste von PolygonS.
        /// </summary>
        public static PolygonS Ueberschneidung(this List<PolygonS> geschnittenePolygone)
        {
            var poly = PolygonS.BildeMaxPoly2D();
            foreach (var polygon in geschnittenePolygone)
            {
                poly = polygon.UeberlappeMit(poly);
            }
            return poly;
        }


        /// <summary>
        /// Verschiebt die Kanten abwechselnd nach außen und innen. Berechnet den neuen Schnittpunkt der verschobenen-
        /// Linien.
        /// </summary>
        public static PolygonS VersatzMitAussparungenAlternierend(this PolygonS poly, double offset)
        {
            var res = poly.Versatz(offset, false);
            foreach (var ausspar in poly.Aussparungen)
            {
                res.Aussparungen.Add(ausspar.Versatz(-offset, false));
            }
            return res;
        }

        public static PolygonS Versatz(this PolygonS poly, double offset, bool mitAussparungen = true)
        {
            offset = -offset;
            var neuePunkte = new List<PunktS>(poly.Punkte.Count);
            var cnt = poly.Punkte.Count;
            if (cnt > 1 && poly.IstGeschlossen()) cnt--; // der wiederholte Endpunkt zählt nicht als eigene Ecke
            for (var i = 0; i < cnt; i++)
            {
                var i_prev = i - 1;
                if (i_prev < 0) i_prev += cnt;

                var i_next = (i + 1) % cnt;

                var v1 = new Vector3D(poly.Punkte[i].X - poly.Punkte[i_prev].X,
                    poly.Punkte[i].Y - poly.Punkte[i_prev].Y, 0);
                v1 = offset * v1.Normalize();
                var n1 = new Vector3D(-v1.Y, v1.X, 0);
                var offset1Prev = new PunktS((float) (poly.Punkte[i_prev].X + n1.X),
                    (float) (poly.Punkte[i_prev].Y + n1.Y));
                var offset1 = new PunktS((float) (poly.Punkte[i].X + n1.X), (float) (poly.Punkte[i].Y + n1.Y));

                var v2 = new Vector3D(poly.Punkte[i_next].X - poly.Punkte[i].X,
                    poly.Punkte[i_next].Y - poly.Punkte[i].Y, 0);
                v2 = offset * v2.Normalize();
                var n2 = new Vector3D(-v2.Y, v2.X, 0);
                var offset2 = new PunktS((float) (poly.Punkte[i].X + n2.X), (float) (poly.Punkte[i].Y + n2.Y));
                var offset2Next = new PunktS((float) (poly.Punkte[i_next].X + n2.X),
                    (float) (poly.Punkte[i_next].Y + n2.Y));

                // auf einer Geraden sind die verschobenen Kanten parallel und treffen sich im verschobenen Punkt
                neuePunkte.Add(GetOrientierung(poly.Punkte[i_prev], poly.Punkte[i], poly.Punkte[i_next]) == Orientierung.Kollinear
                    ? offset1 : SchnittPunktZwischen(offset1Prev, offset1, offset2, offset2Next));
            }
            var neuerPoly = new PolygonS(neuePunkte);
            if (cnt < poly.Punkte.Count) neuerPoly.Schliesse();
            if (mitAussparungen)
            {
                foreach (var ausspar in poly.Aussparungen)
                {
                    neuerPoly.Aussparungen.Add(new PolygonS(ausspar.Versatz(offset, false).Punkte));
                }
            }
            return neuerPoly;
        }

        public static List<PunktS> VerschiebePunkteLinear(this List<PunktS> inListe, PunktS bezug)
        {
            return inListe.Select(p => p - bezug).ToList();
        }

        /// <summary>
        /// enthält der <paramref name="aussparungen"/> eine weitere Öffnung die diese berührt, geschnitten oder verschachtelt
        /// wird sie mit ihr Zusammengefasst.
        /// </summary>
        public static void FuegeAussparungHinzu(this List<PolygonS> aussparungen, PolygonS oeffnung)
        {
            var revised = new PolygonS(oeffnung);
            var toRemove = new List<PolygonS>();
            foreach (var o in aussparungen)
            {

                if (o.IstGeschnittenMit(revised))
                {
                    revised = o.VereineMit(revised);
                    toRemove.Add(o);
                }
            }
            foreach (var polygon in toRemove)
            {
                aussparungen.Remove(polygon);
            }
            aussparungen.Add(revised);
        }


        /// <summary>
        ///  Fügt einen Punkt <paramref name="pkt"/> in einen <paramref name="poly"/> ein.
        /// </summary>
        /// <param name="poly"> das Polygon in das der Punkt eingefügt wird. </param>
        /// <param name="pkt"> der Punkt der Hinzugufügt wird. </param>
        public static bool FuegePunktHinzu(this PolygonS poly, PunktS pkt)
        {
            if (poly.Punkte.Contains(pkt)) return false;
            var filledOpen = poly.IstOffen();
            poly.Schliesse();
            var pos = 0;
            var getroffen = false;
            for (var i = 0; i < poly.Punkte.Count - 1; i++)
            {
                if (OperationenPunktS.AufLinie(pkt, poly.Punkte[i], poly.Punkte[i + 1]))
                {
                    pos = i + 1;
                    getroffen = true;
                    break;
                }
            }
            if (getroffen) poly.Punkte.Insert(pos, pkt);
            if (filledOpen) poly.Oeffne();
            return getroffen;
        }

        /// <summary>
        /// Schließt ein Polygon aus, falls beide sich schneiden.
        /// </summary>
        /// <returns> das Polygon das bereinigt wurde übrig bleibt. </returns>
        public static PolygonS SchliesseAus(this PolygonS poly, PolygonS polyZumAusschliessen)
        {
            if (!poly.IstGeschnittenMit(polyZumAusschliessen)) return new PolygonS(poly);

            var ausgeschnittener = poly.UeberlappeMit(polyZumAusschliessen);

            var revidiert = new PolygonS(new List<PunktS>(poly.Punkte));
            foreach (var pkt in ausgeschnittener.Punkte)
                revidiert.FuegePunktHinzu(pkt);

            if (revidiert.Drehsinn() == ausgeschnittener.Drehsinn())
                ausgeschnittener.DrehUm();

            ausgeschnittener.AktualisiereRandKanten();
            revidiert.AktualisiereRandKanten();
            var poly2D = new PolygonS()
            {
                Randkanten = revidiert.Randkanten.Concat(ausgeschnittener.Randkanten).ToList()
            };
            poly2D.EntferneDuplizierteRandKanten();
            poly2D.SortRandKanten();
            poly2D.ErsetzePunkteMitRandKanten();
            int cnt;
            do
            {
                cnt = poly2D.Randkanten.Count;
                poly2D.RandKantenAufRaeumen();
                poly2D.ErsetzePunkteMitRandKanten();
            } while (cnt != poly2D.Randkanten.Count);
            return poly2D;
        }

        /// <summary>
        /// Vereint die Schnittmengen von <paramref name="poly"/> und <paramref name="polyZumVereinen"/>
        /// </summary>
        public static PolygonS VereineMit(this PolygonS poly, PolygonS polyZumVereinen)
        {
            // ist kein Überschneidung vorhanden wird Polygon 1 zurückgegeben
            if (!poly.IstGeschnittenMit(polyZumVereinen)) return new PolygonS(poly);

            var anderer = new PolygonS(new List<PunktS>(polyZumVereinen.Punkte));
            if (anderer.Drehsinn() != poly.Drehsinn()) anderer.DrehUm();

            var jetzt = new PolygonS(new List<PunktS>(poly.Punkte));
            var neu = new PolygonS(anderer.Punkte);
            var ueberlappung = poly.UeberlappeMit(anderer);
            ueberlappung.AktualisiereRandKanten();
            if (ueberlappung.Punkte.Count <= 0)
            {
                foreach (var pkt in poly.Punkte)
                    neu.FuegePunktHinzu(pkt);
                foreach (var pkt in anderer.Punkte) jetzt.FuegePunktHinzu(pkt);
            }
            foreach (var pkt in ueberlappung.Punkte)
            {
                jetzt.FuegePunktHinzu(pkt);
                neu.FuegePunktHinzu(pkt);
            }

            jetzt.AktualisiereRandKanten();
            neu.AktualisiereRandKanten();

            var poly2D = new PolygonS()
            {
                Randkanten = jetzt.Randkanten.Concat(neu.Randkanten).ToList(),
            };
            poly2D.EntferneGemeinsameRandKanten(ueberlappung);
            poly2D.EntferneDuplizierteRandKanten();
            poly2D.SortRandKanten();
            poly2D.ErsetzePunkteMitRandKanten();
            int cnt;
            do
            {
                cnt = poly2D.Randkanten.Count;
                poly2D.RandKantenAufRaeumen();
                poly2D.ErsetzePunkteMitRandKanten();
            } while (cnt != poly2D.Randkanten.Count);
            return poly2D;
        }

        /// <summary>
        /// Überlappt einen Teil dieses PolygonS mit einem Anderen.
        /// </summary>
        /// <param name="anderer"> das Querschneidende Polygon.</param>
        public static PolygonS UeberlappeMit(this PolygonS poly, PolygonS anderer)
        {
            var poly2D = new PolygonS(poly);
            var andererKopie = new PolygonS(anderer);

            var oeffnungen = new List<PolygonS>(poly.Aussparungen);
            var weitereOeffnung = new List<PolygonS>(anderer.Aussparungen);
            // löscht die Oeffnungen
            poly2D.Aussparungen = new List<PolygonS>();
            andererKopie.Aussparungen = new List<PolygonS>();

            if (poly2D.Drehsinn() != andererKopie.Drehsinn()) andererKopie.DrehUm();
            if (!poly2D.IstGeschnittenMit(andererKopie)) return new PolygonS();
            if (poly2D.Beinhaltet(andererKopie)) return new PolygonS(andererKopie)
                { Aussparungen = oeffnungen.Concat(weitereOeffnung).Select(andererKopie.UeberlappeMit).Where(o => o.Punkte.Count > 0).ToList() };
            if (andererKopie.Beinhaltet(poly2D)) return new PolygonS(poly2D)
                { Aussparungen = oeffnungen.Concat(weitereOeffnung).Select(poly2D.UeberlappeMit).Where(o => o.Punkte.Count > 0).ToList() };
            poly2D.Schliesse();
            andererKopie.Schliesse();
            var ueberlappung1 = SchnittPunkteMitAnderem(poly2D, andererKopie);
            var ueberlappung2 = SchnittPunkteMitAnderem(andererKopie, poly2D);
            var gemeinsam = new List<PunktS>();
            var start = new PunktS();
            // suche nach dem ersten gemeinsamen Punkt der überlappenden Poly
            var gemeinsamGefunden = false;
            foreach (var pkt in ueberlappung1)
            {
                if (ueberlappung2.Contains(pkt))
                {
                    start = pkt;
                    gemeinsamGefunden = true;
                    break;
                }
            }
            if (!gemeinsamGefunden) return new PolygonS(); // keine Gemeinsamkeitspunkte gefunden

            ueberlappung1 = OperationenPunktS.OrdneNachNeuemStartPunktUm(ueberlappung1.Distinct().ToList(), start);
            ueberlappung2 = OperationenPunktS.OrdneNachNeuemStartPunktUm(ueberlappung2.Distinct().ToList(), start);

            var pos1 = 0; // der gerade kopierte Punkt aus ueberlappung1
            var pos2 = 0; // der gerade kopierte Punkt aus ueberlappung2
            for (var i = 0; i < ueberlappung1.Count * ueberlappung2.Count; i++)
            {
                pos1 = Math.Min(pos1, ueberlappung1.Count - 1);
                pos2 = Math.Min(pos2, ueberlappung2.Count - 1);
                if (ueberlappung1[pos1] == ueberlappung2[pos2])
                {
                    if (!gemeinsam.Contains(ueberlappung1[pos1]))
                        gemeinsam.Add(new PunktS(ueberlappung1[pos1]));
                    if (pos1 == ueberlappung1.Count - 1 && pos2 == ueberlappung2.Count - 1) break;
                    pos1++;
                    pos2++;
                    continue;
                }
                if (!ueberlappung1.Contains(ueberlappung2[pos2]))
                {
                    if (!gemeinsam.Contains(ueberlappung2[pos2]))
                        gemeinsam.Add(new PunktS(ueberlappung2[pos2]));
                    if (pos1 == ueberlappung1.Count - 1 && pos2 == ueberlappung2.Count - 1) break;
                    pos2++;
                    continue;
                }
                if (!ueberlappung2.Contains(ueberlappung1[pos1]))
                {
                    if (!gemeinsam.Contains(ueberlappung1[pos1]))
                        gemeinsam.Add(new PunktS(ueberlappung1[pos1]));
                    if (pos1 == ueberlappung1.Count - 1 && pos2 == ueberlappung2.Count - 1) break;
                    pos1++;
                    continue;
                }
                if (ueberlappung1.IndexOf(ueberlappung2[pos2]) <= pos1)
                    if (!gemeinsam.Contains(ueberlappung2[pos2]))
                        gemeinsam.Add(new PunktS(ueberlappung2[pos2]));
                if (ueberlappung2.IndexOf(ueberlappung1[pos1]) <= pos2)
                    if (!gemeinsam.Contains(ueberlappung1[pos1]))
                        gemeinsam.Add(new PunktS(ueberlappung1[pos1]));

                if (ueberlappung1.IndexOf(ueberlappung2[pos2]) >
                    ueberlappung2.IndexOf(ueberlappung1[pos1])) pos2++;
                else pos1++;
            }
            var neuesPoly = new PolygonS(gemeinsam);
            neuesPoly.Aussparungen.AddRange(oeffnungen);
            neuesPoly.Aussparungen.AddRange(weitereOeffnung);
            neuesPoly.VereinfacheGeometrie();
            neuesPoly.EntferneKollinearePunkte();
            return neuesPoly;
        }

        /// <summary>
        ///  Bildet eine Liste von Punkten die des Basis Polygon (<paramref name="b"/>) auf dem ein anderes zweites Polygon
        /// (<paramref name="c"/>) liegen, sortiert nach Startpunkt und Ende des <paramref name="b"/> Polygonzuges.
        /// Berücksichtigt keime Punkte die auf der Kante liegen.
        /// </summary>
        /// <param name="b"> das Basis Polygon </param>
        /// <param name="c"> das zweite Polygon das geschnitten wird </param>
        /// <returns> eine  nach Startpunkt und Ende des <paramref name="b"/> Polygonzuges sortiert Liste der
        /// Punkte von <paramref name="c"/> mit Punkten ohne überschneidungen. </returns>
        private static List<PunktS> SchnittPunkteMitAnderem(this PolygonS b, PolygonS c)
        {
            var bSchnittc = new List<PunktS>();
            for (var i = 0; i < b.Punkte.Count - 1; i++)
            {
                if (c.Beinhaltet(b.Punkte[i]) && !c.IstPunktAmRand(b.Punkte[i])) { bSchnittc.Add(b.Punkte[i]); }

                foreach (var pkt in c.SchnittPunkteMit(b.Punkte[i], b.Punkte[i + 1]))
                {
                    if (b.IsValidSchnittPunkt(pkt, c))
                    {
                        bSchnittc.Add(new PunktS(pkt));
                    }
                }
            }
            return bSchnittc;
        }

        /// <summary>
        /// Schaut ob der Punkte in <paramref name="pkt"/> auf einer Kante Liegt und noch von einem anderen PolygonS
        /// beinhaltet wird.
        /// </summary>
        /// <param name="b">erstes Polygon </param>
        /// <param name="pkt">der zu überprüfende Punkt</param>
        /// <param name="d">das zweite Polygon </param>
        /// <returns> Ob der Punkt gezählt werden soll. </returns>
        private static bool IsValidSchnittPunkt(this PolygonS b, PunktS pkt, PolygonS d)
        {
            var istOffenb = b.IstOffen();
            var istOffenc = d.IstOffen();
            b.Schliesse();
            d.Schliesse();
            var richtPunkte = AufWelchemSegmentInWelcherRichtungLiegt(b, pkt);
            richtPunkte.AddRange(AufWelchemSegmentInWelcherRichtungLiegt(d, pkt));

            var richt = richtPunkte.Distinct().ToList();
            var testPunkts = new List<PunktS>();
            foreach (var p in richt)
            {
                testPunkts.Add(pkt + p * PunktS.Toleranz * 10);
            }
            var valids = new List<bool>();
            var notvalids = new List<bool>();
            foreach (var pu in testPunkts)
            {
                valids.Add(b.Beinhaltet(pu) && d.Beinhaltet(pu) && (!b.IstPunktAmRand(pu) || !d.IstPunktAmRand(pu)));
                notvalids.Add((b.IstPunktAmRand(pu) && d.IstPunktAmRand(pu)));
            }

            if (istOffenb) b.Oeffne();
            if (istOffenc) d.Oeffne();

            return valids.Count(v => v == true) > 0 || notvalids.Count(v => v == true) > 1;
        }

        /// <summary>
        /// Schaut für jeden Teil des Polygonzuges in welche Richtung die Polygonzuglinie geht. Ist der Punkt auf
        /// der Polygon-Zuglinie wird die Richtung genommen. Der Punkt wird aber nicht berücksichtigt.
        /// </summary>
        public static List<PunktS> AufWelchemSegmentInWelcherRichtungLiegt(this PolygonS poly,
                                                                           PunktS pkt)
        {
            var istOffenb = poly.IstOffen();
            var ret = new List<PunktS>(4);
            for (var i = 0; i < poly.Punkte.Count - 1; i++)
            {
                if (OperationenPunktS.AufLinie(pkt, poly.Punkte[i], poly.Punkte[i + 1]))
                {
                    if (pkt != poly.Punkte[i])
                        ret.Add((poly.Punkte[i] - pkt) / OperationenPunktS.Betrag(poly.Punkte[i] - pkt));
                    if (pkt != poly.Punkte[i + 1])
                        ret.Add((poly.Punkte[i + 1] - pkt) / OperationenPunktS.Betrag(poly.Punkte[i + 1] - pkt));
                }
            }
            if (istOffenb) poly.Oeffne();
            return ret;
        }

        /// <summary>
        /// prüft ob der Punkt <paramref name="pkt"/> im Polygon <paramref name="poly"/> liegt.
        /// </summary>
        /// <returns>gibt WAHR, wenn der Punkt im Polygon liegt</returns>
        public static bool Beinhaltet(this PolygonS poly, PunktS pkt)
        {
            foreach (var polygon in poly.Aussparungen)
            {
                if (polygon.Beinhaltet(pkt)) return false;
            }

            if (poly.IstPunktAmRand(pkt)) return true;

            // 1.Schnittpunkte
            var schnit_pkts = poly.SchnittPunkteMit(pkt, new PunktS(PunktS.MaxValue, pkt.Y));
            var gem_pkts = OperationenPunktS.GemeinsamePunkteMit(poly.Punkte, schnit_pkts.Distinct().ToList());

            // 2.gemeinsame Schnittpunkte mit genau einem höher liegenden Nachbarn
            var anz_pkt = 0;
            foreach (var gem_pkt in gem_pkts)
            {
                var bef = OperationenPunktS.NachbarVor(poly.Punkte, gem_pkt).Y; // punkt_davor
                var nach = OperationenPunktS.NachbarNach(poly.Punkte, gem_pkt).Y; // punkt_danach
                if (bef > pkt.Y ^ nach > pkt.Y) ++anz_pkt;
            }
            return ((schnit_pkts.Except(gem_pkts).Count() + anz_pkt) % 2) == 1;
        }

        /// <summary>
        /// Prüft ob das <paramref name="poly"/> das <paramref name="anderer"/> umfasst.
        /// </summary>
        /// <param name="poly">poly</param>
        /// <param name="anderer">Andere</param>
        public static bool Beinhaltet(this PolygonS poly, PolygonS anderer)
        {
            if (anderer.Punkte.Any(ap => !poly.Beinhaltet(ap)))
            {
                return false;
            }
            if (poly.Aussparungen.Any(aa => aa.IstGeschnittenMit(anderer)))
            {
                return false;
            }
            return !poly.SchneidenSich(anderer);
        }

        /// <summary>
        /// prüft of ein Poly am Rand des Polys <paramref name="poly"/> liegt.
        /// </summary>
        public static bool LiegtAmRand(this PolygonS poly, PolygonS anderer)
        {
            return anderer.Punkte.Any(ap => poly.IstPunktAmRand(ap));
        }

        /// <summary>
        /// Prüft ob eine Oeffnung (<paramref name="oeff"/>) in dem Polygon (<paramref name="poly"/>) gültig ist.
        /// Die Öffnung ist dann gültig wenn:
        /// - das Polygon die Öffnung vollständig beinhaltet
        /// - Öffnung überlappt sich teilweise mit dem Außen der Polygons (nur am Rand und Diagonale Überlappung zählen)
        /// </summary>
        /// <param name="poly">das eigentliche PolygonS</param>
        /// <param name="oeff">die zu überprüfende Öffnung</param>
        public static bool IstAussparungGueltig(this PolygonS poly, PolygonS oeff)
        {
            if (poly.Beinhaltet(oeff))
                return true;
            if (!poly.IstGeschnittenMit(oeff)) return false;

            var istOffenb = poly.IstOffen();
            var istOffenc = oeff.IstOffen();
            poly.Schliesse();
            oeff.Schliesse();
            var ueberlappung1 = SchnittPunkteMitAnderem(poly, oeff);
            var ueberlappung2 = SchnittPunkteMitAnderem(oeff, poly);
            var gemeinsam = ueberlappung1.Union(ueberlappung2);
            if (istOffenb) poly.Oeffne();
            if (istOffenc) oeff.Oeffne();
            return gemeinsam.Count() > 2;
        }

        /// <summary>
        /// Prüft ob die Polygone ineinander verschachtelt (überlappen) sind.
        /// </summary>
        /// <param name="poly"> Erstes Polygon </param>
        /// <param name="anderer"> zweites Polygon </param>
        /// <returns> ob Schnittmenge vorhanden ist.</returns>
        public static bool IstGeschnittenMit(this PolygonS poly, PolygonS anderer)
        {
            foreach (var pkt in anderer.Punkte)
            {
                if (poly.Beinhaltet(pkt))
                {
                    return true;
                }
            }

            foreach (var pkt in poly.Punkte)
            {
                if (anderer.Beinhaltet(pkt))
                {
                    return true;
                }
            }

            return poly.SchneidenSich(anderer);
        }

        /// <summary>
        /// Prüft ob sich das Polygon <paramref name="poly"/> und das Polygon <paramref name="anderer"/> sich schneiden.
        /// </summary>
        /// <returns> Wahr wenn sich die Kanten schneiden. </returns>
        public static bool SchneidenSich(this PolygonS poly, PolygonS anderer, bool mitKante = true)
        {
            // jede Seite des a1 Polyg
            var i = 0;
            do
            {
                // jede Seite des a2 Polyg
                var j = 0;
                do
                {
                    var nexti = (i + 1) % anderer.Punkte.Count;
                    var nextj = (j + 1) % poly.Punkte.Count;
                    if (mitKante)
                    {
                        if (SchneidenSich(poly.Punkte[j], poly.Punkte[nextj], anderer.Punkte[i], anderer.Punkte[nexti]))
                        {
                            return true;
                        }
                    }
                    else
                    {
                        if (SchneidenSichOhneKante(poly.Punkte[j], poly.Punkte[nextj],
                                                   anderer.Punkte[i], anderer.Punkte[nexti]))
                        {
                            return true;
                        }
                    }
                    j = nextj;
                } while (j != 0);

                i = (i + 1) % anderer.Punkte.Count;
            } while (i != 0);
            if (mitKante) return false;
            return poly.UeberlappeMit(anderer).Punkte.Count > 2;
        }

        /// <summary>
        /// Gibt ob der Punkt <paramref name="pkt"/>  innerhalb des Polygons <paramref name="poly"/>  am Rand liegt.
        /// </summary>
        public static bool IstPunktAmRand(this PolygonS poly, PunktS pkt)
        {
            var abstand = new PunktS(Math.Min(poly.RandAbstand(pkt, Richtung.Links, true),
                                              poly.RandAbstand(pkt, Richtung.Rechts, true)),
                                     Math.Min(poly.RandAbstand(pkt, Richtung.Oben, true),
                                              poly.RandAbstand(pkt, Richtung.Unten, true)));

            if (abstand.X < PunktS.Toleranz || abstand.Y < PunktS.Toleranz)
                return true;

            return false;
        }

        /// <summary>
        /// Berechnet die Nettoabschnitte eines Polygons in horizontaler Richtung für eine gegebene Koordinate.
        /// </summary>
        /// <param name="poly">Das Polygon</param>
        /// <param name="linienKoordinate">Die Koordinate der horizontalen Linie <see cref="PunktS.Y"/></param>
        public static List<LinieS> NettoStreckenAbschnitteHorizontal(this PolygonS poly, double linienKoordinate)
        {
            var punktLinks = new PunktS(PunktS.MinValue, linienKoordinate);
            var punktRechts = new PunktS(PunktS.MaxValue, linienKoordinate);

            return poly.NettoStreckenAbschnittHoehe(punktLinks, punktRechts);
        }

        /// <summary>
        /// Berechnet die Nettoabschnitte eines Polygons in vertikaler Richtung für eine gegebene Koordinate.
        /// </summary>
        /// <param name="poly">Das Polygon</param>
        /// <param name="linienKoordinate">Die Koordinate der vertikalen Linie <see cref="PunktS.X"/></param>
        public static List<LinieS> NettoStreckenAbschnitteVertikal(this PolygonS poly, double linienKoordinate)
        {
            var punktOben = new PunktS(linienKoordinate, PunktS.MinValue);
            var punktUnten = new PunktS(linienKoordinate, PunktS.MaxValue);

            return poly.NettoStreckenAbschnittHoehe(punktOben, punktUnten);
        }

        /// <summary>
        /// Berechnet die gesamte Nettolänge eines Polygons in horizontaler Richtung für eine gegebene Koordinate.
        /// </summary>
        /// <param name="poly">Das Polygon</param>
        /// <param name="linienKoordinate">Die Koordinate der horizontalen Linie <see cref="PunktS.Y"/></param>
        public static double NettoStreckeHorizontal(this PolygonS poly, double linienKoordinate)
        {
            var punktLinks = new PunktS(PunktS.MinValue, linienKoordinate);
            var punktRechts = new PunktS(PunktS.MaxValue, linienKoordinate);

            return poly.NettoStreckeHoehe(punktLinks, punktRechts);
        }

        /// <summary>
        /// Berechnet die gesamte Nettolänge eines Polygons in vertikaler Richtung für eine gegebene Koordinate.
        /// </summary>
        /// <param name="poly">Das Polygon</param>
        /// <param name="linienKoordinate">Die Koordinate der vertikalen Linie <see cref="PunktS.X"/></param>
        public static double NettoStreckeVertikal(this PolygonS poly, double linienKoordinate)
        {
            var punktOben = new PunktS(linienKoordinate, PunktS.MinValue);
            var punktUnten = new PunktS(linienKoordinate, PunktS.MaxValue);

            return poly.NettoStreckeHoehe(punktOben, punktUnten);
        }

        
        private static double NettoStreckeHoehe(this PolygonS poly, PunktS punkt1, PunktS punkt2)
        {
            return poly.NettoStreckenAbschnittHoehe(punkt1, punkt2).Sum(b => OperationenPunktS.AbstandZu(b.Punkt1, b.Punkt2));
        }

        private static List<LinieS> NettoStreckenAbschnittHoehe(this PolygonS poly, PunktS p1, PunktS p2)
        { 
            var schnittPunkte = poly.SchnittPunkteMit(p1, p2, true);
            schnittPunkte.Sort();

            var nettoLinien = new List<LinieS>();
            for (int i = 0; i < schnittPunkte.Count - 1; i++)
            {
                var mittelPunkt = (schnittPunkte[i] + schnittPunkte[i + 1]) / 2;
                if (poly.Beinhaltet(mittelPunkt))
                {
                    nettoLinien.Add(new LinieS(schnittPunkte[i], schnittPunkte[i + 1]));

                }
            }
            return nettoLinien;

        }

        /// <summary>
        /// Gibt mins Abstand des BezugsPunktes (<paramref name="cp"/>) zur Linien von links, rechts, oben, unten bis
        /// zum Rand des Polygons <paramref name="poly"/>.
        /// </summary>
        public static PunktS MindestRandAbstaende(this PolygonS poly, PunktS cp)
        {
            return new PunktS(Math.Min(poly.RandAbstand(cp, Richtung.Links, true),
                poly.RandAbstand(cp, Richtung.Rechts, true)),
                Math.Min(poly.RandAbstand(cp, Richtung.Oben, true),
                    poly.RandAbstand(cp, Richtung.Unten, true)));
        }

        /// <summary>
        /// Gibt max Abstand des BezugsPunktes (<paramref name="cp"/>) zur Linien von links, rechts, oben, unten bis
        /// zum Rand des Polygons <paramref name="poly"/>.
        /// </summary>
        public static PunktS MaxRandAbstaende(this PolygonS poly, PunktS cp)
        {
            return new PunktS(Math.Max(poly.RandAbstand(cp, Richtung.Links, false),
                poly.RandAbstand(cp, Richtung.Rechts, false)),
                 Math.Max(poly.RandAbstand(cp, Richtung.Oben, false),
                    poly.RandAbstand(cp, Richtung.Unten, false)));
        }

        /// <summary>
        /// Gibt den längsten Abstand von <paramref name="cp"/> zum Rand von <paramref name="poly"/> in der angegebene
        /// <paramref name="richtung"/>.
        /// </summary>
        /// <param name="cp"> der Betrachtene Punkt </param>
        /// <param name="richtung"> die Richtung der Linie ausgehend von <paramref name="cp"/> </param>
        /// <param name="mitAussparungen"> gibt an ob die Aussparungen mit berücksichtigt werden sollen </param>
        public static double MaxRandAbstand(this PolygonS poly, PunktS cp, Richtung richtung, bool mitAussparungen = true)
        {
            var pkt = poly.BestimmeRandMaxWert(cp, richtung);
            var min = poly.SchnittPunkteMit(cp, pkt, mitAussparungen);
            return min.BestimmeMaxAbstand(cp);
        }

        /// <summary>
        /// Berechnet den minimalen Abstand von einem Punkt <paramref name="cp"/> auf ein Polygon entlang einer
        /// <paramref name="richtung"/>
        /// </summary>
        /// <param name="poly">Das Polygon</param>
        /// <param name="cp"> der Betrachteten Punkte</param>
        /// <param name="richtung">Richtung des Abstandes</param>
        /// <param name="mitAussparungen"> gibt an ob die Aussparungen mit berücksichtigt werden sollen </param>
        /// <returns>der kleinste Abstand</returns>
        public static double RandAbstand(this PolygonS poly, PunktS cp, Richtung richtung, bool mitAussparungen = true)
        {
            var pkt = poly.BestimmeRandMaxWert(cp, richtung);
            var min = poly.SchnittPunkteMit(cp, pkt, mitAussparungen);
            return min.BestimmeMinAbstand(cp);
        }

        private static PunktS BestimmeRandMaxWert(this PolygonS poly, PunktS cp, Richtung richtung)
        {
            var pkt = new PunktS();
            switch (richtung)
            {
                case Richtung.Links:
                    pkt = new PunktS(-PunktS.MaxValue, cp.Y);
                    break;
                case Richtung.Rechts:
                    pkt = new PunktS(PunktS.MaxValue, cp.Y);
                    break;
                case Richtung.Oben:
                    pkt = new PunktS(cp.X, PunktS.MaxValue);
                    break;
                case Richtung.Unten:
                    pkt = new PunktS(cp.X, -PunktS.MaxValue);
                    break;
            }
            return pkt;
        }

        private static double BestimmeMinAbstand(this List<PunktS> punkte, PunktS cp)
        {
            double min = PunktS.MaxValue;
            foreach (var p in punkte)
            {
                var len = OperationenPunktS.AbstandZu(p, cp);
                if (len < min)
                {
                    min = len;
                }
            }
            return min;
        }

        private static double BestimmeMaxAbstand(this List<PunktS> punkte, PunktS cp)
        {
            double max = PunktS.MinValue;
            foreach (var p in punkte)
            {
                var len = OperationenPunktS.AbstandZu(p, cp);
                if (len > max)
                {
                    max = len;
                }
            }
            return max;
        }

        /// <summary>
        /// spiegelt ein Poly horizontal an einer definierten X-Stelle um die Anschlussvermaßung zu bestimmen
        /// </summary>
        /// <param name="poly">Poly zum Spiegeln</param>
        /// <param name="bezugXzumAbzug">X-Wert zum Bezug welcher Punkt PunktkoordinatenX entgegen zu stellen ist</param>
        public static PolygonS SpiegeleHorizontal(this PolygonS poly, double bezugXzumAbzug)
        {
            var ret = new PolygonS(poly);
            var wasclosed = ret.IstGeschlossen();
            ret.Oeffne();
            foreach (var p in ret.Punkte)   // für jeden Punkt X Wert ändern
            {
                p.X = Math.Abs(p.X - bezugXzumAbzug);
            }
            ret.Punkte.Reverse();   // dann nochmal umdrehen
            foreach (var a in ret.Aussparungen) // für jede Öffnung das selbe
            {
                var wasclosedAusspar = a.IstGeschlossen();
                a.Oeffne();
                foreach (var p in a.Punkte)
                {
                    p.X = Math.Abs(p.X - bezugXzumAbzug);
                }
                a.Punkte.Reverse();
                if (wasclosedAusspar)
                {
                    a.Schliesse();
                }
            }
            if (wasclosed)
            {
                ret.Schliesse();
            }
            return ret;
        }

        /// <summary>
        /// ermittelt die x- und y- Lage des Schwerpunktes 
        /// </summary>
        /// <returns>Punktmit X und Y Wert als ZweiD Punkt</returns>
        public static PunktS SchwerPunkt(this PolygonS poly)
        {
            if (poly.Punkte == null || poly.Punkte.Count == 0)
            {
                return null;
            }

            var pIsOpen = poly.IstOffen();
            poly.Schliesse();
            var A = Flaeche(poly);

            var clockWise = poly.Drehsinn() != Orientierung.Links;
            if (clockWise)
                poly.DrehUm();

            var Cx = 0.0;
            var Cy = 0.0;
            for (int i = 0; i < poly.Punkte.Count - 1; i++)
            {
                Cx += (poly.Punkte[i].X + poly.Punkte[i + 1].X) * (poly.Punkte[i].X * poly.Punkte[i + 1].Y -
                                                                     poly.Punkte[i + 1].X * poly.Punkte[i].Y);
                Cy += (poly.Punkte[i].Y + poly.Punkte[i + 1].Y) * (poly.Punkte[i].X * poly.Punkte[i + 1].Y -
                                                                     poly.Punkte[i + 1].X * poly.Punkte[i].Y);
            }

            // Schwp der Aussparungen abziehen
            foreach (var a in poly.Aussparungen)
            {
                Cx -= a.SchwerPunkt().X * a.Flaeche() * 6;
                Cy -= a.SchwerPunkt().Y * a.Flaeche() * 6;
            }

            if (clockWise) poly.DrehUm();   // das PolyS auf den ursprünglichen Zustand wieder drehen
            if (pIsOpen) poly.Oeffne();
            return new PunktS(Cx / A / 6, Cy / A / 6);
        }

        /// <summary>
        /// stumpfer Mittelpunkt der Geometrie aus allen Koordinaten bestimmen 
        /// </summary>
        /// <returns>Punktmit X und Y Wert als ZweiD Punkt</returns>
        public static PunktS MittelPunkt(this PolygonS poly)
        {
            return new PunktS(poly.Punkte.Select(k => k.X).Average(),
                poly.Punkte.Select(k => k.Y).Average(), 
                poly.Punkte.Select(k => k.Z).Average());
        }

        /// <summary>
        /// rechnet den Flaechenanteil des Polygons mit dem abgezogenen Oeffnungen aus 
        /// </summary>
        public static double Flaeche(this PolygonS poly)
        {
            var pIsOpen = poly.IstOffen();
            poly.Schliesse();
            double fl = poly.FlaechenAnteil();
            foreach (var a in poly.Aussparungen)
            {
                fl -= Math.Sign(fl) * Math.Abs(a.Flaeche());
            }
            if (pIsOpen) poly.Oeffne();
            return Math.Abs(fl);
        }

        /// <summary>
        /// berechnet nur den Flaechenanteil des Polygons
        /// </summary>
        private static double FlaechenAnteil(this PolygonS poly)
        {
            var pIsOpen = poly.IstOffen();
            poly.Schliesse();
            var fl = 0.0;
            for (var i = 0; i < poly.Punkte.Count - 1; i++)
            {
                fl += (poly.Punkte[i].X*poly.Punkte[i+1].Y - poly.Punkte[i].Y*poly.Punkte[i+1].X) / 2;
            }
            if (pIsOpen) poly.Oeffne();
            return fl;
        }

        /// <summary>
        /// Umfang des Polygons in Format ohne Abzug der Aussparungen
        /// </summary>
        public static double Umfang(this PolygonS poly)
        {
            var ret = 0.0;
            var isOpen = poly.IstOffen();
            poly.Schliesse();
            var clockWise = poly.Drehsinn() != Orientierung.Links;
            if (clockWise)
                poly.DrehUm();
            for (int i = 0; i < poly.Punkte.Count - 1; i++)
            {
                ret += Math.Sqrt(Math.Pow(poly.Punkte[i+1].X - poly.Punkte[i].X, 2) + Math.Pow(poly.Punkte[i+1].Y - poly.Punkte[i].Y, 2));
            }
            if (clockWise) poly.DrehUm();   // das PolyS auf den ursprünglichen Zustand wieder drehen
            if (isOpen) poly.Oeffne();
            return ret;
        }

        /// <summary>
        /// gibt den gerundeten minimalen Eckpunkt des Begrenzungskastens des Polygons zurück.
        /// </summary>
        public static PunktS MinPunktBegrenzungsKasten(this PolygonS poly)
        {
            var ret_X = Double.MaxValue;
            var ret_Y = Double.MaxValue;

            if (poly.Punkte == null || poly.Punkte.Count == 0)
            {
                return null;
            }

            foreach (var punkt in poly.Punkte)
            {
                ret_X = Math.Min(ret_X, punkt.X);
                ret_Y = Math.Min(ret_Y, punkt.Y);
            }
            return new PunktS(Math.Round(ret_X), Math.Round(ret_Y), 0d);
        }

        /// <summary>
        /// gibt den gerundeten maximalen Eckpunkt des Begrenzungskastens des Polygons zurück.
        /// </summary>
        public static PunktS MaxPunktBegrenzungsKasten(this PolygonS poly)
        {
            var ret_X = Double.MinValue;
            var ret_Y = Double.MinValue;

            if (poly.Punkte == null || poly.Punkte.Count == 0)
            {
                return null;
            }

            foreach (var punkt in poly.Punkte)
            {
                ret_X = Math.Max(ret_X, punkt.X);
                ret_Y = Math.Max(ret_Y, punkt.Y);
            }

            return new PunktS(Math.Round(ret_X), Math.Round(ret_Y), 0d);
        }
        #endregion

        /// <summary>
        /// Berechnet die Schnittpunkte mit dem eine Linie mit dem Poly 
        /// </summary>
        public static List<PunktS> SchnittPunkteMit(this PolygonS poly,
                                                    PunktS p3, PunktS p4, bool mitAussparungen = false)
        {
            var ret = poly.SchnittPunkteMitPoly(p3, p4);

            if (!mitAussparungen) return ret;

            foreach (var pol in poly.Aussparungen)
            {
                ret.AddRange(pol.SchnittPunkteMitPoly(p3, p4));
            }
            ret.Sort();
            return ret;
        }

        /// <summary>
        /// Berechnet die Schnittpunkte mit dem eine Linie mit dem Poly 
        /// </summary>
        private static List<PunktS> SchnittPunkteMitPoly(this PolygonS poly,
                                                         PunktS p3, PunktS p4)
        {
            var schnittPunkte = new List<PunktS>();

            var IsClosed = poly.IstGeschlossen();
            poly.Oeffne();
            var i = 0;
            do
            {
                var nexti = (i + 1) % poly.Punkte.Count;
                if (SchneidenSich(poly.Punkte[i], poly.Punkte[nexti], p3, p4))
                {
                    PunktS p1 = poly.Punkte[i];
                    PunktS p2 = poly.Punkte[nexti];
                    if (GetOrientierung(p1, p2, p3) == Orientierung.Kollinear && OperationenPunktS.AufLinie(p3, p1, p2)) {schnittPunkte.Add(new PunktS(p3));}
                    if (GetOrientierung(p1, p2, p4) == Orientierung.Kollinear &&  OperationenPunktS.AufLinie(p4, p1, p2))                      { schnittPunkte.Add(new PunktS(p4));}

                    if (Math.Abs((p4.Y - p3.Y) * (p2.X - p1.X) - (p2.Y - p1.Y) * (p4.X - p3.X)) > PunktS.Toleranz)
                    {
                        schnittPunkte.Add(SchnittPunktZwischen(p1,p2,p3,p4));
                    }
                }
                i = nexti;
            } while (i != 0);

            if (IsClosed) poly.Schliesse();
            var sortet = schnittPunkte.Distinct().ToList();
            sortet.Sort();  // dadurch werden die Punkte in der Polystruktur eingehalten
            if (p3 > p4) sortet.Reverse();  // falls die Linie von rechts nach links gehen soll
            return sortet;
        }

        /// <summary>
        /// Berechnet den Schnittpunkt von zwei Strecken. 
        /// </summary>
        /// <param name="p1">Startpunkt der  ersten Strecke</param>
        /// <param name="p2">Endepunkt der ersten Strecke</param>
        /// <param name="p3">Startpunkt der zweiten Strecke</param>
        /// <param name="p4">Endepunkt der zweiten Strecke</param>
        /// <returns>Schnittpunkt</returns>
        public static PunktS SchnittPunktZwischen(PunktS p1, PunktS p2, PunktS p3, PunktS p4)
        {
            if (Math.Abs((p4.Y - p3.Y)*(p2.X - p1.X) -
                (p2.Y - p1.Y) * (p4.X - p3.X)) < PunktS.Toleranz) { throw new Exception
                (String.Format("PunktS-SchnittPunktZwischen:Bestimmung Schnittpunkt zwischen Segmenten von " +
                    " PunktS(p1: ({0}, {1}) und Punkt(p2: {2}, {3}) sowie " +
                    " Punkt(p3: {4}, {5}) und Punkt (p4: {6}, {7}) ist nicht" +
                    " ausfuehrbar da hier parallele Linien vorkommen", p1.X,p1.Y,
                    p2.X,p2.Y, p3.X,p3.Y, p4.X,p4.Y)); }


            var x =  (((p4.X - p3.X) * (p2.X * p1.Y - p1.X * p2.Y) -
                 (p2.X - p1.X) * (p4.X * p3.Y - p3.X * p4.Y)) /
                ((p4.Y - p3.Y) * (p2.X - p1.X) -
                 (p2.Y - p1.Y) * (p4.X - p3.X)));
            var y = (((p1.Y - p2.Y) * (p4.X * p3.Y - p3.X * p4.Y) -
                      (p3.Y - p4.Y) * (p2.X * p1.Y - p1.X * p2.Y)) /
                     ((p4.Y - p3.Y) * (p2.X - p1.X) -
                      (p2.Y - p1.Y) * (p4.X - p3.X)));
            return new PunktS((double)(decimal) x, (double)(decimal) y);
        }

        /// <summary>
        /// generiert ein Teilkreis als Polygon
        /// </summary>
        /// <param name="radius">Radius des Istkreises</param>
        /// <param name="bezug">Bezugspunkt für welchen den Polygon generiert werden soll</param>
        /// <param name="winkel">Drehwinkel in Grad</param>
        /// <param name="anzahlPunkte">wie viele Punkte sollen für dieses Polygon erstellt werden</param>
        public static List<PunktS> TeilKreisAlsPolygon(Double radius, PunktS bezug, Double winkel, int anzahlPunkte)
        {
            var ret = new List<PunktS>(anzahlPunkte);
            for (int i = 0; i < anzahlPunkte; i++)
            {
                var angle = (i / (anzahlPunkte - 1d)) * winkel * Math.PI / 180;
                ret.Add(new PunktS()
                {
                    X = bezug.X + radius * Math.Cos(angle),
                    Y = bezug.Y + radius * Math.Sin(angle)
                });
            }
            if (winkel < 0)  // falls negativ wird die Liste umgedreht
            {
                ret.Reverse();
            }
            return ret;
        }
        /// <summary>
        /// generiert ein Teilkreis als Polygon
        /// </summary>
        /// <param name="radius">Radius des Istkreises</param>
        /// <param name="bezug">Bezugspunkt für welchen den Polygon generiert werden soll</param>
        /// <param name="startWinkel">Startwinkel in Grad für welchen der Kreis aufgezogen werden soll</param>
        /// <param name="endWinkel">Endwinkel in Grad für welchen der Kreis aufgezogen werden soll</param>
        /// <param name="anzahlPunkte">wie viele Punkte sollen für dieses Polygon erstellt werden</param>
        public static List<PunktS> TeilKreisAlsPolygon(Double radius, PunktS bezug,
                                                       Double startWinkel, Double endWinkel, int anzahlPunkte)
        {
            var ret = new List<PunktS>(anzahlPunkte);
            var punktwinkel = ((endWinkel - startWinkel) % 360) * Math.PI / 180 / (anzahlPunkte - 1);
            var winkel = startWinkel * Math.PI / 180;
            for (int i = 0; i < anzahlPunkte; i++)
            {
                ret.Add(new PunktS()
                {
                    X = bezug.X + radius * Math.Cos(winkel),
                    Y = bezug.Y + radius * Math.Sin(winkel)
                });
                winkel = winkel + punktwinkel;
            }
            if (Math.Sign(startWinkel) != Math.Sign(endWinkel) && Math.Sign(startWinkel) != 0 &&
                Math.Sign(endWinkel) != 0)  // falls negativ
            {
                ret.Reverse();
            }
            return ret;
        }

        /// <summary>
        /// generiert einen Bereich innerhalb einer RFA-Wand um das Anschlussmass zeichnen zu können
        /// </summary>
        /// <param name="radius">Radius des Istkreises</param>
        /// <param name="bezug">Bezugspunkt für welchen den Polygon generiert werden soll</param>
        /// <param name="abstandOben">Y-Abstand vom Bezug zum oberen Punkt</param>
        /// <param name="abstandUnten">Y-Abstand vom Bezug zum unteren Punkt</param>
        public static List<PunktS> GetBereichRechteckMitHalbkreisen(Double radius, PunktS bezug,
            Double abstandOben, Double abstandUnten)
        {
            var ret = new List<PunktS>(12);
            var bezOben = new PunktS { X = bezug.X, Y = bezug.Y + abstandOben };
            var bezUnten = new PunktS { X = bezug.X, Y = bezug.Y - abstandUnten };
            ret.AddRange(TeilKreisAlsPolygon(radius, bezOben, 180, 6));
            ret.AddRange(TeilKreisAlsPolygon(radius, bezUnten, -180, 6));
            return ret;
        }

        /// <summary>
        /// ermittelt ob das PolyS sich selbst schneidet, ohne dafür dessen Randkanten zu verändern
        /// </summary>
        /// <param name="poly">das PolyS das auf Selbstüberschneidung geprüft werden soll</param>
        /// <returns>wahr wenn sich das PolyS selbst schneidet</returns>
        public static Boolean SchneidetSichSelbst(this PolygonS poly)
        {
            PolygonS polyA = new PolygonS(poly);
            PolygonS polyB = new PolygonS(poly);
            polyA.AktualisiereRandKanten();
            polyB.AktualisiereRandKanten();
            foreach (var Ak in polyA.Randkanten)
            {
                foreach (var Bn in polyB.Randkanten)
                {
                    if (SchneidenSichOhneKante(Ak.Punkt1, Ak.Punkt2, Bn.Punkt1, Bn.Punkt2))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Statischer Methode um zu bestimmen ob zwei Linien kollidieren (wenn eine Linie 
        /// <paramref name="p2"/>auf einer andere Linie <paramref name="p1"/> geprüft wird 
        /// <paramref name="p3"/> die Orientierung anzugeben ist <see cref="GetOrientierung"/>)
        /// </summary>
        public static bool SchneidenSichOhneKante(PunktS p1, PunktS p2, PunktS p3, PunktS p4)
        {
            var o1 = GetOrientierung(p1, p2, p3);
            var o2 = GetOrientierung(p1, p2, p4);
            var o3 = GetOrientierung(p3, p4, p1);
            var o4 = GetOrientierung(p3, p4, p2);

            if (o1 == Orientierung.Kollinear && OperationenPunktS.AufLinie(p3, p1, p2)) return false;
            if (o2 == Orientierung.Kollinear && OperationenPunktS.AufLinie(p4, p1, p2)) return false;
            if (o3 == Orientierung.Kollinear && OperationenPunktS.AufLinie(p1, p3, p4)) return false;
            if (o4 == Orientierung.Kollinear && OperationenPunktS.AufLinie(p2, p3, p4)) return false;

            if (o1 != o2 && o3 != o4)
                return true;

            return false;
        }

        /// <summary>
        /// Statischer Methode um zu bestimmen ob zwei Linien kollidieren (wenn eine Linie 
        /// <paramref name="p2"/>auf einer andere Linie <paramref name="p1"/> geprüft wird 
        /// <paramref name="p3"/> die Orientierung anzugeben ist <see cref="GetOrientierung"/>)
        /// </summary>
        public static bool SchneidenSich(PunktS p1, PunktS p2, PunktS p3, PunktS p4)
        {
            var o1 = GetOrientierung(p1, p2, p3);
            var o2 = GetOrientierung(p1, p2, p4);
            var o3 = GetOrientierung(p3, p4, p1);
            var o4 = GetOrientierung(p3, p4, p2);

            if (o1 != o2 && o3 != o4)
            {
                return true;
            }
            if (o1 == Orientierung.Kollinear && OperationenPunktS.AufLinie(p3, p1, p2)) return true;
            if (o2 == Orientierung.Kollinear && OperationenPunktS.AufLinie(p4, p1, p2)) return true;
            if (o3 == Orientierung.Kollinear && OperationenPunktS.AufLinie(p1, p3, p4)) return true;
            if (o4 == Orientierung.Kollinear && OperationenPunktS.AufLinie(p2, p3, p4)) return true;
            return false;
        }

        /// <summary>
        /// gibt die Orientierung (Drehrichtung) eines PolyS zurück 
        /// </summary>
        /// <returns>Orientierung des PolyS</returns>
        public static Orientierung Drehsinn(this PolygonS poly)
        {
            if (poly.Punkte.Count <= 2)
                return Orientierung.Keine;

            int a = Math.Sign(poly.FlaechenAnteil());
            switch (a)
            {
                case -1:
                    return Orientierung.Rechts;
                case 0:
                    return Orientierung.Kollinear;
                case 1:
                    return Orientierung.Links;
            }
            return Orientierung.Keine;
        }

        /// <summary>
        /// berechnet die Drehrichtung und die Breite der Tangente die im Idealfall 0 sein sollte, da tatsächliche 
        /// Kollinearität praktisch ausgeschlossen ist. Nur einen Wert nehmen und den Drehsinn daran hängen würde
        /// immer wieder dath. Nullerwerte auffallen lassen. 
        /// </summary>
        /// <param name="p1">PunktStart</param>
        /// <param name="p2">PunktMitte</param>
        /// <param name="p3">PunktEnde</param>
        /// <returns>Orientierung</returns>
        public static Orientierung GetOrientierung(PunktS p1, PunktS p2, PunktS p3)
        {
            var val = GetKollinearFaktor(p1, p2, p3);
            if (Math.Abs(val) < PunktS.Toleranz*10)
                return Orientierung.Kollinear;
            if (val > 0)
                return Orientierung.Rechts;
            return Orientierung.Links;
        }

        /// <summary>
        /// Methode um den Kollinearfaktor zu bestimmen
        /// </summary>
        /// <param name="p1">Punkt1</param>
        /// <param name="p2">Punkt2</param>
        /// <param name="p3">Punkt3</param>
        public static double GetKollinearFaktor(PunktS p1, PunktS p2, PunktS p3)
        {
            double val = (p2.Y - p1.Y) * (p3.X - p2.X) -
                         (p2.X - p1.X) * (p3.Y - p2.Y);
            return val;
        }
    }
}
