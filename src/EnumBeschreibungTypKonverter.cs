/*
 * Converts enum values to the text of their DescriptionAttribute and converts that text back to
 * the value. ConvertTo finds the member's field through Enum.GetName and reads its attribute.
 * ConvertFrom walks every public static field of the enum and compares descriptions. Values
 * without a description, text that names no description, and all other target or source types go
 * to the EnumConverter base.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace Ixlavio.Common.Basis
{
    /// <summary>
    /// Zeigt Werte einer Enumeration als Text ihres <see cref="DescriptionAttribute"/> an und liest diesen Text wieder ein.
    /// Text, der keinen Wert benennt, wird wie beim <see cref="EnumConverter"/> behandelt.
    /// </summary>
    public class EnumBeschreibungTypKonverter : EnumConverter
    {
        public EnumBeschreibungTypKonverter(Type typ) : base(typ)
        {
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null)
            {
                // Enum.GetName returns null for a value that has no named member. No field is
                // found in that case, feld stays null, and the base conversion runs.
                var feld = EnumType.GetField(Enum.GetName(EnumType, value) ?? string.Empty);
                var beschreibung = feld?.GetCustomAttribute<DescriptionAttribute>();
                if (beschreibung != null)
                {
                    return beschreibung.Description;
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string text)
            {
                foreach (var feld in EnumType.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    // The comparison is exact and case-sensitive. If two members share a
                    // description, the first field found wins.
                    if (feld.GetCustomAttribute<DescriptionAttribute>()?.Description == text)
                    {
                        return feld.GetValue(null);
                    }
                }
            }
            // Non-string input and text that matches no description go to EnumConverter, which
            // still accepts the member names themselves.
            return base.ConvertFrom(context, culture, value);
        }
    }
}
