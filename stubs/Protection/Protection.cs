// Stand-in for the product's string-protection runtime (ProtectedStrings, ProtectionRuntime,
// CheaterMode, Routines.DecryptRJ, WorksheetRangeUtility.GetString), which is not part of the
// first commit and hides the add-in's texts. Nothing here decodes anything: each call returns a
// value made from its argument alone, so the hidden texts stay hidden.
namespace PeldaRix
{
    internal static class ProtectedStrings
    {
        /// <summary>A token made from the id, e.g. "[934]".</summary>
        public static string Get(int id)
        {
            return "[" + id + "]";
        }
    }

    internal static class ProtectionRuntime
    {
        public static void Initialize()
        {
        }
    }

    internal static class CheaterMode
    {
        private static bool on;

        public static bool IsOn()
        {
            return on;
        }

        public static void Set(bool value)
        {
            on = value;
        }
    }

    internal static class Routines
    {
        /// <summary>Returns its input unchanged.</summary>
        public static string DecryptRJ(string text)
        {
            return text;
        }
    }

    internal static class WorksheetRangeUtility
    {
        /// <summary>A token made from the id, e.g. "[7113]".</summary>
        public static string GetString(int id)
        {
            return "[" + id + "]";
        }
    }
}
