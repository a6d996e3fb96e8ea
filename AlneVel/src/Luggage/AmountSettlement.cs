using AlneVel.Helpers;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace AlneVel.Luggage
{
    /// <summary>
    /// The settlement popup of the luggage unsettlement report: the amount settlement window, with
    /// the settled amount spread over the luggage collection rows of one user and shift.
    /// </summary>
    public class AmountSettlement : AmountSettlementUC
    {
        public AmountSettlement(decimal settledAmount) : base(settledAmount)
        {
        }

        /// <summary>
        /// Same spreading rule as the token and hall settlements: rows in list order each take
        /// min(remaining, row amount), and the last row takes any surplus, its pending going
        /// negative. One SettlementData element per row, tagged with the luggage booking menu item.
        /// totalBillColl is not read.
        /// </summary>
        public XElement GetSettlementReportFilterXElement(decimal totalBillColl, List<LuggageBookingsReportData> settList)
        {
            decimal amt = 0;
            XElement Filter = new XElement("Settlement");

            string strRegDate = string.Empty;
            string strSrvrDate = new DataConnHelper().GetResultFromDataBase(SPName.WEBgfn_GetServerDate_WE.ToString(), new XElement("ServerDate"), TransType.Select.ToString());
            if (!string.IsNullOrEmpty(strSrvrDate))
                strRegDate = string.Format("{0:HH:mm:ss}", Convert.ToDateTime(strSrvrDate));

            decimal stlAmt = this._data.SettledAmount;
            int i = 0;
            foreach (var s in settList)
            {
                i++;
                if (i == settList.Count && stlAmt >= s.Amount)
                    amt = stlAmt;
                else if (stlAmt >= s.Amount)
                    amt = s.Amount;
                else
                    amt = stlAmt > 0 ? stlAmt : 0;
                this._data.PendingAmount = s.Amount - amt;

                stlAmt = stlAmt - s.Amount;
                Filter.Add(new XElement("SettlementData",
                                new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId._9211)),
                                new XAttribute("TransId", 0),
                                new XAttribute("VisitNo", 0),
                                new XAttribute("Height", s.Amount),
                                new XAttribute("Weight", amt),
                                new XAttribute("BP", this._data.PendingAmount),
                                new XAttribute("ProblemDescription", this._data.Remarks),
                                new XAttribute("NextVisit", Convert.ToDateTime(s.Date)),
                                new XAttribute("RegNo", strRegDate),
                                new XAttribute("Date", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("DiseaseId", s.UserId),
                                new XAttribute("DoctorId", s.ShiftId),
                                new XAttribute("PatientId", 0)));
            }
            return Filter;
        }
    }
}
