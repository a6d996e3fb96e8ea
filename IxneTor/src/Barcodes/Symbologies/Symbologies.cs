using System;
using System.Text;

namespace IxneTor.Barcodes.Symbologies
{
    /// <summary>
    /// Turns a list of element widths (bar, space, bar, ... in modules) into a module pattern.
    /// </summary>
    internal static class Modules
    {
        public static void Append(StringBuilder pattern, string widths, bool startWithBar)
        {
            bool bar = startWithBar;
            foreach (char w in widths)
            {
                pattern.Append(bar ? '1' : '0', w - '0');
                bar = !bar;
            }
        }

        /// <summary>
        /// GTIN check digit (EAN, UPC, ITF-14): weights 3 and 1 from the right.
        /// </summary>
        public static int GtinCheckDigit(string digits)
        {
            int sum = 0;
            for (int i = 0; i < digits.Length; i++)
            {
                int d = digits[digits.Length - 1 - i] - '0';
                sum += (i % 2 == 0) ? d * 3 : d;
            }
            return (10 - sum % 10) % 10;
        }
    }

    /// <summary>
    /// EAN-13 (and JAN-13, Bookland), UPC-A (EAN-13 with a leading 0) and EAN-8. Data one digit
    /// short gets its check digit; full-length data must carry the right one.
    /// </summary>
    internal class EAN : BarcodeCommon, IBarcode
    {
        static readonly string[] L = { "0001101", "0011001", "0010011", "0111101", "0100011", "0110001", "0101111", "0111011", "0110111", "0001011" };
        static readonly string[] Parity = { "LLLLLL", "LLGLGG", "LLGGLG", "LLGGGL", "LGLLGG", "LGGLLG", "LGGGLL", "LGLGLG", "LGLGGL", "LGGLGL" };
        private readonly int _length;

        public EAN(string data, int length)
        {
            Raw_Data = data;
            _length = length;
        }

        public static string IsbnToBookland(string isbn)
        {
            StringBuilder digits = new StringBuilder();
            foreach (char c in isbn ?? string.Empty)
                if (char.IsDigit(c)) digits.Append(c);
            string d = digits.ToString();
            if (d.Length >= 12 && (d.StartsWith("978") || d.StartsWith("979")))
                return d.Substring(0, 12);
            if (d.Length >= 9)
                return "978" + d.Substring(0, 9);
            return d;
        }

        static string R(int digit) { return Invert(L[digit]); }
        static string G(int digit) { char[] r = R(digit).ToCharArray(); Array.Reverse(r); return new string(r); }
        static string Invert(string s) { StringBuilder b = new StringBuilder(); foreach (char c in s) b.Append(c == '1' ? '0' : '1'); return b.ToString(); }

        public string Encoded_Value
        {
            get
            {
                if (!IsNumeric(Raw_Data) || (Raw_Data.Length != _length && Raw_Data.Length != _length - 1))
                    Error("Data must be " + (_length - 1) + " or " + _length + " digits.");
                string body = Raw_Data.Substring(0, _length - 1);
                int check = Modules.GtinCheckDigit(body);
                if (Raw_Data.Length == _length && Raw_Data[_length - 1] - '0' != check)
                    Error("Invalid check digit.");
                string full = body + check;
                if (_length == 12)
                    full = "0" + full;
                StringBuilder p = new StringBuilder("101");
                if (full.Length == 8)
                {
                    for (int i = 0; i < 4; i++) p.Append(L[full[i] - '0']);
                    p.Append("01010");
                    for (int i = 4; i < 8; i++) p.Append(R(full[i] - '0'));
                }
                else
                {
                    string parity = Parity[full[0] - '0'];
                    for (int i = 1; i < 7; i++) p.Append(parity[i - 1] == 'L' ? L[full[i] - '0'] : G(full[i] - '0'));
                    p.Append("01010");
                    for (int i = 7; i < 13; i++) p.Append(R(full[i] - '0'));
                }
                p.Append("101");
                return p.ToString();
            }
        }

        /// <summary>The UPC/EAN supplement codes share the left-hand sets.</summary>
        internal static string LeftCode(int digit, char set) { return set == 'L' ? L[digit] : G(digit); }
    }

