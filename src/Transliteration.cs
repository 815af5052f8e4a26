/*
 * Replaces Cyrillic letters and a few symbols with Latin or ASCII equivalents, using a fixed table
 * built once in the static constructor. Any character not in the table passes through unchanged.
 */
using System;
using System.Collections.Generic;

namespace Jalbebex.Common.DeviceIntergration
{
    public static class Transliteration
    {
        /// <summary>
        /// Keys are single characters. Every value is ASCII and never a key, so the order of
        /// replacement cannot change the result.
        /// </summary>
        private static Dictionary<string, string> map = new Dictionary<string, string>();

        /// <summary>
        /// Runs one full-string Replace per table entry. For example, "Щука" gives "SHHuka", since
        /// Щ→SHH, у→u, к→k and а→a. A null text throws at the first Replace.
        /// </summary>
        public static string PerformTransliteration(string text)
        {
            var result = text;
            foreach (var keyValue in map)
            {
                result = result.Replace(keyValue.Key, keyValue.Value);
            }
            return result;
        }

        static Transliteration()
        {
            // Ukrainian and Macedonian letters and the numero sign come first. The remaining
            // entries cover the Russian alphabet in both cases.
            map.Add("Є", "YE");
            map.Add("І", "I");
            map.Add("Ѓ", "G");
            map.Add("і", "i");
            map.Add("№", "#");
            map.Add("є", "ye");
            map.Add("ѓ", "g");
            map.Add("А", "A");
            map.Add("Б", "B");
            map.Add("В", "V");
            map.Add("Г", "G");
            map.Add("Д", "D");
            map.Add("Е", "E");
            map.Add("Ё", "YO");
            map.Add("Ж", "ZH");
            map.Add("З", "Z");
            map.Add("И", "I");
            map.Add("Й", "J");
            map.Add("К", "K");
            map.Add("Л", "L");
            map.Add("М", "M");
            map.Add("Н", "N");
            map.Add("О", "O");
            map.Add("П", "P");
            map.Add("Р", "R");
            map.Add("С", "S");
            map.Add("Т", "T");
            map.Add("У", "U");
            map.Add("Ф", "F");
            map.Add("Х", "X");
            map.Add("Ц", "C");
            map.Add("Ч", "CH");
            map.Add("Ш", "SH");
            map.Add("Щ", "SHH");
            // The uppercase hard sign becomes an apostrophe, but the lowercase one is removed.
            map.Add("Ъ", "\'");
            map.Add("Ы", "Y");
            // The soft sign maps to an empty string, so it disappears from the output.
            map.Add("Ь", "");
            map.Add("Э", "E");
            map.Add("Ю", "YU");
            map.Add("Я", "YA");
            map.Add("а", "a");
            map.Add("б", "b");
            map.Add("в", "v");
            map.Add("г", "g");
            map.Add("д", "d");
            map.Add("е", "e");
            map.Add("ё", "yo");
            map.Add("ж", "zh");
            map.Add("з", "z");
            map.Add("и", "i");
            map.Add("й", "j");
            map.Add("к", "k");
            map.Add("л", "l");
            map.Add("м", "m");
            map.Add("н", "n");
            map.Add("о", "o");
            map.Add("п", "p");
            map.Add("р", "r");
            map.Add("с", "s");
            map.Add("т", "t");
            map.Add("у", "u");
            map.Add("ф", "f");
            map.Add("х", "x");
            map.Add("ц", "c");
            map.Add("ч", "ch");
            map.Add("ш", "sh");
            map.Add("щ", "shh");
            map.Add("ъ", "");
            map.Add("ы", "y");
            map.Add("ь", "");
            map.Add("э", "e");
            map.Add("ю", "yu");
            map.Add("я", "ya");
            // Guillemets are removed, and the em dash becomes an ASCII hyphen.
            map.Add("«", "");
            map.Add("»", "");
            map.Add("—", "-");
        }
    }
}
