/*
 * Runs a case-insensitive regular expression over text and returns capture group 1, either as
 * every distinct value in first-seen order or as the last value only. Both print and swallow
 * exceptions such as a bad pattern or null text, returning what was gathered so far. A pattern
 * without group 1 yields empty strings.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text.RegularExpressions;

namespace telbelio
{
    class reg_chu_class
    {
        /// <summary>正規表現でArray形式で抽出</summary>
        /// <param name="text">対象の文字列</param>
        /// <param name="reg_st">正規表現</param>
        public static ArrayList reg_chu_kan_Array(string text , string reg_st)
        {
            ArrayList kekka = new ArrayList();

            try
            {
                Regex rgx = new Regex(reg_st, RegexOptions.IgnoreCase);
                Match mc;
                for (mc = rgx.Match(text); mc.Success; mc = mc.NextMatch())
                {
                    // Contains scans the whole list, so duplicates are dropped at linear cost per
                    // match; a card linked twice on a page yields one entry.
                    if (kekka.Contains(mc.Groups[1].Value) == false)
                    {
                        kekka.Add(mc.Groups[1].Value);
                    }

                }
            }catch(Exception e)
            {
                Console.WriteLine(e.Message);
            }

            return kekka;
            
        }
        /// <summary>正規表現で一致した最後の文字列を取得</summary>
        /// <param name="text">対象の文字列</param>
        /// <param name="reg_st">正規表現</param>
        public static string reg_chu_kan(string text, string reg_st)
        {
            string kekka = "";

            try
            {
                Regex rgx = new Regex(reg_st, RegexOptions.IgnoreCase);
                Match mc;
                for (mc = rgx.Match(text); mc.Success; mc = mc.NextMatch())
                {
                    // Each later match overwrites the earlier one, so matches "a.zip" then "b.zip"
                    // give "b.zip".
                    kekka = mc.Groups[1].Value;
                }
            }catch(Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return kekka;
        }

    }
}
