/*
 * Lists Indian states and union territories as enum members whose integer values are their
 * two-digit codes, with a DescriptionAttribute text that repeats the code, zero-padded, before a
 * display name, such as "07-Delhi" for Delhi = 7.
 */
using System.ComponentModel;
using BrivaVio;

namespace TalleTor.FusilEnums
{
    /// <summary>
    /// Numbering starts at 1, so default(State), which is 0, matches no member. When adding an
    /// entry, keep its Description prefix equal to its value, as every member here does.
    /// </summary>
    public enum State
    {
        [Description("01-Jammu & Kashmir")]
        JammuAndKashmir = 1,
        [Description("02-Himachal Pradesh")]
        HimachalPradesh = 2,
        [Description("03-Punjab")]
        Punjab = 3,
        [Description("04-Chandigarh")]
        Chandigarh = 4,
        [Description("05-Uttarakhand")]
        Uttarakhand = 5,
        [Description("06-Haryana")]
        Haryana = 6,
        [Description("07-Delhi")]
        Delhi = 7,
        [Description("08-Rajasthan")]
        Rajasthan = 8,
        [Description("09-Uttar Pradesh")]
        UttarPradesh = 9,
        [Description("10-Bihar")]
        Bihar = 10,
        [Description("11-Sikkim")]
        Sikkim = 11,
        [Description("12-Arunachal Pradesh")]
        ArunachalPradesh = 12,
        [Description("13-Nagaland")]
        Nagaland = 13,
        [Description("14-Manipur")]
        Manipur = 14,
        [Description("15-Mizoram")]
        Mizoram = 15,
        [Description("16-Tripura")]
        Tripura = 16,
        [Description("17-Meghalaya")]
        Meghalaya = 17,
        [Description("18-Assam")]
        Assam = 18,
        [Description("19-West Bengal")]
        WestBengal = 19,
        [Description("20-Jharkhand")]
        Jharkhand = 20,
        [Description("21-Odisha")]
        Odisha = 21,
        [Description("22-Chhattisgarh")]
        Chhattisgarh = 22,
        [Description("23-Madhya Pradesh")]
        MadhyaPradesh = 23,
        [Description("24-Gujarat")]
        Gujarat = 24,
        [Description("25-Daman & Diu")]
        DamanAndDiu = 25,
        [Description("26-Dadra & Nagar Haveli")]
        DadraAndNagarHaveli = 26,
        [Description("27-Maharashtra")]
        Maharashtra = 27,
        /// <summary>
        /// No member has the value 28, so casting 28 to State gives an undefined value, and
        /// Enum.IsDefined returns false for it.
        /// </summary>
        [Description("29-Karnataka")]
        Karnataka = 29,
        [Description("30-Goa")]
        Goa = 30,
        [Description("31-Lakshdweep")]
        Lakshdweep = 31,
        [Description("32-Kerala")]
        Kerala = 32,
        [Description("33-Tamil Nadu")]
        TamilNadu = 33,
        [Description("34-Pondicherry")]
        Pondicherry = 34,
        [Description("35-Andaman & Nicobar Islands")]
        AndamanAndNicobarIslands = 35,
        [Description("36-Telangana")]
        Telangana = 36,
        [Description("37-Andhra Pradesh")]
        AndhraPradesh = 37,
        /// <summary>
        /// 97 is the only member outside the range 1 to 37 and sits apart from the consecutive
        /// codes.
        /// </summary>
        [Description("97-Other Territory")]
        OtherTerritory = 97,

    }
}    
