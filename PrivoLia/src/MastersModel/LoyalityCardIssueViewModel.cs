/*
 * Builds the XML payloads for issuing loyalty cards and checks the rows a user has entered before
 * they are saved. The constructor seeds _bodyDataSource with _headerData as its only row and loads
 * party and branch lists for lookups. Save builders either read that single header row or walk the
 * body rows; the multi-row builders and validators leave out the last row of _bodyDataSource.
 * GetXElementForSave and GetXElementForSaveForMultipleCardNo each wrap a LoyalityCard element and
 * a CustomerInfo element under one Trans root. DuplicateMasterExists asks the database through dch
 * whether the header card number is already taken.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Collections.ObjectModel;
using System.Xml.Linq;
using TalleTor.Helpers;
using TalleTor.Constants;
using TalleTor.FusilEnums;

namespace PrivoLia.MastersModel
{
    /// <summary>
    /// View model shared by the single-card and multi-card issue paths; its public fields are read
    /// and written directly by callers rather than through properties.
    /// </summary>
    public class LoyalityCardIssueViewModel
    {
        /// <summary>
        /// Filled once in the constructor with up to 50 parties from the party, cash, bank and OD
        /// account group.
        /// </summary>
        public List<PartyMstData> PartyList;
        public List<CommonMstData> CustomerList;
        /// <summary>
        /// Replaced in the constructor by the list returned from the database, so the empty list
        /// created just before it is not what callers see.
        /// </summary>
        public List<CommonMstData> BranchList;
        /// <summary>
        /// Current entry row; it is also the first element of _bodyDataSource, so edits to it show
        /// up in the body collection too.
        /// </summary>
        public LoyalityCardIssueData _headerData;
        /// <summary>
        /// Footer totals row; UpdateFooterData writes its AvailablePoints and it is the only
        /// element of _footerDataSource.
        /// </summary>
        public LoyalityPointsData _footerData;
        /// <summary>
        /// Rows bound for display; the save and validation loops treat every row but the last as
        /// data.
        /// </summary>
        public ObservableCollection<LoyalityCardIssueData> _bodyDataSource;
        public ObservableCollection<LoyalityPointsData> _footerDataSource;
        /// <summary>
        /// Database helper used only by DuplicateMasterExists.
        /// </summary>
        DataConnHelper dch;
        ListHelper lh;
        /// <summary>
        /// Sent as MenuItemId in CustomerInfoData, while header and points rows use _menuItemId
        /// instead.
        /// </summary>
        public int masterTypeId;

        public long _branchId = 0;
        /// <summary>
        /// Sent as MenuItemId in the header and loyalty points elements.
        /// </summary>
        public int _menuItemId = 0;

        /// <summary>
        /// Order matters: _headerData must exist before it is added to _bodyDataSource, and the
        /// lookups run last so a failing database call leaves the collections already built.
        /// </summary>
        public LoyalityCardIssueViewModel()
        {
            dch = new DataConnHelper();
            lh = new ListHelper();
            PartyList = new List<PartyMstData>();
            BranchList = new List<CommonMstData>();
            // The new row is given this view model as its constructor argument.
            _headerData = new LoyalityCardIssueData(this);
            _footerData = new LoyalityPointsData();
            this._bodyDataSource = new ObservableCollection<LoyalityCardIssueData>();
            _footerDataSource = new ObservableCollection<LoyalityPointsData>();
            // After this the body holds exactly one row, so the multi-row builders emit nothing
            // until another row is added after it.
            this._bodyDataSource.Add(_headerData);
            this._footerDataSource.Add(_footerData);
            // A fresh ListHelper is created here instead of reusing lh; the result is appended to
            // the list made above.
            PartyList.AddRange(new ListHelper().GetTop50PartyMstDataList(new MstTypeGroup().PartiesGroupWithCashBankODAccounts));
            BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.Location, MasterType.Branch);
        }

        /// <summary>
        /// Single-card save payload: a Trans root whose first child is LoyalityCard and second is
        /// CustomerInfo, both built from _headerData alone.
        /// </summary>
        public XElement GetXElementForSave()
        {
            XElement root = new XElement("Trans");
            XElement loyalityCardXelement = GetLoyalityCardXelement();
            XElement customerInfoDataXElement = GetCustomerInfoDataXElement();
            root.Add(loyalityCardXelement);
            root.Add(customerInfoDataXElement);
            return root;
        }

        /// <summary>
        /// Same Trans shape as GetXElementForSave, but each child holds one row per body row except
        /// the last.
        /// </summary>
        public XElement GetXElementForSaveForMultipleCardNo()
        {
            XElement root = new XElement("Trans");
            XElement loyalityCardXelement = GetLoyalityCardXelementForMultipleCardNo();
            XElement customerInfoDataXElement = GetCustomerInfoDataXElementForMultipleCardNo();
            root.Add(loyalityCardXelement);
            root.Add(customerInfoDataXElement);
            return root;
        }

        /// <summary>
        /// Emits one LoyalityCardData row linking the header party id to the header card number;
        /// Party and its BaseData must be set or this throws.
        /// </summary>
        public XElement GetLoyalityCardXelement()
        {
            XElement rootElement = new XElement("LoyalityCard");
            // XAttribute throws ArgumentNullException on a null value, so CardNo must not be null
            // here.
            XElement row1 = new XElement("LoyalityCardData", new XAttribute("MstId", _headerData.Party.BaseData.Id),
                                                             new XAttribute("CardNo", _headerData.CardNo));
            rootElement.Add(row1);
            return rootElement;
        }

        /// <summary>
        /// Builds the customer record for the header row, filling fields the form does not collect
        /// with zero or empty strings. The Date and DOB attributes take today's date from the local
        /// clock, while AppointmentDate and AppointmentTime come from the server through
        /// ListHelper.
        /// </summary>
        public XElement GetCustomerInfoDataXElement()
        {
            ListHelper lh = new ListHelper();
            // Server date and time are fetched here by a local ListHelper that shadows the lh
            // field; both calls happen before any XML is built.
            DateTime dd = lh.GetServerDate();
            string dt = lh.GetServerTime();
            XElement rootElement = new XElement("CustomerInfo");
            // Every value taken from _headerData (name, addresses, mobile, email, RefBillNo,
            // CardNo) must be non-null, because XAttribute rejects null values; Branch and Party
            // must also be set.
            XElement row1 = new XElement("CustomerInfoData", new XAttribute("MenuItemId", masterTypeId),
                                                             new XAttribute("TransId", 0),
                                                             new XAttribute("FirstName", _headerData.CustomerName),
                                                             new XAttribute("Date", DateTime.Now.ToString("yyyy-MM-dd")),
                                                             new XAttribute("BranchId", _headerData.Branch.Id),
                                                             new XAttribute("SpecializationId", _headerData.Party.BaseData.Id),//here we r using Specialization to store which party user has registered with..
                                                             new XAttribute("DiseaseId", 0),
                                                             new XAttribute("LastName", string.Empty),
                                                             new XAttribute("Gender", 0),
                                                             new XAttribute("DOB", DateTime.Now.ToString("yyyy-MM-dd")),
                                                             new XAttribute("Age", 0),
                                                             new XAttribute("SonOf", string.Empty),
                                                             new XAttribute("Nationality", string.Empty),
                                                             new XAttribute("Religion", string.Empty),
                                                             new XAttribute("PANNo", string.Empty),
                                                             new XAttribute("PassportNo", string.Empty),
                                                             new XAttribute("AadharCardNo", string.Empty),
                                                             new XAttribute("Address1", _headerData.Address1),
                                                             new XAttribute("Address2", _headerData.Address2),
                                                             new XAttribute("City", string.Empty),
                                                             new XAttribute("PIN", string.Empty),
                                                             new XAttribute("MobileNo", _headerData.MobileNo),
                                                             new XAttribute("OfficeNo", string.Empty),
                                                             new XAttribute("ResidenceNo", string.Empty),
                                                             new XAttribute("ContactPerson", string.Empty),
                                                             new XAttribute("Email", _headerData.Email),
                                                             new XAttribute("Address3", _headerData.Address3),
                                                             new XAttribute("State", string.Empty),
                                                             new XAttribute("Country", string.Empty),
                                                             new XAttribute("OPRegNo", _headerData.RefBillNo),
                                                             new XAttribute("Notes", _headerData.CardNo),//here we r using Notes to set loyality card no
                                                             new XAttribute("DoctorId", LoginUserSession._userId),
                                                             new XAttribute("AppointmentDate", dd.ToString("yyyy-MM-dd")),
                                                             new XAttribute("AppointmentTime", dt)
                                                             );
            rootElement.Add(row1);
            return rootElement;
        }

        /// <summary>
        /// Returns false only when the database reports a count of exactly zero for the header card
        /// number. A null or empty result counts as a duplicate, so the method returns true; a
        /// non-numeric result makes Convert.ToInt32 throw.
        /// </summary>
        public bool DuplicateMasterExists()
        {
            int count = 0;
            // The only input sent is the header CardNo, wrapped in a Data element as an attribute.
            XElement rootElements = new XElement("Data", new XAttribute("CardNo", _headerData.CardNo));
            string resultData = dch.GetResultFromDataBase(SPName.DuplicateCSDataCheck.ToString(), rootElements, TransType.DuplicateCSDataCheck.ToString());
            if (!string.IsNullOrEmpty(resultData))
            {
                count = Convert.ToInt32(resultData);
                // Any nonzero count, for example 1 or 2, falls through to return true.
                if (count == 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds the edit payload for an existing customer, keyed by CardNo, and carries only the
        /// fields the form lets the user change. Fixed defaults such as Gender and DOB are left
        /// out, so those stored values are not resent.
        /// </summary>
        public XElement UpdateCustomerInfoDataXElement()
        {
            XElement rootElement = new XElement("CustomerInfo");
            XElement row1 = new XElement("CustomerInfoData", new XAttribute("CardNo", _headerData.CardNo),
                                                             new XAttribute("FirstName", _headerData.CustomerName),
                                                             new XAttribute("BranchId", _headerData.Branch.Id),
                                                             new XAttribute("SpecializationId", _headerData.Party.BaseData.Id),//here we r using Specialization to store which party user has registered with..
                                                             new XAttribute("Address1", _headerData.Address1),
                                                             new XAttribute("Address2", _headerData.Address2),
                                                             new XAttribute("MobileNo", _headerData.MobileNo),
                                                             new XAttribute("Email", _headerData.Email),
                                                             new XAttribute("Address3", _headerData.Address3),
                                                             new XAttribute("OPRegNo", _headerData.RefBillNo)
                                                             );
            rootElement.Add(row1);
            return rootElement;
        }

        /// <summary>
        /// Builds the transaction header for the points entry under the given transId, taking the
        /// date, branch and remarks from _headerData and zero or empty for every other account, tax
        /// and logistics field.
        /// </summary>
        public  XElement GetHeaderDataXElement(long transId)
        {
            XElement rootElement = new XElement("Header");
            // The branch here comes from HeaderBranch, not Branch, which is the field
            // DoHeaderTransactionValidation checks.
            XElement row1 = new XElement("HeaderData", new XAttribute("MenuItemId", _menuItemId),
                                                       new XAttribute("TransId", transId),
                                                       new XAttribute("Date", _headerData.Date.ToString("yyyy-MM-dd")),
                                                       new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                                       new XAttribute("BranchId", _headerData.HeaderBranch.Id),
                                                       new XAttribute("LocationId", 0),
                                                       new XAttribute("WarehouseId", 0),
                                                       new XAttribute("AccountId", 0),
                                                       new XAttribute("ContraAccountId", 0),//contra Account-0
                                                       new XAttribute("VATAccountId", 0),//VAT Account-0
                                                       new XAttribute("RoundoffAccountId", 0),
                                                       new XAttribute("TaxTypeId", 0),
                                                       new XAttribute("PriceListId", 0),
                                                       new XAttribute("AgentId", 0),
                                                       new XAttribute("TransporterId", 0),
                                                       new XAttribute("VoucherTypeId", 0),
                                                       new XAttribute("ExecutiveId", 0),
                                                       new XAttribute("DepartmentId", 0),
                                                       new XAttribute("DivisionId", 0),
                                                       new XAttribute("ProjectId", 0),
                                                       new XAttribute("ProfitCentreId", 0),
                                                       new XAttribute("CostCentreId", 0),
                                                       new XAttribute("AreaId", 0),
                                                       new XAttribute("BeatId", 0),
                                                       new XAttribute("RouteId", 0),
                                                       new XAttribute("OrderVNoId", 0),
                                                       new XAttribute("MRVNoId", 0),
                                                       new XAttribute("RefBillNo", string.Empty),
                                                       new XAttribute("RefBillDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                                       new XAttribute("LRNo", 0),
                                                       new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                                       new XAttribute("Remarks", _headerData.Remarks),
                                                       new XAttribute("CSTAccountId", 0),
                                                       new XAttribute("TaxClassId", 0),
                                                       new XAttribute("ServiceTaxAccountId", 0),
                                                       new XAttribute("BEDAccountId", 0),
                                                       new XAttribute("EdCessAccountId", 0),
                                                       new XAttribute("SHEdCessAccountId", 0),
                                                       new XAttribute("Broker", String.Empty),
                                                       new XAttribute("Waybill", String.Empty),
                                                       new XAttribute("Vehicle", String.Empty),
                                                       new XAttribute("Driver", String.Empty),
                                                       new XAttribute("CurrencyId", 0),
                                                       new XAttribute("ExchangeRateTypeId", 0),
                                                       new XAttribute("ExchangeRate", 0),
                                                       new XAttribute("BinId", 0),
                                                       new XAttribute("BRSStatus", string.Empty),
                                                       new XAttribute("BRSClearDate", LoginUserSession._defaultDate)//Assign Default Date
                                                       );
            rootElement.Add(row1);
            return rootElement;
        }

        /// <summary>
        /// Builds one LoyalityPointsData row per body row except the last. For three rows the check
        /// runs with count 0 and 1, which pass, and then 2, which fails against Count - 1 = 2, so
        /// rows one and two are emitted.
        /// </summary>
        public XElement GetLoyalityPointsXElement(long transId)
        {
            XElement rootElement = new XElement("LoyalityPoints");
            int count = 0;
            // The loop runs over every row; the count check inside it is what skips the last one.
            foreach (LoyalityCardIssueData data in this._bodyDataSource)
            {
                if (count < this._bodyDataSource.Count - 1)
                {
                    count++;
                    // CardNo is lowercased with ToLower, so a null card number throws here; Value
                    // is always sent as 0 and Points carries the row's AvailablePoints.
                    XElement row1 = new XElement("LoyalityPointsData", new XAttribute("MenuItemId", _menuItemId),
                                                                     new XAttribute("TransId", transId),
                                                                     new XAttribute("CustomerId", data.Party.BaseData.Id),
                                                                     new XAttribute("CardNo", data.CardNo.ToLower()),
                                                                     new XAttribute("Points", data.AvailablePoints),
                                                                     new XAttribute("Value", 0)
                                                                     );
                    rootElement.Add(row1);
                }
            }
            return rootElement;
        }

        /// <summary>
        /// Unlike the save loops, the sum covers every row, the last one included; rows with 10, 5
        /// and 0 points give a footer of 15.
        /// </summary>
        public void UpdateFooterData()
        {
            _footerData.AvailablePoints = _bodyDataSource.Sum(x => x.AvailablePoints);
        }

        /// <summary>
        /// Passes only when a header branch with an Id above zero has been picked; HeaderBranch
        /// must not be null.
        /// </summary>
        public bool DoHeaderTransactionValidation()
        {
            var branchId = _headerData.HeaderBranch.Id;
            if (branchId > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true only if the body has at least two rows and every row but the last has a
        /// non-null CardNo and CustomerName and more than zero points. With only the seeded row,
        /// isValid is never set, so the result is false.
        /// </summary>
        public bool DoBodyTransactionValidation()
        {
            bool isValid = false;
            int count = 0;
            if (this._bodyDataSource.Count > 0)
            {
                foreach (LoyalityCardIssueData data in this._bodyDataSource)
                {
                    count++;
                    // count is raised before the test, so for three rows it is checked at 1 and 2,
                    // which pass, and then at 3, which fails, and the last row is skipped.
                    if (count < this._bodyDataSource.Count)
                    {
                        // Only null is rejected, so an empty card number or name still passes this
                        // check.
                        if (data.CardNo != null && data.CustomerName != null && data.AvailablePoints > 0)
                        {
                            isValid = true;
                        }
                        else
                        {
                            // Stops at the first bad row; later rows are not examined.
                            return false;
                        }
                    }
                }
            }
            return isValid;
        }

        /// <summary>
        /// Emits one LoyalityCardData row per body row except the last, pairing each row's party id
        /// with its card number. The result is an empty LoyalityCard element when the body has one
        /// row or none.
        /// </summary>
        public XElement GetLoyalityCardXelementForMultipleCardNo()
        {
            XElement rootElement = new XElement("LoyalityCard");
            if (this._bodyDataSource != null && this._bodyDataSource.Count > 0)
            {
                int count = 0;
                foreach (var item in this._bodyDataSource)
                {
                    count++;
                    // count is raised first, so the test against Count - 1 drops exactly the final
                    // row; with two rows only the first is written.
                    if (count <= this._bodyDataSource.Count - 1)
                    {
                        XElement row1 = new XElement("LoyalityCardData", new XAttribute("MstId", item.Party.BaseData.Id),
                                                                     new XAttribute("CardNo", item.CardNo));
                        rootElement.Add(row1);
                    }
                }
            }
            return rootElement;
        }

        /// <summary>
        /// Multi-row version of GetCustomerInfoDataXElement: it builds one CustomerInfoData per
        /// body row except the last, using that row's own name, branch, party and contact fields.
        /// </summary>
        public XElement GetCustomerInfoDataXElementForMultipleCardNo()
        {
            ListHelper lh = new ListHelper();
            // Server date and time are read once, so every row built in this call gets the same
            // AppointmentDate and AppointmentTime.
            DateTime dd = lh.GetServerDate();
            string dt = lh.GetServerTime();
            XElement rootElement = new XElement("CustomerInfo");
            if (this._bodyDataSource != null && this._bodyDataSource.Count > 0)
            {
                int count = 0;
                foreach (LoyalityCardIssueData item in this._bodyDataSource)
                {
                    count++;
                    if (count <= this._bodyDataSource.Count - 1)
                    {
                        // Each row's Branch and Party must be set and its text fields non-null, or
                        // building this element throws part-way through, once earlier rows have
                        // been added.
                        XElement row1 = new XElement("CustomerInfoData", new XAttribute("MenuItemId", masterTypeId),
                                                                 new XAttribute("TransId", 0),
                                                                 new XAttribute("FirstName", item.CustomerName),
                                                                 new XAttribute("Date", DateTime.Now.ToString("yyyy-MM-dd")),
                                                                 new XAttribute("BranchId", item.Branch.Id),
                                                                 new XAttribute("SpecializationId", item.Party.BaseData.Id),//here we r using Specialization to store which party user has registered with..
                                                                 new XAttribute("DiseaseId", 0),
                                                                 new XAttribute("LastName", string.Empty),
                                                                 new XAttribute("Gender", 0),
                                                                 new XAttribute("DOB", DateTime.Now.ToString("yyyy-MM-dd")),
                                                                 new XAttribute("Age", 0),
                                                                 new XAttribute("SonOf", string.Empty),
                                                                 new XAttribute("Nationality", string.Empty),
                                                                 new XAttribute("Religion", string.Empty),
                                                                 new XAttribute("PANNo", string.Empty),
                                                                 new XAttribute("PassportNo", string.Empty),
                                                                 new XAttribute("AadharCardNo", string.Empty),
                                                                 new XAttribute("Address1", item.Address1),
                                                                 new XAttribute("Address2", item.Address2),
                                                                 new XAttribute("City", string.Empty),
                                                                 new XAttribute("PIN", string.Empty),
                                                                 new XAttribute("MobileNo", item.MobileNo),
                                                                 new XAttribute("OfficeNo", string.Empty),
                                                                 new XAttribute("ResidenceNo", string.Empty),
                                                                 new XAttribute("ContactPerson", string.Empty),
                                                                 new XAttribute("Email", item.Email),
                                                                 new XAttribute("Address3", item.Address3),
                                                                 new XAttribute("State", string.Empty),
                                                                 new XAttribute("Country", string.Empty),
                                                                 new XAttribute("OPRegNo", item.RefBillNo),
                                                                 new XAttribute("Notes", item.CardNo),//here we r using Notes to set loyality card no
                                                                 new XAttribute("DoctorId", LoginUserSession._userId),
                                                                 new XAttribute("AppointmentDate", dd.ToString("yyyy-MM-dd")),
                                                                 new XAttribute("AppointmentTime", dt)
                                                                 );
                        rootElement.Add(row1);
                    }
                }
            }
            return rootElement;
        }
    }
}