    /// <summary>
    /// The 2- and 5-digit add-on of UPC/EAN: start 1011, digits parted by 01, with the parity
    /// chosen by value mod 4 (2 digits) or by the weighted 3/9 checksum (5 digits).
    /// </summary>
    internal class UPCSupplement : BarcodeCommon, IBarcode
    {
        static readonly string[] Parity5 = { "GGLLL", "GLGLL", "GLLGL", "GLLLG", "LGGLL", "LLGGL", "LLLGG", "LGLGL", "LGLLG", "LLGLG" };
        static readonly string[] Parity2 = { "LL", "LG", "GL", "GG" };
        private readonly int _digits;

        public UPCSupplement(string data, int digits)
        {
            Raw_Data = data;
            _digits = digits;
        }

        public string Encoded_Value
        {
            get
            {
                if (!IsNumeric(Raw_Data) || Raw_Data.Length != _digits)
                    Error("Data must be " + _digits + " digits.");
                string parity;
                if (_digits == 2)
                    parity = Parity2[int.Parse(Raw_Data) % 4];
                else
                {
                    int sum = 0;
                    for (int i = 0; i < 5; i++)
                        sum += (Raw_Data[i] - '0') * (i % 2 == 0 ? 3 : 9);
                    parity = Parity5[sum % 10];
                }
                StringBuilder p = new StringBuilder("1011");
                for (int i = 0; i < _digits; i++)
                {
                    if (i > 0) p.Append("01");
                    p.Append(EAN.LeftCode(Raw_Data[i] - '0', parity[i]));
                }
                return p.ToString();
            }
        }
    }

    /// <summary>
    /// Code 128 in code set A, B or C, or Auto (C for an even-length run of digits, else B), with
    /// the modulo 103 check symbol.
    /// </summary>
    internal class Code128 : BarcodeCommon, IBarcode
    {
        public enum CodeSet { Auto, A, B, C }

        internal static readonly string[] Patterns =
        {
            "212222","222122","222221","121223","121322","131222","122213","122312","132212","221213",
            "221312","231212","112232","122132","122231","113222","123122","123221","223211","221132",
            "221231","213212","223112","312131","311222","321122","321221","312212","322112","322211",
            "212123","212321","232121","111323","131123","131321","112313","132113","132311","211313",
            "231113","231311","112133","112331","132131","113123","113321","133121","313121","211331",
            "231131","213113","213311","213131","311123","311321","331121","312113","312311","332111",
            "314111","221411","431111","111224","111422","121124","121421","141122","141221","112214",
            "112412","122114","122411","142112","142211","241211","221114","413111","241112","134111",
            "111242","121142","121241","114212","124112","124211","411212","421112","421211","212141",
            "214121","412121","111143","111341","131141","114113","114311","411113","411311","113141",
            "114131","311141","411131","211412","211214","211232","2331112"
        };

        private readonly CodeSet _set;

        public Code128(string data, CodeSet set)
        {
            Raw_Data = data;
            _set = set;
        }

        public string Encoded_Value
        {
            get
            {
                if (string.IsNullOrEmpty(Raw_Data))
                    Error("No data to encode.");
                CodeSet set = _set;
                if (set == CodeSet.Auto)
                    set = IsNumeric(Raw_Data) && Raw_Data.Length % 2 == 0 ? CodeSet.C : CodeSet.B;
                var values = new System.Collections.Generic.List<int>();
                values.Add(set == CodeSet.A ? 103 : set == CodeSet.B ? 104 : 105);
                if (set == CodeSet.C)
                {
                    if (!IsNumeric(Raw_Data) || Raw_Data.Length % 2 != 0)
                        Error("Code 128-C takes an even number of digits.");
                    for (int i = 0; i < Raw_Data.Length; i += 2)
                        values.Add(int.Parse(Raw_Data.Substring(i, 2)));
                }
                else
                {
                    foreach (char c in Raw_Data)
                    {
                        if (set == CodeSet.A && c < 96)
                            values.Add(c < 32 ? c + 64 : c - 32);
                        else if (set == CodeSet.B && c >= 32 && c < 128)
                            values.Add(c - 32);
                        else
                            Error("Character '" + c + "' is not in code set " + set + ".");
                    }
                }
                int check = values[0];
                for (int i = 1; i < values.Count; i++)
                    check += i * values[i];
                values.Add(check % 103);
                values.Add(106);
                StringBuilder p = new StringBuilder();
                foreach (int v in values)
                    Modules.Append(p, Patterns[v], true);
                return p.ToString();
            }
        }
    }

