/*
 * Keeps the data for a screen that issues loyalty cards with opening points. It checks that data
 * and turns it into XElement payloads for saving. A single header object is added as the first row
 * of the body grid, and a single footer object holds the points total. The single-card builders
 * read only _headerData. The multiple-card and points builders walk _bodyDataSource and always
 * leave out its last row, and DoBodyTransactionValidation checks the same rows. A save wraps the
 * LoyalityCard and CustomerInfo elements in a Trans root. The header and points elements are built
 * separately, with a transaction id passed in by the caller.
 */
namespace PrivoLia.MastersModel
{
    #region Using References

    using System;
    using System.Windows.Controls;
    using System.Collections.Generic;
    using System.Windows;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Xml.Linq;

    using BrivaVio;

    using TalleTor;
    using TalleTor.Constants;
    using TalleTor.Helpers;
    using TalleTor.LandevelEnums;
    using PrivoLia.RetailModel.Masters;

    #endregion

    public class LoyalityOpeningCardIssueViewModel
    {
        #region Fields

        /// <summary>
        /// Used only by DuplicateMasterExists to run the card-number search against the database.
        /// </summary>
        private DataConnHelper dch;
        private ListHelper lh;

        /// <summary>
        /// Filled once in the constructor with up to fifty party records from the party-group
        /// lookup.
        /// </summary>
        public List<PartyMstData> PartyList;
        public List<CommonMstData> CustomerList;
        public List<CommonMstData> BranchList;

        /// <summary>
        /// The entry object for the single-card save and the header fields. It is also the first
        /// element of _bodyDataSource.
        /// </summary>
        public LoyalityCardsIssueData _headerData;
        public LoyalityOpeninfPointsData _footerData;
        /// <summary>
        /// Grid rows of cards. Every builder and validator that loops over it skips the final
        /// element.
        /// </summary>
        public ObservableCollection<LoyalityCardsIssueData> _bodyDataSource;
        /// <summary>
        /// Holds only _footerData, so the total written by UpdateFooterData has a single row to
        /// show in.
        /// </summary>
        public ObservableCollection<LoyalityOpeninfPointsData> _footerDataSource;

        /// <summary>
        /// Written into the Header and LoyalityPoints elements, while the CustomerInfo elements use
        /// masterTypeId instead.
        /// </summary>
        public int _menuItemId = 0;

        public long _branchId = 0;

        public int masterTypeId;

        #endregion

        #region Constructor

        public LoyalityOpeningCardIssueViewModel()
        {
            // Lists are loaded here, so creating the model runs two database lookups before any
            // screen work.
            dch = new DataConnHelper();
            lh = new ListHelper();
            PartyList = new List<PartyMstData>();
            BranchList = new List<CommonMstData>();
            // The model passes itself to the header row's constructor.
            _headerData = new LoyalityCardsIssueData(this);
            _footerData = new LoyalityOpeninfPointsData();
            _bodyDataSource = new ObservableCollection<LoyalityCardsIssueData>();
            _footerDataSource = new ObservableCollection<LoyalityOpeninfPointsData>();
            // Adding the header as the first row makes the grid start with one element. Because
            // the body loops skip the last element, a grid holding only this row produces no card,
            // customer or points data.
            _bodyDataSource.Add(_headerData);
            _footerDataSource.Add(_footerData);

            ListHelper partyListHelper = new ListHelper();
            MstTypeGroup mstTypeGroup = new MstTypeGroup();
            PartyList.AddRange(partyListHelper.GetTop50PartyMstDataList(mstTypeGroup.PartiesGroupWithCashBankODAccounts));
            // Replaces the empty list created above with the top-fifty branch result.
            BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.Branch, MasterType.Others);
        }

        #endregion

        #region Methods

        #region GetXElements

