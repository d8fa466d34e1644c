using System;
using System.Diagnostics;

namespace Ixlavio.Common.Geometrie
{
  /// <summary>
  /// Repräsentiert eine Linie
  /// </summary>
  [DebuggerDisplay("Punkt1: [{Punkt1.X}, {Punkt1.Y}] Punkt2: [{Punkt2.X}, {Punkt2.Y}]")]
  public class LinieS : IEquatable<LinieS>
  {
    /// <summary>
    /// ID der <see cref="LinieS"/>
    /// </summary>
    public int ID { get; set; }
    
    /// <summary>
    /// Anfangs <see cref="PunktS"/> der <see cref="LinieS"/>
    /// </summary>
    public PunktS Punkt1 { get; set; }

    /// <summary>
    /// End <see cref="PunktS"/> der <see cref="LinieS"/>
    /// </summary>
    public PunktS Punkt2 { get; set; }

    /// <summary>
    /// Erstellt eine Standardinstanz der<see cref="LinieS">Linie</see>
    /// </summary>
    public LinieS() { }

    /// <summary>
    /// Erstellt eine <see cref="LinieS"/> mit vorhandenen Punkten
    /// </summary>
    /// <param name="punkt1">Anfangs <see cref="PunktS"/> der <see cref="LinieS"/></param>
    /// <param name="punkt2">End <see cref="PunktS"/> der <see cref="LinieS"/></param>
    public LinieS(PunktS punkt1, PunktS punkt2)
    {
      Punkt1 = punkt1;
      Punkt2 = punkt2;
    }
    #region Equatable Methods

    #region Equals

    /// <summary>
    /// Überprüft ob eine andere <see cref="LinieS"/> die gleichen Punkte hat
    /// </summary>
    public bool Equals(LinieS andere)
    {
      if (andere is null)
        return false;
      if (Punkt1 == andere.Punkt1 && Punkt2 == andere.Punkt2)
        return true;
      else
        return false;
    }

    /// <summary>
    /// Überprüft ob eine andere <see cref="LinieS"/> die gleichen Punkte hat
    /// </summary>
    /// <param name="o">Ein Objekt, das mit der aktuellen Instanz verglichen werden soll.</param>
    public override bool Equals(object o)
    {
      if (o == null || o.GetType() != typeof(LinieS))
        return false;
      var andere = o as LinieS;
      return Equals(andere);
    }

    #endregion

    #region GetHashCode

    /// <summary>
    /// Ermittelt den wertebasierten Hashcode für die Instanz
    /// </summary>
    public override int GetHashCode()
    {
      return Punkt1.GetHashCode() + Punkt2.GetHashCode();
    }
    #endregion

    #region operators

    /// <summary>
    /// Vergleiche ob zwei <see cref="LinieS"/> gleich sind
    /// </summary>
    /// <param name="l1">Linie 1</param>
    /// <param name="l2">Linie 2</param>
    public static bool operator ==(LinieS l1, LinieS l2)
    {
      if (l1 is null && l2 is null)
        return true;
      if (l1 is null || l2 is null)
        return false;
      else if (l1.Equals(l2))
        return true;
      else
        return false;
    }

    /// <summary>
    /// Vergleiche ob zwei <see cref="LinieS"/> ungleich sind
    /// </summary>
    public static bool operator !=(LinieS l1, LinieS l2)
    {
      if (l1 is null && l2 is null)
        return false;
      if (l1 is null || l2 is null)
        return true;
      else if (l1.Equals(l2))
        return false;
      else
        return true;
    }
    #endregion

    #endregion
  }
}
