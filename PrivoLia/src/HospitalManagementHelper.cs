using System;
using System.Linq;

namespace PrivoLia
{
    /// <summary>
    /// Time and day counts of the hospital screens (room transfer, final bill): a time is "H:MM"
    /// text, and a stay is counted in days from its check-in date and time.
    /// </summary>
    public class HospitalManagementHelper
    {
        /// <summary>
        /// "H:MM" (or a bare hour) in minutes, read as the rest of the program reads times.
        /// </summary>
        public int GetTimeinMins(string time)
        {
            return new TalleTor.Helpers.ListHelper().GetTimeinMins(time);
        }

        /// <summary>
        /// Days from the check-in to the check-out date and time, a begun day counting as a whole
        /// day: 10:00 to 10:00 the next day is 1 day, 10:00 to 10:01 the next day is 2 days. A
        /// check-out that is not after the check-in gives 0.
        /// </summary>
        public int GetDaysCount(DateTime fromDate, string fromTime, DateTime toDate, string toTime)
        {
            double minutes = (toDate.Date - fromDate.Date).TotalMinutes + GetTimeinMins(toTime) - GetTimeinMins(fromTime);
            if (minutes <= 0)
            {
                return 0;
            }
            return (int)Math.Ceiling(minutes / (24 * 60));
        }
        /// <summary>
        /// The insurance (claim) master of a patient, from the patient master as the patient panel
        /// reads it (ProcPatientsMst by MstId), attribute InsuranceId. 0 when the patient has none.
        /// </summary>
        public long GetInsuranceDataByPatientId(long mstId)
        {
            string result = new TalleTor.Helpers.DataConnHelper().GetResultFromDataBase(TalleTor.LandevelEnums.SPName.ProcPatientsMst.ToString(),
                new System.Xml.Linq.XElement("Mst", new System.Xml.Linq.XElement("MstData", new System.Xml.Linq.XAttribute("MstId", mstId))),
                TalleTor.LandevelEnums.TransType.GetPatientsData.ToString());
            if (string.IsNullOrEmpty(result))
                return 0;
            System.Xml.Linq.XAttribute insurance = System.Xml.Linq.XElement.Parse(result).DescendantsAndSelf().Select(x => x.Attribute("InsuranceId")).FirstOrDefault(x => x != null);
            long id;
            return insurance != null && long.TryParse(insurance.Value, out id) ? id : 0;
        }
        /// <summary>
        /// The next in-patient number of a menu item: the last number used plus one, read as the
        /// patient master's registration number is (RegNoGeneration, Identity); the first is
        /// 100000. The menu item is sent in the request.
        /// </summary>
        public string GenerateRegId(int menuItemId)
        {
            string lastId = new TalleTor.Helpers.DataConnHelper().GetResultFromDataBase(TalleTor.LandevelEnums.SPName.RegNoGeneration.ToString(),
                new System.Xml.Linq.XElement("Master", new System.Xml.Linq.XAttribute("MenuItemId", menuItemId)),
                TalleTor.LandevelEnums.TransType.Identity.ToString());
            long id;
            return (long.TryParse(lastId, out id) ? id + 1 : 100000).ToString();
        }
    }
}
