/*
 * Lists the product bundles, single or combined, as fixed integer codes. Most codes carry a label
 * read through System.ComponentModel's DescriptionAttribute. Each combination has a code of its
 * own, so a bundle is stored and compared as one number rather than built from parts. The last
 * five members have no label and no explicit number, so they count on from the code before them.
 */
using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Each member's Description holds the label shown for the product bundle; code that reads
    /// these labels uses the attribute, not the member name.
    /// </summary>
    public enum Module
    {
        /// <summary>
        /// Numbers are not contiguous (12, 13, 27, 31 and others are unused), so this enum cannot
        /// be treated as a dense range or iterated by counting.
        /// </summary>
        [Description("FI Accounting")]
        FIAccounting = 10,
        /// <summary>
        /// Accounting (11) and FIAccounting (10) are separate codes with separate labels, and one
        /// cannot stand in for the other.
        /// </summary>
        [Description("Accounting")]
        Accounting = 11,
        [Description("Retail")]
        Retail = 14,
        [Description("Retail + Finance")]
        RetailFinance = 15,
        [Description("Education")]
        Education = 16,
        [Description("Education + Accounting")]
        EducationAccounting = 17,
        [Description("Education + Finance")]
        EducationFinance = 18,
        /// <summary>
        /// Combined bundles get their own number rather than a flag combination; values are plain
        /// integers, so bitwise tests on Module give no meaning.
        /// </summary>
        [Description("CYRAREL")]
        CYRAREL = 19,
        /// <summary>
        /// The member name RGFFIFinance does not spell out its label "CYRAREL + FI Finance".
        /// Lookups by name must use the member name as written, and lookups by label must use the
        /// Description text.
        /// </summary>
        [Description("CYRAREL + FI Finance")]
        RGFFIFinance = 20,
        /// <summary>
        /// AutoShowroomAccounting (21) is numbered below AutoShowroom (22), so a combined bundle's
        /// code is not always its base code plus one.
        /// </summary>
        [Description("Auto Showroom + Accounting")]
        AutoShowroomAccounting = 21,
        [Description("Auto Showroom")]
        AutoShowroom = 22,
        [Description("Auto Showroom + Finance")]
        AutoShowroomFinance = 23,
        [Description("Auto Service")]
        AutoService = 24,
        [Description("Auto Service + Accounting")]
        AutoServiceAccounting = 25,
        [Description("Auto Service + Finance")]
        AutoServiceFinance = 26,
        [Description("Auto Showroom + Auto Service")]
        AutoShowroomAutoService = 28,
        [Description("Auto Showroom + Auto Service + Accounting")]
        AutoShowroomAutoServiceAccounting = 29,
        [Description("Auto Showroom + Auto Service + Finance")]
        AutoShowroomAutoServiceFinance = 30,
        [Description("FI Super Market")]
        FISuperMarket = 32,
        [Description("FI Super Market + FI Finance")]
        FISuperMarketFIFinance = 33,
        [Description("Hotel Rooms")]
        HotelRooms = 34,
        [Description("Hotel Rooms + Accounting")]
        HotelRoomsAccounting = 35,
        [Description("Hotel Rooms + Finance")]
        HotelRoomsFinance = 36,
        [Description("Restaurant")]
        Restaurant = 40,
        [Description("Restaurant + Accounting")]
        RestaurantAccounting = 41,
        [Description("Restaurant + Finance")]
        RestaurantFinance = 42,
        [Description("Hotel Rooms + Restaurant")]
        HotelRoomsRestaurant = 44,
        [Description("Hotel Rooms + Restaurant + Accounting")]
        HotelRoomsRestaurantAccounting = 45,
        [Description("Hotel Rooms + Restaurant + Finance")]
        HotelRoomsRestaurantFinance = 46,
        [Description("Super Market")]
        SuperMarket = 50,
        [Description("Super Market + Finance")]
        SuperMarketFinance = 51,
        [Description("Hospital Management")]
        HospitalManagement = 55,
        [Description("Hospital Management + Accounting")]
        HospitalManagementAccounting = 56,
        [Description("Hospital Management + Finance")]
        HospitalManagementFinance = 57,
        [Description("DALDEFEN")]
        DALDEFEN = 61,
        /// <summary>
        /// EHAFIFinance, like RGFFIFinance, has a name unlike its label "DALDEFEN + FI Finance".
        /// Its value is 62, one above DALDEFEN at 61.
        /// </summary>
        [Description("DALDEFEN + FI Finance")]
        EHAFIFinance = 62,
        [Description("Production")]
        Production = 70,
        [Description("Production + Finance")]
        ProductionFinance = 71,
        [Description("Production FENTAZA")]
        ProductionFENTAZA = 74,
        [Description("Production FENTAZA + Finance")]
        ProductionFENTAZAFinance = 75,
        [Description("Shares")]
        Shares = 78,
        [Description("Financing")]
        Financing = 80,
        [Description("Chit Funds")]
        ChitFunds = 81,
        [Description("Payroll")]
        Payroll = 82,
        [Description("Parking")]
        Parking = 83,
        /// <summary>
        /// ECM here is bundle code 84, while the ECM record kinds in MstTypeGroups start at 1000102
        /// and are numbered separately.
        /// </summary>
        [Description("ECM")]
        ECM = 84,
        [Description("CTM")]
        CTM = 85,
        [Description("TMS")]
        TMS = 86,
        [Description("Budget")]
        Budget = 87,
        [Description("PMS")]
        PMS = 88,
        [Description("Waiting Hall")]
        WaitingHall = 89,
        [Description("CTM + Accounting")]
        CTMAccounting = 90,
        [Description("TMS + Accounting")]
        TMSAccounting = 91,
        [Description("Jewellery")]
        Jewellery = 92,
        [Description("Jewellery + Accounting")]
        JewelleryAccounting = 93,
        [Description("Cloak Room And Locker")]
        CloakRoomAndLocker = 94,
        [Description("Luggage")]
        Luggage = 95,
        [Description("FI Jewellery")]
        FIJewellery = 96,
        [Description("FI Jewellery + FI Accounting")]
        FIJewelleryFIAccounting = 97,
        /// <summary>
        /// The highest value is 99; every value fits in two decimal digits.
        /// </summary>
        [Description("FI Finance")]
        FIFinance = 99,
        /// <summary>
        /// This member and the four after it have neither an explicit value nor a Description, so
        /// each takes the previous value plus one: this one is 100, then OPMONEY 101,
        /// LandevelWebHotel 102, HotelInsight 103 and BurwaFSSPro 104.
        /// </summary>
        Testing_ERP_Batch_Centrifuge_Clarifier_Pasteurizer_CIP_Auto_Valves,
        OPMONEY,
        LandevelWebHotel,
        HotelInsight,
        /// <summary>
        /// BurwaFSSPro, at 104, holds the highest value in the enum. A member added after it would
        /// get 105, and a member inserted anywhere among the last five would shift every later
        /// value by one.
        /// </summary>
        BurwaFSSPro
    }
}
