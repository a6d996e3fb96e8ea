namespace GarlaRex
{
    using GarlaRex.Helpers;
    using TalleTor.Constants;
    using TalleTor.LandevelEnums;
    using TalleTor.Helpers;
    using System;
    using System.Threading.Tasks;
    using System.Xml.Linq;

    /// <summary>
    /// The login's licence check and the contract (AMC) dates. The licence key itself is checked
    /// by AuthorizationEncryption, with the plain licence record (SecurityAuthorization), as the
    /// set-up writes it; the maker's central server is asked through DataConnHelper.
    /// </summary>
    public class AuthorizationHelper
    {
        MSGHelper msh = new MSGHelper();

        /// <summary>
        /// Whether this database's licence holds for this machine (sysCode). A licence that the
        /// licence library refuses to read is an invalid licence.
        /// </summary>
        public Task<bool> AuthorizedKeyValidation(string sysCode)
        {
            try
            {
                return Task.FromResult(new AuthorizationEncryption().AuthorizedKeyValidationWithEncryption(sysCode, false));
            }
            catch (UnauthorizedAccessException)
            {
                msh.MessageBox(MessageType.Warning, msh.LandevelContactsNo(" Invalid License."));
                return Task.FromResult(false);
            }
        }

        /// <summary>Whether this client machine (not the server machine) is registered in this database.</summary>
        public bool GetClientRegistrationInfo(string sysCode)
        {
            XElement inputXel = new XElement("ClientData", new XAttribute("MachineId", sysCode), new XAttribute("DBId", LoginUserSession._databaseId));
            string result = new DataConnHelper().GetResultFromDataBase(SPName.LandevelLoginProc.ToString(), inputXel, TransType.GetClientRegistrationData.ToString());
            if (result == "1")
                return true;
            msh.MessageBox(MessageType.Warning, msh.LandevelContactsNo(" This system is not registered."));
            return false;
        }

        /// <summary>The contract dates from the maker's server, stored here; "0" when they have run out.</summary>
        public Task<string> UpdateAMCDataInDataBase(DateTime amcDueDate, int amcGraceDays, int dbStatus, bool isThread)
        {
            return new AuthorizationEncryption().UpdateAMCDataInDataBaseWithEncryption(amcDueDate, amcGraceDays, dbStatus, isThread, false);
        }

        /// <summary>The licence status stored for a refusal code: 40551 (contract lapsed) is 9.</summary>
        public string GetStatusIdForUpdate(int id)
        {
            switch (id)
            {
                case 40551:
                    return "9";
                default:
                    return "0";
            }
        }

        public void WriteLogForLandevelServer(string message)
        {
            new LOGHelper().WriteErrorLog(message);
        }

        /// <summary>
        /// Whether the contract has run out on serverDate: past its renewal date and grace days,
        /// where a grace that ends on a Saturday keeps the Sunday, and the next working day stays
        /// open when it is a holiday of the maker. On true the caller closes the program.
        /// </summary>
        public async Task<bool> IsValidDate(DateTime renewalDate, int graceDays, DateTime serverDate, bool isThread)
        {
            DateTime lastDay = renewalDate.Date.AddDays(graceDays);
            if (serverDate.Date <= lastDay)
                return false;
            DateTime nextDay = lastDay.AddDays(1);
            if (nextDay.DayOfWeek == DayOfWeek.Sunday)
            {
                if (serverDate.Date == nextDay)
                    return false;
                nextDay = nextDay.AddDays(1);
            }
            if (serverDate.Date == nextDay && await CheckHolidayOrNotForLandevel(serverDate, isThread))
                return false;
            if (isThread)
                WriteLogForLandevelServer(msh.RandomErrorMessagesForLoginFail(41504));
            return true;
        }

        /// <summary>Whether the maker's server lists the date among its holidays.</summary>
        public async Task<bool> CheckHolidayOrNotForLandevel(DateTime date, bool isThread)
        {
            XElement inputXel = new XElement("Holiday", new XElement("HolidayData", new XAttribute("Date", date.ToString("yyyy-MM-dd"))));
            string result = await new DataConnHelper().GetXMLResultFromClientAuthDB(SPName.UpdAlterWorkNRepSchemaByCompId.ToString(), inputXel, TransType.ValidationForHolidays.ToString());
            if (string.IsNullOrEmpty(result))
            {
                if (isThread)
                    WriteLogForLandevelServer(msh.RandomErrorMessagesForLoginFail(41502));
                return false;
            }
            return XElement.Parse(result).HasElements;
        }
    }
}
