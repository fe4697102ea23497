/*
 * Strips ? | < > / : * and the double quote from a name so it can be used as a file or folder
 * name; other characters pass through, and a null input throws at the first Replace.
 */
using System;

namespace telbelio
{
    class kinshi_class
    {
        /// <value>禁止文字を削除</value>
        /// <param name="kinshi">禁止文字があるstring文字</param>
        public static string kinshi_kansu(string kinshi)
        {
            kinshi = kinshi.Replace("?", "");
            kinshi = kinshi.Replace("|", "");
            kinshi = kinshi.Replace("<", "");
            kinshi = kinshi.Replace(">", "");
            kinshi = kinshi.Replace("/", "");
            kinshi = kinshi.Replace(":", "");
            kinshi = kinshi.Replace("*", "");
            kinshi = kinshi.Replace("\"", "");
            return kinshi;
        }

    }
}
