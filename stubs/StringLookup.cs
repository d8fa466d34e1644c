/*
 * Stand-in for the library's hidden string table (StringLookup.StringTable), which is not part of
 * these sources. It holds only the entry that PolygonS calls and returns the entry's own name as
 * a neutral placeholder, not the message text.
 */
namespace Ixlavio.Common.Basis
{
    public static class StringLookup
    {
        public static class StringTable
        {
            public static string GetThirdString()
            {
                return nameof(GetThirdString);
            }
        }
    }
}
