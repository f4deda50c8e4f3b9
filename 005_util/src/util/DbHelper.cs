/*
 * Escapes SQL string literals by doubling single quotes, e.g. O'Neil becomes O''Neil.
 */
using System;

namespace util
{
    public static class DbHelper
    {
        internal static string TransValidDBString(this string value)
        {
            return value.Replace("\'", "\'\'");
        }
    }
}
