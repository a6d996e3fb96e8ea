/*
 * Holds the state of an investigation registration screen: one header record, a list of
 * investigation lines, and a summary row whose amount is the total of those lines. The
 * constructor, the edit loader and ClearingBodyValues each leave the line list with a new empty
 * row at the end. GetHeaderDataXElement, GetIRHeaderDataXElement and GetIRBodyDataXElement turn
 * this state into XML, and HeaderValidation and BodyValidation check the fields those builders
 * read. FillValuesOfTheTransactionForTheEditedVoucherNo reads the same element names back into the
 * fields and recomputes the total. Master-data lookups all go through the shared ListHelper
 * instance.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public class IRViewModel
    {
        /// <summary>
        /// Set only by the constructor and written as the MenuItemId attribute on every element the
        /// XML builders produce.
        /// </summary>
        private int _menuItemId;
        /// <summary>
        /// Starts at 0 and goes back to 0 on a load that is not in edit mode; only an edit-mode
        /// load copies the stored TransId into it.
        /// </summary>
        public long _transId;
        public IRHeaderData _headerData;
        /// <summary>
        /// Lines bound to the entry grid; the last row is the empty entry row added by the
        /// constructor, the loader or ClearingBodyValues.
        /// </summary>
        public ObservableCollection<IRBodyData> _bodyDataSource;
        public IRBodyData _bodyData;

        /// <summary>
        /// The same object as the single entry of _summaryDataSource, so the amount set by
        /// UpdateSummaryData shows through that list too.
        /// </summary>
        public IRBodyData _summaryData;
        public List<IRBodyData> _summaryDataSource;

        public List<CommonMstData> InvestigationList;
        public List<CommonMstData> BranchList;
        public List<CommonMstData> PriceList;
        public List<CommonMstData> GenderList;
        public List<CommonMstData> ReferedByList;
        public List<CommonMstData> TechnicianList;
        public ListHelper lh;

        public IRViewModel(int menuItemId)
        {
            this._menuItemId = menuItemId;
            this._transId = 0;
            lh = new ListHelper();
            _headerData = new IRHeaderData();
            _bodyData = new IRBodyData();
            _bodyDataSource = new ObservableCollection<IRBodyData>();
            // Seeds the grid with one empty row so there is always a row to type into.
            this._bodyDataSource.Add(_bodyData);
            _summaryData = new IRBodyData();
            _summaryDataSource = new List<IRBodyData>();
            this._summaryDataSource.Add(_summaryData);
            // Fills the price list, gender, referred-by and technician lists from master data
            // while the object is being built.
            FillMasterDataByLoginSession();
        }

        public void FillMasterDataByLoginSession()
        {
            PriceList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.PriceList);
            GenderList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Gender);
            ReferedByList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.ReferedBy);
            TechnicianList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Technician);
        }

        public XElement GetHeaderDataXElement()
        {
            XElement headerXEle = new XElement("Header");
            // Date is written for both Date and DueDate, and most ids are fixed at 0. Branch,
            // PriceList, ReferedBy and Technician must not be null here because their Id is read.
            // Remarks must not be null either, because XAttribute throws ArgumentNullException on
            // a null value.
            XElement headerDataXEle = new XElement("HeaderData",
                            new XAttribute("MenuItemId", this._menuItemId),
                            new XAttribute("TransId", this._transId),
                            new XAttribute("Date", _headerData.DateAsyyyyMMdd), //Date
                            new XAttribute("DueDate", _headerData.DateAsyyyyMMdd),
                            new XAttribute("BranchId", _headerData.Branch.Id),
                            new XAttribute("LocationId", 0),
                            new XAttribute("WarehouseId", 0), //Warehouse
                            new XAttribute("AccountId", 0),//AgSalesAccount
                            new XAttribute("ContraAccountId", 0),//AccountId
                            new XAttribute("VATAccountId", 0),
                            new XAttribute("RoundoffAccountId", 0),
                            new XAttribute("TaxTypeId", 0),
                            new XAttribute("PriceListId", _headerData.PriceList.Id),
                            new XAttribute("AgentId", _headerData.ReferedBy.Id),
                            new XAttribute("TransporterId", 0),
                            new XAttribute("VoucherTypeId", 0),
                            new XAttribute("ExecutiveId", _headerData.Technician.Id),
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
                            new XAttribute("RefBillDate", string.Empty),
                            new XAttribute("LRNo", string.Empty),
                            new XAttribute("LRDate", string.Empty),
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
                            new XAttribute("ExchangeRate", decimal.Zero),
                            new XAttribute("BinId", 0),
                            new XAttribute("BRSStatus", string.Empty),
                            new XAttribute("BRSClearDate", LoginUserSession._defaultDate));
            headerXEle.Add(headerDataXEle);
            return headerXEle;
        }

        public XElement GetIRHeaderDataXElement()
        {
            XElement headerXEle = new XElement("IRHeader");
            // The same null rules apply to every object and string read here, including Gender,
            // PatientName and both address lines. ClearingHeaderValues sets the strings to
            // string.Empty rather than null, so they stay writable.
            XElement headerDataXEle = new XElement("IRHeaderData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("Date", _headerData.DateAsyyyyMMdd),  // Document Date
                            new XAttribute("DueDate", _headerData.DateAsyyyyMMdd), // Due Date
                            new XAttribute("BranchId", _headerData.Branch.Id), //Branch
                            new XAttribute("PriceListId", _headerData.PriceList.Id), // PriceList
                            new XAttribute("RegistrationNo", _headerData.RegistrationNo), // RegistrationNo
                            new XAttribute("PatientName", _headerData.PatientName), // Name
                            new XAttribute("MobileNo", _headerData.MobileNo), // MobileNo
                            new XAttribute("GenderId", _headerData.Gender.Id), // Gender
                            new XAttribute("Age", _headerData.Age), // Age
                            new XAttribute("Address1", _headerData.Address1), // Address1
                            new XAttribute("Address2", _headerData.Address2), // Address2
                            new XAttribute("ReferedById", _headerData.ReferedBy.Id), // RefferedBy
                            new XAttribute("DeliveryDate", _headerData.DeliveryDateAsString), // DeliveryDate
                            new XAttribute("DeliveryTime", _headerData.DeliveryTime), // DeliveryTime
                            new XAttribute("TechnicianId", _headerData.Technician.Id), // Technician
                            new XAttribute("Remarks", _headerData.Remarks), // Remarks
                            new XAttribute("Total", _headerData.Total), // Total Value
                            new XAttribute("Cash", _headerData.Cash), // Cash
                            new XAttribute("Card", _headerData.Card), // Card
                            new XAttribute("Balance", _headerData.Balance));
            headerXEle.Add(headerDataXEle);
            return headerXEle;
        }

        public XElement GetIRBodyDataXElement()
        {
            // Counts only the lines that are written, so skipped rows leave no gaps. For example,
            // rows (5, 100), (0, 0) and (7, 50) give RNo 1 and 2.
            int RNo = 0;
            XElement bodyXEle = new XElement("IRBody");
            foreach (var data in _bodyDataSource)
            {
                // Leaves out any row whose investigation Id or amount is zero or less, such as an
                // entry row that was never filled in.
                if (data.Investigation.Id > 0 && data.Amount > 0)
                {
                    RNo = RNo + 1;
                    XElement bodyDataXEle = new XElement("IRBodyData",
                                                        new XAttribute("MenuItemId", this._menuItemId),
                                                        new XAttribute("TransId", this._transId),
                                                        new XAttribute("RNo", RNo),
                                                        new XAttribute("RegistrationNo", _headerData.RegistrationNo),
                                                        new XAttribute("InvestigationId", data.Investigation.Id),
                                                        new XAttribute("Amount", data.Amount),
                                                        new XAttribute("LineInfo", data.LineInfo));
                    bodyXEle.Add(bodyDataXEle);
                }
            }
            return bodyXEle;
        }

        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            // Expects two levels below the root. Each grandchild is matched by its exact name,
            // Header, IRHeader or IRBody, and any other name is ignored.
            foreach (var dataXEle in editedDataXEle.Elements())
            {
                foreach (var data in dataXEle.Elements())
                {
                    if (data.Name.ToString() == "Header")
                    {
                        this.HeaderFillingValues(data, editMode);
                    }
                    else if (data.Name.ToString() == "IRHeader")
                    {
                        this.InvestigationRegistrationHeaderFillingValues(data);
                    }
                    else if (data.Name.ToString() == "IRBody")
                    {
                        this.InvestigationRegistrationBodyFillingValues(data, requiredClear);
                        // This overwrites the header Total with the sum of the loaded lines. If
                        // IRHeader appears after IRBody, the stored Total is read later and wins
                        // instead.
                        this.UpdateSummaryData();
                    }
                }
            }
        }

        // Header Data Filling Goes Here
        private void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (var header in headerXEle.Elements())
            {
                if (editMode)
                {
                    // In edit mode the stored TransId is kept so the loaded data refers to the
                    // same transaction. Otherwise it is reset to 0, the value the constructor
                    // starts with.
                    this._transId = Convert.ToInt64(header.Attribute("TransId").Value);
                }
                else
                {
                    this._transId = 0;
                }
                // Convert.ToDateTime parses the text with the current culture, so the stored
                // format must be readable under it.
                this._headerData.Date = Convert.ToDateTime(header.Attribute("Date").Value);
                // Looks up the branch record by the stored id, then matches it against BranchList
                // so that the value assigned is the one ListHelper returns for that list.
                CommonMstData mstInnerData = lh.GetMasterDataFromDataBaseUsingMstId(header.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(mstInnerData, BranchList);
                this._headerData.Remarks = header.Attribute("Remarks").Value;
            }
        }
        // Investigation Registration Header Data Filling Goes Here
        public void InvestigationRegistrationHeaderFillingValues(XElement regHeaderXEle)
        {
            foreach (var header in regHeaderXEle.Elements())
            {
                // Every attribute read here must be present. XElement.Attribute returns null for a
                // missing name, and reading Value on null throws.
                this._headerData.RegistrationNo = header.Attribute("RegistrationNo").Value;
                this._headerData.PriceList = lh.GetCommonMstData(header.Attribute("PriceListId").Value);
                this._headerData.PatientName = header.Attribute("PatientName").Value;
                this._headerData.MobileNo = header.Attribute("MobileNo").Value;
                this._headerData.Gender = lh.GetCommonMstData(header.Attribute("GenderId").Value);
                // Convert.ToInt32 throws on text that is not a whole number, so an empty Age
                // attribute stops the load partway through.
                this._headerData.Age = Convert.ToInt32(header.Attribute("Age").Value);
                this._headerData.Address1 = header.Attribute("Address1").Value;
                this._headerData.Address2 = header.Attribute("Address2").Value;
                this._headerData.ReferedBy = lh.GetCommonMstData(header.Attribute("ReferedById").Value);
                this._headerData.DeliveryDate = Convert.ToDateTime(header.Attribute("DeliveryDate").Value);
                this._headerData.DeliveryTime = header.Attribute("DeliveryTime").Value;
                this._headerData.Technician = lh.GetCommonMstData(header.Attribute("TechnicianId").Value);
                // The four amounts are parsed as decimals under the current culture. Total may
                // later be replaced by UpdateSummaryData, depending on the order of the elements.
                this._headerData.Total = Convert.ToDecimal(header.Attribute("Total").Value);
                this._headerData.Cash = Convert.ToDecimal(header.Attribute("Cash").Value);
                this._headerData.Card = Convert.ToDecimal(header.Attribute("Card").Value);
                this._headerData.Balance = Convert.ToDecimal(header.Attribute("Balance").Value);

            }
        }

        // Investigatiion Registration Body Data Filling Goes Here
        public void InvestigationRegistrationBodyFillingValues(XElement regBodyXele, bool ClearingRequired)
        {
            // When clearing, all rows are dropped. Otherwise only the last row, the empty entry
            // row, is removed, so the loaded lines follow the existing ones. For example, [A,
            // empty] with B and C loaded becomes [A, B, C, empty].
            if (ClearingRequired)
            {
                this._bodyDataSource.Clear();
            }
            else
            {
                // RemoveAt throws ArgumentOutOfRangeException if the collection is empty at this
                // point.
                this._bodyDataSource.RemoveAt(this._bodyDataSource.Count - 1);
            }
            foreach (var data in regBodyXele.Elements())
            {
                IRBodyData _bodyDataInner = new IRBodyData();
                _bodyDataInner.Investigation = lh.GetCommonMstData(data.Attribute("InvestigationId").Value);
                _bodyDataInner.Amount = Convert.ToDecimal(data.Attribute("Amount").Value);
                _bodyDataInner.LineInfo = data.Attribute("LineInfo").Value;
                _bodyDataSource.Add(_bodyDataInner);
            }
            // Puts the empty entry row back at the end, which BodyValidation relies on when it
            // skips the last row.
            this._bodyDataSource.Add(new IRBodyData());
        }

        public void UpdateSummaryData()
        {
            // Sums every row, including the trailing one. For example, 100, 50 and 0 give 150,
            // stored both in the summary row and in the header Total.
            _summaryData.Amount = _bodyDataSource.Sum(x => x.Amount);
            _headerData.Total = _summaryData.Amount;
        }

        public void ClearingBodyValues()
        {
            this._bodyDataSource.Clear();
            // Leaves the same layout as the constructor: one fresh, empty row.
            this._bodyDataSource.Add(new IRBodyData());
        }

        public void ClearingHeaderValues()
        {
            // Date, Branch, DeliveryDate and _transId are left as they are. Because PriceList,
            // Gender, ReferedBy, Technician and RegistrationNo are emptied, HeaderValidation fails
            // until they are set again.
            this._headerData.Address1 = string.Empty;
            this._headerData.Address2 = string.Empty;
            this._headerData.Age = 0;
            this._headerData.Balance = 0;
            this._headerData.Card = 0;
            this._headerData.Cash = 0;
            this._headerData.DeliveryTime = string.Empty;
            this._headerData.Gender = null;
            this._headerData.MobileNo = string.Empty;
            this._headerData.PatientName = string.Empty;
            this._headerData.PriceList = null;
            this._headerData.ReferedBy = null;
            this._headerData.RegistrationNo = string.Empty;
            this._headerData.Remarks = string.Empty;
            this._headerData.Technician = null;
            this._headerData.Total = 0;
        }

        /// <summary>
        /// For the header to be valid, the date, branch, registration number, price list, gender,
        /// referring doctor and technician must all be set, and the branch, referring doctor and
        /// technician must each have an Id above zero.
        /// </summary>
        public bool HeaderValidation()
        {
            // The null checks come first, and && stops at the first false check, so the Id reads
            // on the next line never touch a null reference.
            if (!string.IsNullOrEmpty(this._headerData.DateAsyyyyMMdd) && this._headerData.Branch != null && !string.IsNullOrEmpty(this._headerData.RegistrationNo) && this._headerData.PriceList != null && this._headerData.Gender != null && this._headerData.ReferedBy != null && this._headerData.Technician != null)
            {
                if (this._headerData.Branch.Id > 0 && this._headerData.ReferedBy.Id > 0 && this._headerData.Technician.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }

        public bool BodyValidation()
        {
            bool result = false;
            // An empty collection returns false without entering the loop.
            if (_bodyDataSource.Count > 0)
            {
                int count = 0;
                foreach (var data in this._bodyDataSource)
                {
                    count = count + 1;
                    // The last row is never checked because it is the entry row. Every earlier row
                    // must have an Id and an amount above zero, and the first row that fails
                    // returns false. For example, [(5, 100), empty] returns true, but a list
                    // holding only the empty row returns false because no row was checked.
                    if (count < _bodyDataSource.Count)
                    {
                        if (data.Investigation.Id > 0 && data.Amount > 0)
                        {
                            result = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return result;
        }
    }
}
