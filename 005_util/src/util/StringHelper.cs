/*
 * Offers a string.Format extension, a check of which of two strings are empty, and a join of an
 * array with a separator character.
 */
namespace util
{
    public static class StringHelper
    {
        /// <summary>
        /// 一般系统函数，能不用则不用
        /// </summary>
        /// <param name="str"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public static string Format(this string str, params object[] values)
        {
            return string.Format(str, values);
        }

        public static StringEmptyConditions IsAllEmpty(string str1, string str2)
        {
            // Only string.Empty counts as empty here, so (null, "") gives OnlyOne.
            if (str1 == string.Empty && str2 == string.Empty)
                return StringEmptyConditions.Both;
            else if (str1 == string.Empty || str2 == string.Empty)
                return StringEmptyConditions.OnlyOne;
            return StringEmptyConditions.None;
        }


        public static string UnSplit(string[] str, char c)
        {
            string result = string.Empty;
            foreach (string s in str)
            {
                result += s + c;
            }

            // Each element was followed by c, so the final separator is cut off: {"a","b"} with
            // ',' builds "a,b," and returns "a,b".
            return result.Length == 0 ? result : result.Substring(0, result.Length - 1);
        }


    }
}
