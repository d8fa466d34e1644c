// Beispiel: zwei überlappende Rechtecke, das erste mit einer Aussparung.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Ixlavio.Common.Geometrie;

// Builds an axis-parallel rectangle from two opposite corners. The corners are listed
// counterclockwise from (x0, y0) when x1 > x0 and y1 > y0, as in every call here.
static PolygonS Rechteck(double x0, double y0, double x1, double y1) =>
    new PolygonS(new List<PunktS> { new PunktS(x0, y0), new PunktS(x1, y0), new PunktS(x1, y1), new PunktS(x0, y1) });

// Formats with the invariant culture and at most three decimals, so a dot is always the separator.
// The centroid (292/56, 172/56) prints as (5.214, 3.071).
static string Text(PunktS p) => string.Format(CultureInfo.InvariantCulture, "({0:0.###}, {1:0.###})", p.X, p.Y);

static string Punkte(PolygonS poly) => string.Join(" ", poly.Punkte.Select(Text));

var erstes = Rechteck(0, 0, 10, 6);
// The 2×2 hole takes 4 of the 60 units, so the area line shows 56. The perimeter shows 32, which
// is the outline alone.
erstes.Aussparungen.Add(Rechteck(1, 1, 3, 3));
var zweites = Rechteck(6, 2, 14, 8);

Console.WriteLine(FormattableString.Invariant($"Fläche:      {erstes.Flaeche()}"));
Console.WriteLine(FormattableString.Invariant($"Umfang:      {erstes.Umfang()}"));
Console.WriteLine($"Schwerpunkt: {Text(erstes.SchwerPunkt())}");
Console.WriteLine($"(5, 5) liegt im ersten:     {erstes.Beinhaltet(new PunktS(5, 5))}");
Console.WriteLine($"(2, 2) liegt im ersten:     {erstes.Beinhaltet(new PunktS(2, 2))} (in der Aussparung)");
Console.WriteLine($"Überschneidung: {Punkte(erstes.UeberlappeMit(zweites))}");
Console.WriteLine($"Vereinigung:    {Punkte(erstes.VereineMit(zweites))}");
Console.WriteLine($"Differenz:      {Punkte(erstes.SchliesseAus(zweites))}");
Console.WriteLine($"Versatz um 1:   {Punkte(erstes.Versatz(1))}");
// TypeDescriptor hands back the converter registered for Orientierung. The enum tests expect an
// EnumBeschreibungTypKonverter here, so the printed text is the member's Description when one is
// set.
Console.WriteLine($"Orientierung.Links: {TypeDescriptor.GetConverter(typeof(Orientierung)).ConvertToString(Orientierung.Links)}");
