using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Xml.Linq;

namespace GarlaRex.Helpers
{
    /// <summary>
    /// This is for functionalities validation for given date is one of accounting period or not to save,edit transactions.
    /// </summary>
    public class DateValidationHelper
    {
        DataConnHelper dch;
        MSGHelper msh;
        /// <summary>
        /// This is the constructor to initialize nuclear objects
        /// </summary>
        public DateValidationHelper()
        {
            dch = new DataConnHelper();
            msh = new MSGHelper();
        }

        /// <summary>
        /// This is to validate the given reference bill no before saving transaction.
        /// </summary>
        /// <param name="menuItemId">unique menu item id</param>
        /// <param name="transId">unique trans id</param>
        /// <param name="partyId">given party id</param>
        /// <param name="refBillNo">given ref bill no</param>
        /// <param name="editMode">yes or no</param>
        /// <returns>ref bill no is valid or not</returns>
        public bool RefBillNumberValidation(int menuItemId, long transId, long partyId, string refBillNo, bool editMode)
        {
            // Only the edit path sends TransId, so the stored procedure can tell the voucher being
            // edited apart from other bills with the same number.
            if (editMode == false)
            {
                XElement parameters = new XElement("RefBillNo",
                              new XElement("RefBillNoData",
                              new XAttribute("MenuItemId", menuItemId),
                              new XAttribute("PartyId", partyId),
                              new XAttribute("RefBillNo", refBillNo)
                              ));
                string sResult = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.FIN_Query_Reference_Bill_Details.ToString(),
                    parameters, TalleTor.LandevelEnums.TransType.GetReferenceBillValues.ToString());
                // The number counts as valid only when the database answers exactly "0". An empty
                // or any other result falls through to false.
                if (!string.IsNullOrEmpty(sResult))
                {
                    if (sResult == "0")
                    return true;
                }
            }
            else
            {
                XElement parameters = new XElement("RefBillNo",
                              new XElement("RefBillNoData",
                              new XAttribute("MenuItemId", menuItemId),
                              new XAttribute("TransId", transId),
                              new XAttribute("PartyId", partyId),
                              new XAttribute("RefBillNo", refBillNo)
                              ));
                string sResult = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.FIN_Query_Reference_Bill_Details.ToString(),
                    parameters, TalleTor.LandevelEnums.TransType.GetReferenceBillValuesForEdit.ToString());
                if (!string.IsNullOrEmpty(sResult))
                {
                    if (sResult == "0")
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// This is to validate for the given date is one of accounting period or not.
        /// </summary>
        /// <param name="date">given date</param>
        /// <returns>given date is one of accounting period</returns>
        public bool DateValidation(DateTime date)
        {
            // When the option is off, every date passes without reading the company info.
            if (LoginUserOptions.ValidateTransactionSavingForAccountingPeriod)
            {
                CompanyDetailsHelper _config = new CompanyDetailsHelper();
                XElement cd = _config.GetCompanyInfo();
                // Both bounds start at the current time and stay there if an attribute is missing.
                // A missing bound therefore makes the valid window collapse towards today.
                DateTime fdt = DateTime.Now;
                DateTime tdt = DateTime.Now;
                if (cd != null)
                {
                    // Each child element overwrites the bounds, so the last child carrying an
                    // attribute wins.
                    foreach (XElement c in cd.Elements())
                    {
                        if (c.Attribute("AccountingYearFromDate") != null)
                        {
                            string strFromDate = c.Attribute("AccountingYearFromDate").Value;
                            fdt = Convert.ToDateTime(strFromDate);
                        }
                        if (c.Attribute("AccountingYearToDate") != null)
                        {
                            string strToDate = c.Attribute("AccountingYearToDate").Value;
                            tdt = Convert.ToDateTime(strToDate);
                        }
                    }
                    // Both ends are inclusive. With a year of 01-04 to 31-03, a date of 31-03
                    // passes and 01-04 of the next year is rejected. Only the calendar day is
                    // compared.
                    if (fdt.Date > date.Date || date.Date > tdt.Date)
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please select the date between accounting period only.");
                        return false;
                    }
                }
                else 
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please select the date between accounting period only.");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// This is to validate for the given date is one of accounting period or not.
        /// </summary>
        /// <param name="date">given date</param>
        /// <returns>given date is one of accounting period</returns>
        public bool DateValidationForReports(DateTime? date,string bindingmember)
        {
            // Only date fields with these binding names are checked. Any other member passes
            // unchecked.
            if (bindingmember == "FromDate" || bindingmember == "ToDate" || bindingmember == "AsAtDate" || bindingmember == "AsAt")
            {
                if (LoginUserOptions.ValidateAccountingPeriodForReports)
                {
                    // The comparisons are lifted over DateTime?. A null date makes both
                    // comparisons false, so it passes.
                    if (LoginUserSession._companyFromDate > date || date > LoginUserSession._companyToDate)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// This is to get the number of locking days.
        /// </summary>
        /// <returns>if there is a value in database then a int type value.Else 0</returns>
        public int GetLockingDays()
        {
            int _lockingDay = 0;
            XElement parameters = new XElement("Locking");
            string sResult = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.FIN_SP_Locking.ToString(),
                parameters, TalleTor.LandevelEnums.TransType.Locking.ToString());
            // An empty result means no locking is set, and 0 is returned.
            if (!string.IsNullOrEmpty(sResult))
            {
                XElement d = XElement.Parse(sResult);
                // If several children carry LockingDays, the last one wins.
                foreach (XElement c in d.Elements())
                {
                    if (c.Attribute("LockingDays") != null)
                    {
                        _lockingDay = Convert.ToInt32(c.Attribute("LockingDays").Value);
                    }
                }
            }
            return _lockingDay;
        }

        /// <summary>
        /// This is to get server date.
        /// </summary>
        /// <returns>It will return the datetime type value</returns>
        public DateTime GetServerDate()
        {
            // The local clock is the fallback when the database returns nothing or no ServerDate
            // attribute.
            DateTime _serverDate = DateTime.Now;
            XElement parameters = new XElement("ServerDate");
            string sResult = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.FIN_SP_Locking.ToString(),
                parameters, TalleTor.LandevelEnums.TransType.GetServerDate.ToString());
            if (!string.IsNullOrEmpty(sResult))
            {
                XElement d = XElement.Parse(sResult);
                if(d!=null && d.HasElements)
                {
                    foreach (XElement c in d.Elements())
                    {
                        if (c.Attribute("ServerDate") != null)
                            _serverDate = Convert.ToDateTime(c.Attribute("ServerDate").Value);
                        // Only the first child is looked at, whether or not it has the attribute.
                        break;
                    }
                }
            }
            return _serverDate;
        }

        /// <summary>
        /// This is to validate whether the given date is locked or not.
        /// </summary>
        /// <param name="date">given date</param>
        /// <param name="daysLock">total lock days</param>
        /// <returns>true or false</returns>
        public bool DaysLockValidation(DateTime date, int daysLock)
        {
            if (LoginUserOptions.ValidateTransactionSaveandEditforDaysLock)
            {
                // Zero or a negative count disables locking.
                if (daysLock > 0)
                {
                    // The server date is used so that a wrong local clock cannot shift the lock
                    // window.
                    DateTime lockingDate = GetServerDate();                    
                    // lockingDate keeps the server time of day. With a server time of 10-05 14:00
                    // and 3 days, the cut-off is 07-05 14:00. Because date.Date is midnight, 07-05
                    // itself is then locked as well.
                    lockingDate = lockingDate.AddDays(-daysLock);
                    if (date.Date < lockingDate)
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Transaction can't be saved/edited. The date is locked for '" + date.Date.ToString("dd-MM-yyyy") + "'");
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Asks for confirmation when the last saved voucher of this menu is dated after the given
        /// date. Every case without such a conflict returns true.
        /// </summary>
        public bool BackDatedEntriesValidation(object menuTag, DateTime date)
        {
            if (LoginUserOptions.EnableWarningsForBackDatedEntries)
            {
                // A tag that is not LandevelMenuItemData skips the check.
                LandevelMenuItemData fmd = menuTag as LandevelMenuItemData;
                if (fmd != null)
                {
                    if (fmd.MenuItemId > 0)
                    {
                        XElement parameters = new XElement("VoucherData",
                                new XAttribute("MenuItemId", fmd.MenuItemId));
                        string sResult = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.FIN_GetLastVoucherSeriesNoValues.ToString(),
                            parameters, TalleTor.LandevelEnums.TransType.TransDate.ToString());
                        if (!string.IsNullOrEmpty(sResult))
                        {
                            // Only the calendar day is compared, so an earlier time on the same
                            // day does not warn.
                            if (Convert.ToDateTime(sResult).Date > date.Date)
                            {
                                if (msh.MessageBox(TalleTor.LandevelEnums.MessageType.Question, "Previous voucher date is higher than the current voucher date. Are you sure to save the transaction ? ",
                                     "Yes", "No"))
                                    return true;
                                else
                                    return false;
                            }
                            else
                                return true;
                        }
                        else
                            return true;
                    }
                    else
                        return true;
                }
                else
                    return true;
            }
            else
                return true;
        }
    }
}