        /// <summary>
        /// Builds the payload for one card from _headerData. LoyalityCard comes first and
        /// CustomerInfo second under the Trans root.
        /// </summary>
        public XElement GetXElementForSave()
        {
            XElement trans = new XElement("Trans");
            XElement petDetails = GetLoyalityCardXelement();
            XElement customerDetails = GetCustomerInfoDataXElement();
            trans.Add(petDetails, customerDetails);
            return trans;
        }

        /// <summary>
        /// Same Trans shape as GetXElementForSave, but each child holds one entry per body row
        /// except the last.
        /// </summary>
        public XElement GetXElementForSaveForMultipleCardNo()
        {
            XElement trans = new XElement("Trans");
            XElement petDetails = this.GetLoyalityCardXelementForMultipleCardNo();
            XElement customerDetails = this.GetCustomerInfoDataXElementForMultipleCardNo();
            trans.Add(petDetails, customerDetails);
            return trans;
        }

        /// <summary>
        /// Reads Party.BaseData.Id and CardNo from the header row. The card number is written as
        /// entered, with no change of case.
        /// </summary>
        public XElement GetLoyalityCardXelement()
        {
            XElement petDetails = new XElement("LoyalityCard");
            XElement petDetailsData = new XElement("LoyalityCardData",
                                new XAttribute("MstId", _headerData.Party.BaseData.Id),
                                new XAttribute("CardNo", _headerData.CardNo));
            petDetails.Add(petDetailsData);
            return petDetails;
        }
        public XElement GetCustomerInfoDataXElement()
        {
            // Server date and time come from two separate ListHelper calls, used only for the
            // appointment attributes. The Date and DOB attributes below use the local clock
            // instead.
            DateTime serverDatetime = new ListHelper().GetServerDate();
            string serverTime = new ListHelper().GetServerTime();
            XElement customerInfo = new XElement("CustomerInfo");

            // Most attributes are fixed defaults (zero or empty string). Only the name, branch,
            // party id, addresses, mobile, email, reference number and card number come from the
            // header row. The card number is stored in Notes, the reference bill number in
            // OPRegNo, the party id in SpecializationId, and the logged-in user id in DoctorId.
            XElement customerInfoData = new XElement("CustomerInfoData",
                                new XAttribute("MenuItemId", masterTypeId),
                                new XAttribute("TransId", 0),
                                new XAttribute("FirstName", _headerData.CustomerName),
                                new XAttribute("Date", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("BranchId", _headerData.Branch.Id),
                                new XAttribute("SpecializationId", _headerData.Party.BaseData.Id),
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
                                new XAttribute("Notes", _headerData.CardNo),
                                new XAttribute("DoctorId", LoginUserSession._userId),
                                new XAttribute("AppointmentDate", serverDatetime.ToString("yyyy-MM-dd")),
                                new XAttribute("AppointmentTime", serverTime));
            customerInfo.Add(customerInfoData);
            return customerInfo;
        }

        /// <summary>
        /// Asks the database how many records already use the header card number. The result is
        /// read as a count.
        /// </summary>
        public bool DuplicateMasterExists()
        {
            int counter = 0;
            XElement cardData = new XElement("Data", new XAttribute("CardNo", _headerData.CardNo));
            // The stored procedure is chosen by enum name and run in SearchCardNo mode with a Data
            // element that carries only CardNo.
            string cnt = dch.GetResultFromDataBase(SPName.SPCustomMasterTransactions.ToString(), cardData, TransType.SearchCardNo.ToString());
            // An empty or null result falls through to return true, so a lookup that gives nothing
            // counts as a duplicate. Only a result that parses to 0 lets the card through. A
            // non-numeric result makes Convert.ToInt32 throw FormatException.
            if (!string.IsNullOrEmpty(cnt))
            {
                counter = Convert.ToInt32(cnt);
                if (counter == 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Holds the fields that can be changed on an existing card, with CardNo as the first
        /// attribute. It has none of the fixed defaults or date and time attributes of the insert
        /// version.
        /// </summary>
        public XElement UpdateCustomerInfoDataXElement()
        {
            XElement customerInfo = new XElement("CustomerInfo");

            XElement customerInfoData = new XElement("CustomerInfoData",
                                new XAttribute("CardNo", _headerData.CardNo),
                                new XAttribute("FirstName", _headerData.CustomerName),
                                new XAttribute("BranchId", _headerData.Branch.Id),
                                new XAttribute("SpecializationId", _headerData.Party.BaseData.Id),
                                new XAttribute("Address1", _headerData.Address1),
                                new XAttribute("Address2", _headerData.Address2),
                                new XAttribute("MobileNo", _headerData.MobileNo),
                                new XAttribute("Email", _headerData.Email),
                                new XAttribute("Address3", _headerData.Address3),
                                new XAttribute("OPRegNo", _headerData.RefBillNo));
            customerInfo.Add(customerInfoData);
            return customerInfo;
        }

        /// <summary>
        /// Takes the branch from HeaderBranch, while the customer elements use Branch. The
        /// transaction date comes from _headerData.Date. DueDate, RefBillDate and LRDate are set to
        /// today's local date, and almost every account and reference id is fixed at zero.
        /// </summary>
        public XElement GetHeaderDataXElement(long transId)
        {
            XElement header = new XElement("Header");
            XElement headerData = new XElement("HeaderData",
                                new XAttribute("MenuItemId", _menuItemId),
                                new XAttribute("TransId", transId),
                                new XAttribute("Date", _headerData.Date.ToString("yyyy-MM-dd")),
                                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("BranchId", _headerData.HeaderBranch.Id),
                                new XAttribute("LocationId", 0),
                                new XAttribute("WarehouseId", 0),
                                new XAttribute("AccountId", 0),
                                new XAttribute("ContraAccountId", 0),
                                new XAttribute("VATAccountId", 0),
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
                                new XAttribute("Broker", string.Empty),
                                new XAttribute("Waybill", string.Empty),
                                new XAttribute("Vehicle", string.Empty),
                                new XAttribute("Driver", string.Empty),
                                new XAttribute("CurrencyId", 0),
                                new XAttribute("ExchangeRateTypeId", 0),
                                new XAttribute("ExchangeRate", 0),
                                new XAttribute("BinId", 0),
                                new XAttribute("BRSStatus", string.Empty),
                                new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                                );
            header.Add(headerData);
            return header;
        }

        /// <summary>
        /// Emits one LoyalityPointsData per body row except the last. With 3 rows, counter takes 0
        /// and 1 for the first two rows, then stops at 2 &lt; 2 for the last. Value is always 0.
        /// </summary>
        public XElement GetLoyalityPointsXElement(long transId)
        {
            XElement loyalityPoints = new XElement("LoyalityPoints");
            int counter = 0;
            foreach (LoyalityCardsIssueData c in _bodyDataSource)
            {
                // The counter is checked before it is incremented, so at most Count - 1 elements
                // are written. An empty or single-row grid gives an empty LoyalityPoints element.
                if (counter < _bodyDataSource.Count - 1)
                {
                    counter++;
                    XElement loyalityPointsData = new XElement("LoyalityPointsData",
                                    new XAttribute("MenuItemId", _menuItemId),
                                    new XAttribute("TransId", transId),
                                    new XAttribute("CustomerId", c.Party.BaseData.Id),
                                    new XAttribute("CardNo", c.CardNo.ToLower()),
                                    new XAttribute("Points", c.AvailablePoints),
                                    new XAttribute("Value", 0));
                    loyalityPoints.Add(loyalityPointsData);
                }
            }
            return loyalityPoints;
        }

        #endregion

        /// <summary>
        /// Sums AvailablePoints over every row, including the final one that the XML builders skip.
        /// For example, rows with 10, 5 and 0 points give a footer of 15.
        /// </summary>
        public void UpdateFooterData()
        {
            _footerData.AvailablePoints = _bodyDataSource.Sum(x => x.AvailablePoints);
        }

        #region Validations

        /// <summary>
        /// The header is valid only when a branch with a positive id is selected. An id of 0 or
        /// less fails.
        /// </summary>
        public bool DoHeaderTransactionValidation()
        {
            if (this._headerData.HeaderBranch.Id > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks every row except the last. Each checked row must have a non-null CardNo and more
        /// than zero points, or the method returns false at once. It returns true only when at
        /// least one row was checked. A grid of 0 or 1 rows returns false.
        /// </summary>
        public bool DoBodyTransactionValidation()
        {
            bool hasValidData = false;
            int counter = 0;
            if (_bodyDataSource.Count > 0)
            {
                foreach (LoyalityCardsIssueData item in _bodyDataSource)
                {
                    counter++;
                    // Incrementing before the compare means row n is checked while n < Count. With
                    // 3 rows, rows 1 and 2 are checked and row 3 is not.
                    if (counter < _bodyDataSource.Count)
                    {
                        // An empty-string card number passes this test; only null is refused.
                        if (item.CardNo != null && item.AvailablePoints > 0)
                        {
                            hasValidData = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }    
            }
            return hasValidData;
        }

        #endregion

        /// <summary>
        /// Writes one LoyalityCardData per body row except the last, in grid order, with each row's
        /// own party id and card number as entered.
        /// </summary>
        public XElement GetLoyalityCardXelementForMultipleCardNo()
        {
            XElement petDetails = new XElement("LoyalityCard");
            if (_bodyDataSource != null && _bodyDataSource.Count > 0)
            {
                int counter = 0;
                foreach (LoyalityCardsIssueData item in _bodyDataSource)
                {
                    counter++;
                    // The counter is incremented first, and then counter <= Count - 1 is tested.
                    // This drops the final row, the same as the points and validation loops. With
                    // 3 rows, counters 1 and 2 pass and 3 fails.
                    if (counter <= _bodyDataSource.Count - 1)
                    {
                        XElement petDetailsData = new XElement("LoyalityCardData",
                                    new XAttribute("MstId", item.Party.BaseData.Id),
                                    new XAttribute("CardNo", item.CardNo));
                        petDetails.Add(petDetailsData);
                    }
                }
            }
            return petDetails;
        }

        /// <summary>
        /// The multiple-row form of GetCustomerInfoDataXElement, reading each field from the row
        /// instead of the header. It fetches the server date and time once, so all rows share the
        /// same appointment values.
        /// </summary>
        public XElement GetCustomerInfoDataXElementForMultipleCardNo()
        {
            DateTime serverDatetime = new ListHelper().GetServerDate();
            string serverTime = new ListHelper().GetServerTime();
            XElement customerInfo = new XElement("CustomerInfo");

            if (_bodyDataSource != null && _bodyDataSource.Count > 0)
            {
                int counter = 0;
                foreach (LoyalityCardsIssueData item in _bodyDataSource)
                {
                    counter++;
                    // The bounds test is kept the same as in
                    // GetLoyalityCardXelementForMultipleCardNo, so the nth card element and the
                    // nth customer element come from the same grid row.
                    if (counter <= _bodyDataSource.Count - 1)
                    {
                        XElement customerInfoData = new XElement("CustomerInfoData",
                                        new XAttribute("MenuItemId", masterTypeId),
                                        new XAttribute("TransId", 0),
                                        new XAttribute("FirstName", item.CustomerName),
                                        new XAttribute("Date", DateTime.Now.ToString("yyyy-MM-dd")),
                                        new XAttribute("BranchId", item.Branch.Id),
                                        new XAttribute("SpecializationId", item.Party.BaseData.Id),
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
                                        new XAttribute("Notes", item.CardNo),
                                        new XAttribute("DoctorId", LoginUserSession._userId),
                                        new XAttribute("AppointmentDate", serverDatetime.ToString("yyyy-MM-dd")),
                                        new XAttribute("AppointmentTime", serverTime));
                        customerInfo.Add(customerInfoData);
                    }
                }
            }
            return customerInfo;
        }

        #endregion
    }
}
