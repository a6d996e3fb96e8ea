using System;

namespace IxneTor
{
    /// <summary>
    /// Spells amounts out for "amount in words" print fields: NumberToText in the US style
    /// (thousand, million, billion), NumberToWords in the Indian style (thousand, lakh, crore).
    /// </summary>
    public class PrintFunctionsManager
    {
        private static readonly string[] Units =
        {
            "Zero", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten",
            "Eleven", "Twelve", "Thirteen", "Fourteen", "Fifteen", "Sixteen", "Seventeen", "Eighteen", "Nineteen"
        };

        private static readonly string[] Tens =
        {
            "", "", "Twenty", "Thirty", "Forty", "Fifty", "Sixty", "Seventy", "Eighty", "Ninety"
        };

        /// <summary>
        /// US style, in groups of three digits. With useAnd, "And" joins the hundreds to the rest
        /// of a group, e.g. 123 gives "One Hundred And Twenty Three".
        /// </summary>
        public string NumberToText(int number, bool useAnd)
        {
            if (number == 0)
                return Units[0];
            if (number < 0)
                return "Minus " + NumberToText(Math.Abs((long)number), useAnd);
            return NumberToText((long)number, useAnd);
        }

        private string NumberToText(long number, bool useAnd)
        {
            string[] scales = { "", "Thousand", "Million", "Billion" };
            string words = string.Empty;
            int scale = 0;
            while (number > 0)
            {
                int group = (int)(number % 1000);
                if (group > 0)
                {
                    string groupWords = HundredsToWords(group, useAnd);
                    if (scales[scale].Length > 0)
                        groupWords += " " + scales[scale];
                    words = words.Length > 0 ? groupWords + " " + words : groupWords;
                }
                number /= 1000;
                scale++;
            }
            return words;
        }

        /// <summary>
        /// Indian style: the last three digits, then groups of two for thousand and lakh, and the
        /// rest as crores (spelt the same way), e.g. 12345678 gives "One Crore Twenty Three Lakh
        /// Forty Five Thousand Six Hundred Seventy Eight".
        /// </summary>
        public string NumberToWords(long number)
        {
            if (number == 0)
                return Units[0];
            if (number < 0)
                return "Minus " + NumberToWords(-number);

            string words = string.Empty;
            long crores = number / 10000000;
            number %= 10000000;
            if (crores > 0)
                words = NumberToWords(crores) + " Crore";
            int lakhs = (int)(number / 100000);
            number %= 100000;
            if (lakhs > 0)
                words = Join(words, HundredsToWords(lakhs, false) + " Lakh");
            int thousands = (int)(number / 1000);
            number %= 1000;
            if (thousands > 0)
                words = Join(words, HundredsToWords(thousands, false) + " Thousand");
            if (number > 0)
                words = Join(words, HundredsToWords((int)number, false));
            return words;
        }

        private static string Join(string left, string right)
        {
            return left.Length > 0 ? left + " " + right : right;
        }

        /// <summary>
        /// 1 to 999 in words.
        /// </summary>
        private static string HundredsToWords(int number, bool useAnd)
        {
            string words = string.Empty;
            if (number >= 100)
            {
                words = Units[number / 100] + " Hundred";
                number %= 100;
                if (number > 0 && useAnd)
                    words += " And";
            }
            if (number > 0)
            {
                string rest = number < 20 ? Units[number] : Tens[number / 10] + (number % 10 > 0 ? " " + Units[number % 10] : string.Empty);
                words = Join(words, rest);
            }
            return words;
        }
    }
}