    /// <summary>
    /// Code 39 (and LOGMARS) between '*' start and stop characters, wide elements two modules
    /// and a narrow space between characters; the extended form first spells full ASCII in
    /// two-character Code 39 sequences ($, %, /, + shifts).
    /// </summary>
    internal class Code39 : BarcodeCommon, IBarcode
    {
        const string Chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. *$/+%";
        static readonly string[] Patterns =
        {
            "nnnwwnwnn","wnnwnnnnw","nnwwnnnnw","wnwwnnnnn","nnnwwnnnw","wnnwwnnnn","nnwwwnnnn","nnnwnnwnw","wnnwnnwnn","nnwwnnwnn",
            "wnnnnwnnw","nnwnnwnnw","wnwnnwnnn","nnnnwwnnw","wnnnwwnnn","nnwnwwnnn","nnnnnwwnw","wnnnnwwnn","nnwnnwwnn","nnnnwwwnn",
            "wnnnnnnww","nnwnnnnww","wnwnnnnwn","nnnnwnnww","wnnnwnnwn","nnwnwnnwn","nnnnnnwww","wnnnnnwwn","nnwnnnwwn","nnnnwnwwn",
            "wwnnnnnnw","nwwnnnnnw","wwwnnnnnn","nwnnwnnnw","wwnnwnnnn","nwwnwnnnn","nwnnnnwnw","wwnnnnwnn","nwwnnnwnn","nwnnwnwnn",
            "nwnwnwnnn","nwnwnnnwn","nwnnnwnwn","nnnwnwnwn"
        };
        private readonly bool _extended;

        public Code39(string data, bool extended)
        {
            Raw_Data = data;
            _extended = extended;
        }

