/*
 * Checks and records transaction authorization for the logged-in user, and sorts that user into
 * admin or non-admin by user id. GetAuthStatusValue compares an amount with the user's stored
 * limit for a menu item, and SetAuthorizationStatus passes a status record to a stored procedure.
 * Each reads the current user id from LoginUserSession, and the three-argument overload and
 * GetAuthStatusValue act only when LoginUserOptions enables authorization.
 */
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.LandevelEnums;

namespace TalleTor.Helpers
{
    public struct TransAuthHelper
    {
        public bool SetAuthorizationStatus(int menuItemId,long transId, decimal value, decimal qty)
        {
            // The menu item id goes out as the TransactionId attribute, with the record id,
            // current user id and value on one StatusData element.
            XElement dataElement = new XElement("Status",
                                                  new XElement("StatusData",
                                                               new XAttribute("TransactionId", menuItemId),
                                                               new XAttribute("TransId", transId),
                                                               new XAttribute("UserId", LoginUserSession._userId),
                                                               new XAttribute("Value", value)));

            
            var res = new DataConnHelper().GetResultFromDataBase(SPName.USP_TR_AuthVouchersStatusUpdation.ToString(),
                                                                          dataElement,
                                                                          TransType.AuthStatusUpdation.ToString());
            
            // Returns true whatever the stored procedure call produced, since res is not
            // inspected.
            return true;
        }


        public bool SetAuthorizationStatus(int menuItemId,long transId, decimal value)
        {
            // With authorization disabled nothing is written, and the call still reports success.
            if(LoginUserOptions.EnableAuthorization)
                return SetAuthorizationStatus(menuItemId, transId, value, 0);
            return true;
        }

        public int GetAuthStatusValue(int menuItemId,decimal value)
        {
            int result = 0;
            // Stays 0 when authorization is disabled or the query returns null or empty text.
            if (LoginUserOptions.EnableAuthorization)
            {
                var query = @" Select L1ValueOrQty from dbo.AuthConfig Where UserId= "
                            + LoginUserSession._userId.ToString() + @" and TransactionId= " + menuItemId.ToString();
                var res = new
                  GetDataBaseResultHelper().GetResultFromDB(query);
                if(!string.IsNullOrEmpty(res))
                {
                    decimal usrVal;
                    usrVal = 0;
                    // If the text does not parse, usrVal stays 0, so any positive value yields 6.
                    // With a limit of "500", a value of 750 gives 6 and 500 gives 0, because only
                    // a strictly greater value is flagged.
                    decimal.TryParse(res, out usrVal);
                    if (value > usrVal)
                        result = 6;
                }
            }
            return result;
        }

        /// <summary>
        /// The helper holds no state; screens that call it through Instance share this value.
        /// </summary>
        public static readonly TransAuthHelper Instance = new TransAuthHelper();
    }

    public static class UserValidationHelper
    {
        public static bool ValidationForAdminUser()
        {
            // User ids 1 and 2 count as admin, and ValidationForNonAdminUser returns the exact
            // opposite for the same id.
            if (LoginUserSession._userId == 1 || LoginUserSession._userId == 2)
            {
                return true;
            }
            else
                return false;
        }

        public static bool ValidationForNonAdminUser()
        {
            if (LoginUserSession._userId != 1 && LoginUserSession._userId != 2)
            {
                return true;
            }
            else
                return false;
        }
    }
}
