using System;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;

namespace CyviRex.Login
{
    /// <summary>
    /// Picks, at login, the signed-in user's shift that the server time falls in. Its id stays in
    /// the session, and the user log records it.
    /// </summary>
    public class UserWiseShifts
    {
        public void ShiftSelect()
        {
            // No shift found leaves 0, the id that the log takes for no shift.
            LoginUserSession._loginShiftIdGeneral = 0;
            XElement shiftXEle = new XElement("ShiftData", new XAttribute("UserId", LoginUserSession._userId));
            string result = new DataConnHelper().GetResultFromDataBase(SPName.sp_getMasters.ToString(), shiftXEle,
                TransType.GetShiftsDataBasedOnServerTime.ToString());
            if (string.IsNullOrEmpty(result))
                return;

            foreach (XElement shiftDataXEle in XElement.Parse(result).Elements())
            {
                long shiftId = 0;
                if (shiftDataXEle.Attribute("ShiftId") != null && long.TryParse(shiftDataXEle.Attribute("ShiftId").Value, out shiftId))
                {
                    LoginUserSession._loginShiftIdGeneral = shiftId;
                    break;
                }
            }
        }
    }
}
