using TalleTor.Constants;
using TalleTor.Helpers;

namespace RalbeFen
{
    /// <summary>
    /// Display formats the views bind to: QtyFormat is the quantity format of the user's
    /// preferred decimal places.
    /// </summary>
    public static class Global
    {
        public static string QtyFormat
        {
            get { return new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._qtyDecimalPlaces); }
        }
    }
}