        internal static string ToFullAscii(string data)
        {
            StringBuilder b = new StringBuilder();
            foreach (char c in data)
            {
                if (c == 0) b.Append("%U");
                else if (c <= 26) b.Append('$').Append((char)('A' + c - 1));
                else if (c <= 31) b.Append('%').Append((char)('A' + c - 27));
                else if (c == ' ' || c == '-' || c == '.' || (c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z')) b.Append(c);
                else if (c <= ',') b.Append('/').Append((char)('A' + c - '!'));
                else if (c == '/') b.Append("/O");
                else if (c == ':') b.Append("/Z");
                else if (c <= '?') b.Append('%').Append((char)('F' + c - ';'));
                else if (c == '@') b.Append("%V");
                else if (c <= '_') b.Append('%').Append((char)('K' + c - '['));
                else if (c == '`') b.Append("%W");
                else if (c <= 'z') b.Append('+').Append((char)('A' + c - 'a'));
                else if (c <= 127) b.Append('%').Append((char)('P' + c - '{'));
                else throw new ArgumentException("Character '" + c + "' is not ASCII.");
            }
            return b.ToString();
        }

        public string Encoded_Value
        {
            get
            {
                string data = _extended ? ToFullAscii(Raw_Data ?? string.Empty) : (Raw_Data ?? string.Empty).ToUpperInvariant();
                if (data.Length == 0)
                    Error("No data to encode.");
                StringBuilder p = new StringBuilder();
                foreach (char c in "*" + data.Replace("*", string.Empty) + "*")
                {
                    int index = Chars.IndexOf(c);
                    if (index < 0)
                        Error("Character '" + c + "' is not in Code 39.");
                    Modules.Append(p, Patterns[index].Replace('n', '1').Replace('w', '2') + "1", true);
                }
                p.Length--;
                return p.ToString();
            }
        }
    }

    /// <summary>
    /// Interleaved 2 of 5 (pairs of digits, one in the bars and one in the spaces; an odd count
    /// gets a leading 0), ITF-14 (13 digits plus the GTIN check digit) and Standard (industrial)
    /// 2 of 5 (digits in the bars only).
    /// </summary>
    internal class TwoOfFive : BarcodeCommon, IBarcode
    {
        static readonly string[] Patterns = { "nnwwn", "wnnnw", "nwnnw", "wwnnn", "nnwnw", "wnwnn", "nwwnn", "nnnww", "wnnwn", "nwnwn" };
        private readonly bool _interleaved;
        private readonly bool _itf14;

        public TwoOfFive(string data, bool interleaved, bool itf14)
        {
            Raw_Data = data;
            _interleaved = interleaved;
            _itf14 = itf14;
        }

        static string Widths(string nw) { return nw.Replace('n', '1').Replace('w', '2'); }

        public string Encoded_Value
        {
            get
            {
                if (!IsNumeric(Raw_Data))
                    Error("Data must be numeric.");
                string data = Raw_Data;
                if (_itf14)
                {
                    if (data.Length != 13 && data.Length != 14)
                        Error("ITF-14 takes 13 or 14 digits.");
                    int check = Modules.GtinCheckDigit(data.Substring(0, 13));
                    if (data.Length == 14 && data[13] - '0' != check)
                        Error("Invalid check digit.");
                    data = data.Substring(0, 13) + check;
                }
                StringBuilder p = new StringBuilder();
                if (_interleaved)
                {
                    if (data.Length % 2 != 0)
                        data = "0" + data;
                    p.Append("1010");
                    for (int i = 0; i < data.Length; i += 2)
                    {
                        string bars = Patterns[data[i] - '0'], spaces = Patterns[data[i + 1] - '0'];
                        StringBuilder widths = new StringBuilder();
                        for (int k = 0; k < 5; k++)
                            widths.Append(bars[k]).Append(spaces[k]);
                        Modules.Append(p, Widths(widths.ToString()), true);
                    }
                    p.Append("1101");
                }
                else
                {
                    Modules.Append(p, "212111", true);
                    foreach (char c in data)
                        foreach (char element in Patterns[c - '0'])
                            Modules.Append(p, (element == 'w' ? "2" : "1") + "1", true);
                    Modules.Append(p, "21112", true);
                }
                return p.ToString();
            }
        }
    }

    /// <summary>
    /// Codabar: digits and - $ : / . +, between start and stop characters A to D (A and B are
    /// added when the data has none), with a narrow space between characters.
    /// </summary>
    internal class Codabar : BarcodeCommon, IBarcode
    {
        const string Chars = "0123456789-$:/.+ABCD";
        static readonly string[] Patterns =
        {
            "nnnnnww","nnnnwwn","nnnwnnw","wwnnnnn","nnwnnwn","wnnnnwn","nwnnnnw","nwnnwnn","nwwnnnn","wnnwnnn",
            "nnnwwnn","nnwwnnn","wnnnwnw","wnwnnnw","wnwnwnn","nnwnwnw","nnwwnwn","nwnwnnw","nnnwnww","nnnwwwn"
        };

        public Codabar(string data)
        {
            Raw_Data = data;
        }

        static bool IsStartStop(char c) { return c >= 'A' && c <= 'D'; }

        public string Encoded_Value
        {
            get
            {
                string data = (Raw_Data ?? string.Empty).ToUpperInvariant();
                if (data.Length == 0)
                    Error("No data to encode.");
                if (!(data.Length > 1 && IsStartStop(data[0]) && IsStartStop(data[data.Length - 1])))
                    data = "A" + data + "B";
                StringBuilder p = new StringBuilder();
                for (int i = 0; i < data.Length; i++)
                {
                    int index = Chars.IndexOf(data[i]);
                    if (index < 0 || (index >= 16 && i > 0 && i < data.Length - 1))
                        Error("Character '" + data[i] + "' is not allowed there in Codabar.");
                    Modules.Append(p, Patterns[index].Replace('n', '1').Replace('w', '2') + "1", true);
                }
                p.Length--;
                return p.ToString();
            }
        }
    }

    /// <summary>
    /// MSI (Plessey) with the modulo 10 check digit: each digit four bits, a 1 bit "110" and a
    /// 0 bit "100", between start "110" and stop "1001".
    /// </summary>
    internal class MSI : BarcodeCommon, IBarcode
    {
        public MSI(string data)
        {
            Raw_Data = data;
        }

        internal static int Mod10(string digits)
        {
            int sum = 0;
            for (int i = 0; i < digits.Length; i++)
            {
                int d = digits[digits.Length - 1 - i] - '0';
                if (i % 2 == 0)
                {
                    d *= 2;
                    if (d > 9) d -= 9;
                }
                sum += d;
            }
            return (10 - sum % 10) % 10;
        }

        public string Encoded_Value
        {
            get
            {
                if (!IsNumeric(Raw_Data))
                    Error("Data must be numeric.");
                string data = Raw_Data + Mod10(Raw_Data);
                StringBuilder p = new StringBuilder("110");
                foreach (char c in data)
                {
                    int d = c - '0';
                    for (int bit = 3; bit >= 0; bit--)
                        p.Append(((d >> bit) & 1) == 1 ? "110" : "100");
                }
                p.Append("1001");
                return p.ToString();
            }
        }
    }

    /// <summary>
    /// Code 11: digits and '-', the C check character (weights 1 to 10 from the right, modulo 11,
    /// 10 written '-') and, from 10 data characters on, the K check character (weights 1 to 9).
    /// </summary>
    internal class Code11 : BarcodeCommon, IBarcode
    {
        const string Chars = "0123456789-";
        static readonly string[] Patterns = { "nnnnw", "wnnnw", "nwnnw", "wwnnn", "nnwnw", "wnwnn", "nwwnn", "nnnww", "wnnwn", "wnnnn", "nnwnn" };
        const string StartStop = "nnwwn";

        public Code11(string data)
        {
            Raw_Data = data;
        }

        internal static char CheckCharacter(string data, int maxWeight)
        {
            int sum = 0;
            for (int i = 0; i < data.Length; i++)
                sum += Chars.IndexOf(data[data.Length - 1 - i]) * (i % maxWeight + 1);
            return Chars[sum % 11];
        }

        public string Encoded_Value
        {
            get
            {
                if (string.IsNullOrEmpty(Raw_Data))
                    Error("No data to encode.");
                foreach (char c in Raw_Data)
                    if (Chars.IndexOf(c) < 0)
                        Error("Character '" + c + "' is not in Code 11.");
                string data = Raw_Data + CheckCharacter(Raw_Data, 10);
                if (Raw_Data.Length >= 10)
                    data += CheckCharacter(data, 9);
                StringBuilder p = new StringBuilder();
                Modules.Append(p, StartStop.Replace('n', '1').Replace('w', '2') + "1", true);
                foreach (char c in data)
                    Modules.Append(p, Patterns[Chars.IndexOf(c)].Replace('n', '1').Replace('w', '2') + "1", true);
                Modules.Append(p, StartStop.Replace('n', '1').Replace('w', '2'), true);
                return p.ToString();
            }
        }
    }

    /// <summary>
    /// Pharmacode (one-track): a number from 3 to 131070, narrow bars one module and wide bars
    /// three, two-module spaces.
    /// </summary>
    internal class Pharmacode : BarcodeCommon, IBarcode
    {
        public Pharmacode(string data)
        {
            Raw_Data = data;
        }

        public string Encoded_Value
        {
            get
            {
                int n = 0;
                if (!IsNumeric(Raw_Data) || !int.TryParse(Raw_Data, out n) || n < 3 || n > 131070)
                    Error("Pharmacode takes a number from 3 to 131070.");
                string bars = string.Empty;
                while (n > 0)
                {
                    if (n % 2 == 0) { bars = "111" + bars; n = (n - 2) / 2; }
                    else { bars = "1" + bars; n = (n - 1) / 2; }
                    if (n > 0) bars = "00" + bars;
                }
                return bars;
            }
        }
    }

    /// <summary>
    /// POSTNET: 5, 9 or 11 digits and a check digit making the sum a multiple of 10; each digit
    /// is five bars of which two are tall ('1'), the others short ('0'), in a frame of tall bars.
    /// The pattern is of bar heights, one character a bar.
    /// </summary>
    internal class PostNet : BarcodeCommon, IBarcode
    {
        static readonly string[] Patterns = { "11000", "00011", "00101", "00110", "01001", "01010", "01100", "10001", "10010", "10100" };

        public PostNet(string data)
        {
            Raw_Data = data;
        }

        public string Encoded_Value
        {
            get
            {
                string data = (Raw_Data ?? string.Empty).Replace("-", string.Empty).Replace(" ", string.Empty);
                if (!IsNumeric(data) || (data.Length != 5 && data.Length != 9 && data.Length != 11))
                    Error("POSTNET takes 5, 9 or 11 digits.");
                int sum = 0;
                foreach (char c in data) sum += c - '0';
                data += (10 - sum % 10) % 10;
                StringBuilder p = new StringBuilder("1");
                foreach (char c in data) p.Append(Patterns[c - '0']);
                p.Append('1');
                return p.ToString();
            }
        }
    }
}
