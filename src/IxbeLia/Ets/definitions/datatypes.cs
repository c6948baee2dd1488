/*
 * Holds a shared constant and a helper that expands placeholder tokens such as %CRLF%, %TAB% and
 * %0% to %9% into control characters or string.Format slots.
 */
using System.Collections.Generic;

namespace IxbeLia.Ets.definitions
{
    public class CONST
    {
        public const int ObjNumberCorrection = 1;

        #region replaceEscapeSequnces
        /// <summary>
        /// Keys include both percent signs, so "%CR%" never matches inside "%CRLF%".
        /// </summary>
        static Dictionary<string, string> EscapeSequences = new Dictionary<string, string>
        {
            {"%CRLF%", "\r\n" },
            {"%CR%", "\r" },
            {"%LF%", "\n" },
            {"%TAB%", "\t" },
            {"%0%", "{0}" },
            {"%1%", "{1}" },
            {"%2%", "{2}" },
            {"%3%", "{3}" },
            {"%4%", "{4}" },
            {"%5%", "{5}" },
            {"%6%", "{6}" },
            {"%7%", "{7}" },
            {"%8%", "{8}" },
            {"%9%", "{9}" },
        };

        /// <summary>
        /// Replaces all occurrences of the first key found and returns false. It returns true only
        /// when no key is left. A null s throws on Contains.
        /// </summary>
        static bool replaceEscapeSequences(ref string s)
        {
            bool done = true;
            //loop sollte nur einmal durchlaufen werden
            foreach (string key in EscapeSequences.Keys)
            {
                if (s.Contains(key))
                {
                    s = s.Replace(key, EscapeSequences[key]);
                    done = false;
                    //Break bwz continue nötig
                    break;
                }
            }
            return done;
        }
        public static string ReplaceEscapeSequences(string s)
        {
            string res = s;
            bool done = false;
            // Each pass handles one key and then starts over. For example, "A%TAB%B%1%" needs two
            // replacing passes, giving "A\tB{1}", and a third pass finds nothing and ends the
            // loop.
            while (!done)
            {
                done = replaceEscapeSequences(ref res);
            }
            return res;
        }
        #endregion
    }
}
