/*
 * Holds the state behind a cloak room, locker and luggage booking screen: one header object, a
 * grid of body rows, a footer of totals, and lookup lists that are loaded once in the constructor.
 * Body rows come from four places: the luggage item list filtered by the chosen room type, barcode
 * scans, or a reloaded saved transaction. UpdateFooterData then totals the rows into the shared
 * footer. For saving, the header, body and summary are written as XML elements whose attribute
 * names follow a generic voucher layout, so several screen values travel in attributes named for
 * other things. Loading reverses this: FillValuesOfTheTransactionForTheEditedVoucherNo reads the
 * same attributes back, so any change to a writer's mapping must be matched in the matching
 * reader.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;

namespace PrivoLia.CloakRoomAndLockerModel
{
    /// <summary>
    /// The header object and every body row are given this instance when constructed. The methods
    /// below replace or clear their values in place rather than swapping the objects, except for
    /// the grid rows themselves.
    /// </summary>
    public class CloakRoomAndLockerViewModel
    {
        #region Public Variables
        /// <summary>
        /// Screen header values. The XML builders read from it, and HeaderFillingValues and
        /// ClearingHeaderValues write into it.
        /// </summary>
        public CloakRoomAndLockerHeaderData _headerData;
        /// <summary>
        /// The single footer object, which is also the only element added to _footerDataSource.
        /// Totals written here therefore show through that collection too.
        /// </summary>
        public CloakRoomAndLockerSummaryData _footerData;
        /// <summary>
        /// Grid rows. The constructor and ClearingItemsBodyValues leave it holding one blank row,
        /// while BodyFilling and SetBodyListPreparation can leave it empty when no item qualifies.
        /// </summary>
        public ObservableCollection<CloakRoomAndLockerBodyData> _bodyDataSource;
        public ObservableCollection<CloakRoomAndLockerSummaryData> _footerDataSource;
        /// <summary>
        /// Only the first entry is ever used. Its Id is written as BranchId of the check-in header
        /// and is overwritten in place by a loaded non-zero BranchId. An empty list makes both of
        /// those throw ArgumentOutOfRangeException.
        /// </summary>
        public List<CommonMstData> BranchList = new List<CommonMstData>();
        DataConnHelper dch;
        ListHelper lh;
        int _menuItemId = 0;
        /// <summary>
        /// Stays at the constructor's value unless HeaderFillingValues changes it. That method sets
        /// it to the loaded TransId in edit mode and to 0 otherwise. The check-in builders write
        /// this field as TransId.
        /// </summary>
        public long _transId = 0;
        public long _pendingId = 0;
        public List<CommonMstData> TaxClassList;

        /// <summary>
        /// Luggage items. Besides Id, Name, Code and Description, RoleId holds the rounded Weight
        /// and RegistrationId the IsSerialNoProduct value, as filled by
        /// GetLuggageMstDataByGivenXElement.
        /// </summary>
        public List<CommonMstData> ItemsList = new List<CommonMstData>();
        /// <summary>
        /// Searched by Id when a saved AgentId is loaded back into the header's Proof.
        /// </summary>
        public List<CommonMstData> AgentsList = new List<CommonMstData>();
        /// <summary>
        /// One entry per CloakRoomAndLock value. Loaded VoucherTypeId values and SetClockType look
        /// up the room type here.
        /// </summary>
        public List<CommonMstData> ClockandLockerList = new List<CommonMstData>();
        public List<MstType> roundoffTypeList = new List<MstType>();
        #endregion

        #region Constructor
        /// <summary>
        /// Sets up the blank starting row and links the footer into its collection first. The
        /// lookup lists that follow are each loaded once here, and no method below reloads them.
        /// </summary>
        public CloakRoomAndLockerViewModel(int menuItemId, long transId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            dch = new DataConnHelper();
            lh = new ListHelper();
            _headerData = new CloakRoomAndLockerHeaderData(this);
            _bodyDataSource = new ObservableCollection<CloakRoomAndLockerBodyData>();
            _bodyDataSource.Add(new CloakRoomAndLockerBodyData(this));
            _footerData = new CloakRoomAndLockerSummaryData(this);
            _footerDataSource = new ObservableCollection<CloakRoomAndLockerSummaryData>();
            _footerDataSource.Add(_footerData);

            BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.Branch, MasterType.Accounting4);
            ItemsList = GetItemsMastersForLuggage(MstTypeId.Product, MasterType.ProductEntry);
            // Built from session data already in memory, keeping only Executive-type entries whose
            // GroupId is 0.
            AgentsList = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Executive)) && x.GroupId == 0).ToList();
            ClockandLockerList = GetCloakRoomAndLockerList();
            TaxClassList = lh.GetCommonMstDataList(MstTypeId.TaxClass);

        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Returns one CommonMstData per child of the result's root element, in result order. An
        /// empty or null result string, or a root with no children, yields an empty list. The
        /// request element always carries TypeId of MstTypeId.LuggaeBarcodes.
        /// </summary>
        public List<CommonMstData> GetItemsMastersForLuggage(MstTypeId mstType, MasterType productsType)
        {
            List<CommonMstData> mstDataSource = new List<CommonMstData>();
            XElement mstXEle = new XElement("ProductMst", new XAttribute("TypeId", Convert.ToInt32(MstTypeId.LuggaeBarcodes)));
            // The result comes back as XML text and is parsed below. Text that is not well-formed
            // XML makes XElement.Parse throw.
            string resultXML = dch.GetResultFromDataBase(SPName.splstproducts_acc.ToString(), mstXEle, TransType.Dataset.ToString());
            if (!string.IsNullOrEmpty(resultXML))
            {
                XElement resultXEle = XElement.Parse(resultXML);
                if (resultXEle != null && resultXEle.HasElements)
                {
                    foreach (XElement rowEle in resultXEle.Elements())
                    {
                        CommonMstData mstData = GetLuggageMstDataByGivenXElement(rowEle);
                        mstDataSource.Add(mstData);
                    }
                }
            }
            return mstDataSource;
        }
        /// <summary>
        /// A missing attribute leaves that property at the default of a new CommonMstData. Id,
        /// GroupId, Weight and IsSerialNoProduct are also skipped when empty, because converting an
        /// empty string would throw.
        /// </summary>
        private CommonMstData GetLuggageMstDataByGivenXElement(XElement mstXEle)
        {
            CommonMstData mstData = new CommonMstData();
            if (mstXEle.Attribute("Id") != null && !string.IsNullOrEmpty(mstXEle.Attribute("Id").Value)) mstData.Id = Convert.ToInt64(mstXEle.Attribute("Id").Value);
            if (mstXEle.Attribute("Name") != null) mstData.Name = mstXEle.Attribute("Name").Value;
            if (mstXEle.Attribute("Code") != null) mstData.Code = mstXEle.Attribute("Code").Value;
            if (mstXEle.Attribute("Description") != null)
            {
                mstData.Description = mstXEle.Attribute("Description").Value;
            }
            if (mstXEle.Attribute("GroupId") != null && !string.IsNullOrEmpty(mstXEle.Attribute("GroupId").Value)) mstData.Group.Id = Convert.ToInt64(mstXEle.Attribute("GroupId").Value);
            if (mstXEle.Attribute("GroupName") != null) mstData.Group.Name = mstXEle.Attribute("GroupName").Value;
            if (mstXEle.Attribute("Weight") != null && !string.IsNullOrEmpty(mstXEle.Attribute("Weight").Value))
            {
                // Weight is parsed as a decimal and then rounded to an int by Convert.ToInt32,
                // which rounds halves to even. For example, "2.6" gives 3 and "2.5" gives 2. The
                // result is kept in RoleId and later copied into a locker row's Weight by
                // SetBodyListPreparation.
                mstData.RoleId = Convert.ToInt32(Convert.ToDecimal(mstXEle.Attribute("Weight").Value));
            }
            // RegistrationId holds IsSerialNoProduct. Comparing it with
            // BarcodeTypeId.BarcodeReader decides whether an item belongs in the locker list or in
            // the luggage and clock list.
            if (mstXEle.Attribute("IsSerialNoProduct") != null && !string.IsNullOrEmpty(mstXEle.Attribute("IsSerialNoProduct").Value)) mstData.RegistrationId = Convert.ToInt32(mstXEle.Attribute("IsSerialNoProduct").Value);
            return mstData;
        }

        /// <summary>
        /// Recomputes every total from scratch over all rows, so it can be called after any row
        /// change; with no rows, every total becomes 0. For example, rows with Qty 2 and 1 and
        /// Amount 40 and 25 give a footer Qty of 3 and Amount of 65. DoBodyTransactionValidation
        /// and both summary builders read these totals, so this must run before them.
        /// </summary>
        public void UpdateFooterData()
        {
            _footerData.Weight = _bodyDataSource.Sum(x => x.Weight);
            _footerData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _footerData.Amount = _bodyDataSource.Sum(x => x.Amount);
            _footerData.SGST = _bodyDataSource.Sum(x => x.SGST);
            _footerData.CGST = _bodyDataSource.Sum(x => x.CGST);
            _footerData.AssVal = _bodyDataSource.Sum(x => x.AssVal);

        }
        /// <summary>
        /// Only these five text fields are reset. Dates, room type, Proof, times and durations keep
        /// their values.
        /// </summary>
        public void ClearingHeaderValues()
        {
            _headerData.RackNo = string.Empty;
            _headerData.CustomerName = string.Empty;
            _headerData.MobileNo = string.Empty;
            _headerData.Narration = string.Empty;
            _headerData.Address = string.Empty;

        }
        /// <summary>
        /// Leaves exactly one fresh row, as the constructor does, so the grid never starts empty
        /// after a clear.
        /// </summary>
        public void ClearingItemsBodyValues()
        {
            _bodyDataSource.Clear();
            CloakRoomAndLockerBodyData bodyRow = new CloakRoomAndLockerBodyData(this);
            _bodyDataSource.Add(bodyRow);
        }
        /// <summary>
        /// Enum.GetValues returns the values ordered by their underlying number, so the list is
        /// sorted by Id. Each Name is the description that LoginUserSession.GetEnumDescription
        /// gives for that member.
        /// </summary>
        public List<CommonMstData> GetCloakRoomAndLockerList()
        {
            List<CommonMstData> _mstDataSource = new List<CommonMstData>();

            foreach (int value in Enum.GetValues(typeof(CloakRoomAndLock)))
            {
                int id = value;
                string name = LoginUserSession.GetEnumDescription(((CloakRoomAndLock)value));
                CommonMstData mstData = new CommonMstData(id, name);
                mstData.Id = id;
                mstData.Name = name;
                _mstDataSource.Add(mstData);
            }
            return _mstDataSource;
        }

        /// <summary>
        /// Passes only when a room type with a non-empty Name and a positive Id is selected. An Id
        /// of 0 fails even when a name is present.
        /// </summary>
        public bool DoHeaderTransactionValidation()
        {
            bool result = false;
            if (!string.IsNullOrEmpty(_headerData.CROrLocker.Name) && _headerData.CROrLocker.Id > 0)
            {
                result = true;
            }
            return result;
        }
        /// <summary>
        /// Reads the footer, not the rows, so a stale footer gives a stale answer; call
        /// UpdateFooterData first. For example, two rows with Qty 0 give a footer Qty of 0 and the
        /// method returns false.
        /// </summary>
        public bool DoBodyTransactionValidation()
        {
            bool result = false;

            if (_footerData.Qty > 0)
            {
                return true;
            }
            return result;
        }
        /// <summary>
        /// Builds the check-in header, writing the menuItemId argument rather than the field.
        /// Screen values go into generic attributes: Proof.Id as AgentId; the room type Id and Name
        /// as VoucherTypeId and BRSStatus; DurationHrs and DurationMins as ProfitCentreId and
        /// CostCentreId; BookingTime as LRNo; Address as Remarks; and RackNo, CustomerName,
        /// MobileNo and Narration as Broker, Waybill, Vehicle and Driver. HeaderFillingValues reads
        /// these same names back.
        /// </summary>
        public XElement GetHeaderDataXElement(int _menuItemId)
        {
            XElement headersXEle = new XElement("Header");
            XElement headerDataXEle = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.Date.ToString("yyyy-MM-dd")),
                  new XAttribute("DueDate", _headerData.Bookingdate.ToString("yyyy-MM-dd")),
                new XAttribute("BranchId", BranchList[0].Id),
                new XAttribute("LocationId", 0),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AccountId", 0),
                new XAttribute("ContraAccountId", 0),
                new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("TaxTypeId", 0),
                new XAttribute("PriceListId", 0),
                new XAttribute("AgentId", _headerData.Proof.Id),
                new XAttribute("TransporterId", 0),
                new XAttribute("VoucherTypeId", _headerData.CROrLocker.Id),
                new XAttribute("ExecutiveId", 0),
                new XAttribute("DepartmentId", LoginUserSession._loginShiftIdGeneral),
                new XAttribute("DivisionId", 0),
                new XAttribute("ProjectId", 0),
                new XAttribute("ProfitCentreId", _headerData.DurationHrs),
                new XAttribute("CostCentreId", _headerData.DurationMins),
                new XAttribute("AreaId", 0),
                new XAttribute("BeatId", 0),
                new XAttribute("RouteId", 0),
                new XAttribute("OrderVNoId", 0),
                new XAttribute("MRVNoId", 0),
                new XAttribute("RefBillNo", string.Empty),
                new XAttribute("RefBillDate", DateTime.Now),
                new XAttribute("LRNo", _headerData.BookingTime),
                new XAttribute("LRDate", DateTime.Now),
                new XAttribute("Remarks", _headerData.Address),
                new XAttribute("CSTAccountId", 0),
                new XAttribute("TaxClassId", 0),
                new XAttribute("ServiceTaxAccountId", 0),
                new XAttribute("BEDAccountId", 0),
                new XAttribute("EdCessAccountId", 0),
                new XAttribute("SHEdCessAccountId", 0),
                new XAttribute("Broker", _headerData.RackNo),
                new XAttribute("Waybill", _headerData.CustomerName),
                new XAttribute("Vehicle", _headerData.MobileNo),
                new XAttribute("Driver", _headerData.Narration),
                new XAttribute("CurrencyId", 0),
                new XAttribute("ExchangeRateTypeId", 0),
                new XAttribute("ExchangeRate", 0),
                new XAttribute("BinId", 0),
                new XAttribute("BRSStatus", _headerData.CROrLocker.Name),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate));
            // A Header element wrapping one HeaderData, which is the shape HeaderFillingValues
            // loops over when loading.
            headersXEle.Add(headerDataXEle);

            return headersXEle;
        }
        /// <summary>
        /// Builds the check-in rows. Every grid row advances rowNo, but only rows with Qty above 0
        /// are written, so RNo keeps the grid position. For example, rows with Qty 2, 0 and 1 are
        /// written as RNo 1 and 3. Amount fills Gross, GrossMinusDisc, AssVal and Net alike, and
        /// TransId comes from the field.
        /// </summary>
        public XElement GetItemsDataXElementRowWise(int _menuItemId)
        {
            XElement itemsXEle = new XElement("Products");
            int rowNo = 0;
            foreach (CloakRoomAndLockerBodyData bodyRow in _bodyDataSource)
            {

                if (rowNo < _bodyDataSource.Count)
                {
                    rowNo = rowNo + 1;
                    if (bodyRow.Qty > 0)
                    {
                        int divisionId = 0;
                        // A ticked row is sent as DivisionId 1 and an unticked one as 0.
                        // BodyFillingValues turns this back into IsCheckBox with
                        // Convert.ToBoolean.
                        if (bodyRow.IsCheckBox)
                        {
                            divisionId = 1;
                        }
                        XElement itemsDataXEle = new XElement("ProductsData",
                            new XAttribute("MenuItemId", _menuItemId),
                             new XAttribute("TransId", _transId),
                              new XAttribute("RNo", rowNo),
                              new XAttribute("PendingId", 0),
                              new XAttribute("ProductId", bodyRow.Item.Id),
                              new XAttribute("ContraAccountId", 0),
                              new XAttribute("UnitId", 0),
                          new XAttribute("Qty", bodyRow.Qty),
                            new XAttribute("CF", 0),
                              new XAttribute("FreeUnitId", 0),
                              new XAttribute("FreeCF", 0),
                              new XAttribute("FreeQty", 0),
                              new XAttribute("MRP", 0),
                              new XAttribute("MRPAmount", 0),
                              new XAttribute("Rate", bodyRow.Rate),
                              new XAttribute("Gross", bodyRow.Amount),
                              new XAttribute("DiscRate", 0),
                              new XAttribute("Disc",0),
                              new XAttribute("AddlDiscRate", 0),
                              new XAttribute("AddlDisc", 0),
                              new XAttribute("GrossMinusDisc", bodyRow.Amount),
                              new XAttribute("AssVal", bodyRow.Amount),
                              new XAttribute("ServiceTaxRate", 0),
                              new XAttribute("ServiceTax", 0),
                              new XAttribute("BEDRate", 0),
                              new XAttribute("BED", bodyRow.Weight),//Luggage Tag
                              new XAttribute("EdCessRate", 0),
                              new XAttribute("EdCess", 0),
                              new XAttribute("SHEdCessRate", 0),
                              new XAttribute("SHEdCess", 0),
                              new XAttribute("CSTRate", 0),
                              new XAttribute("CST", 0.0),
                              new XAttribute("VATRate", 0.0),
                              new XAttribute("VAT", 0.0),
                              new XAttribute("Net", bodyRow.Amount),
                              new XAttribute("LocationId", 0),
                              new XAttribute("WarehouseId", 0),
                              new XAttribute("AgentId", 0),
                              new XAttribute("TransporterId", 0),
                              new XAttribute("ExecutiveId", 0),
                              new XAttribute("DepartmentId", 0),
                              new XAttribute("DivisionId", divisionId),//Morning Checkin 
                              new XAttribute("ProjectId", 0),
                              new XAttribute("ProfitCentreId", 0),
                              new XAttribute("CostCentreId", 0),
                              new XAttribute("BinId", 0),
                              new XAttribute("AreaId", 0),
                              new XAttribute("BeatId", 0),
                              new XAttribute("RouteId", 0),
                              new XAttribute("LineInfo", string.Empty),
                              new XAttribute("SizeId", 0),
                              new XAttribute("ColorId", 0),
                              new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                              new XAttribute("Narration1", bodyRow.Narration),
                              new XAttribute("Narration2", string.Empty),
                              new XAttribute("Narration3", string.Empty),
                              new XAttribute("Narration4", string.Empty),
                              new XAttribute("Narration5", string.Empty),
                              new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                              new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                              new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                              new XAttribute("CustomsDutyRate", 0.0),
                              new XAttribute("CustomsDuty", 0.0),
                              new XAttribute("AddlDutyRate", 0.0),
                              new XAttribute("AddlDuty", 0.0m),
                              new XAttribute("TypeId", 0),
                              new XAttribute("SubTypeId", 0),
                              new XAttribute("StyleId", 0),
                              new XAttribute("VariantId", 0),
                              new XAttribute("MarginRate", 0.0),
                              new XAttribute("SDiscRate", 0.0),
                              new XAttribute("RackId", 0),
                              new XAttribute("StyleNo", string.Empty),
                              new XAttribute("UPLUG", 0));
                        itemsXEle.Add(itemsDataXEle);
                    }

                }
            }
            return itemsXEle;
        }
        /// <summary>
        /// Builds the check-in summary purely from the footer, so UpdateFooterData must run first.
        /// Qty is sent as both Qty and QtyInBase, and Amount as both Gross and Net. AssVal and
        /// BillValue are sent as 0 here.
        /// </summary>
        public XElement GetSummaryDataXElement(int _menuItemId)
        {
            XElement summariesXEle = new XElement("Summary");
            XElement summaryDataXEle = new XElement("SummaryData",
                new XAttribute("MenuItemId", _menuItemId),
                 new XAttribute("TransId", _transId),
             new XAttribute("Qty", _footerData.Qty),
               new XAttribute("QtyInBase", _footerData.Qty),
               new XAttribute("Gross", _footerData.Amount),
               new XAttribute("Disc", 0.0m),
             new XAttribute("AddlDisc", 0.0m),
             new XAttribute("GrossMinusDisc", 0.0m),
             new XAttribute("AssVal", 0.0m),
             new XAttribute("ServiceTax", 0.0m),
             new XAttribute("BED", _footerData.Weight),//Luggage Tag
             new XAttribute("EdCess", 0.0m),
             new XAttribute("SHEdCess", 0.0m),
             new XAttribute("CST", 0.0m),
             new XAttribute("VAT", 0.0m),
             new XAttribute("AddlVAT", 0.0m),
             new XAttribute("Net", _footerData.Amount),
             new XAttribute("Charges", 0.0m),
             new XAttribute("Deductions", 0.0m),
             new XAttribute("RoundoffTypeId", 0),
             new XAttribute("Roundoff", 0.0m),
             new XAttribute("BillValue", 0.0m),
             new XAttribute("Adjusted", 0.0m),
             new XAttribute("Payment", 0.0m),
             new XAttribute("Balance", 0.0m),
             new XAttribute("BillDiscRate", 0.0m),
             new XAttribute("BillDisc", 0.0m),
              new XAttribute("TDS", 0.0m),
              new XAttribute("OtherCosts", 0.0m));
            summariesXEle.Add(summaryDataXEle);

            return summariesXEle;
        }
        /// <summary>
        /// Builds the check-out header. Unlike GetHeaderDataXElement, TransId and BranchId come
        /// from the arguments, and Date is the check-out date. WarehouseId carries BookInTransId,
        /// RefBillNo and RefBillDate carry the check-out time and date, and ExchangeRate carries
        /// Duration. On reload, Date becomes CheckOutDate, RefBillNo becomes CheckOutTime, and a
        /// positive ExchangeRate becomes Duration.
        /// </summary>
        public XElement GetHeaderDataXElementForOut(int menuItemId, long _transId, long branchId)
        {
            XElement headersXEle = new XElement("Header");
            XElement headerDataXEle = new XElement("HeaderData",
                new XAttribute("MenuItemId", menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.CheckOutDate.ToString("yyyy-MM-dd")),
                 new XAttribute("DueDate", _headerData.Bookingdate.ToString("yyyy-MM-dd")),
                new XAttribute("BranchId", branchId),
                new XAttribute("LocationId", 0),
                new XAttribute("WarehouseId", _headerData.BookInTransId),
                new XAttribute("AccountId", 0),
                new XAttribute("ContraAccountId", 0),
                new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("TaxTypeId", 0),
                new XAttribute("PriceListId", 0),
                new XAttribute("AgentId", _headerData.Proof.Id),
                new XAttribute("TransporterId", 0),
                new XAttribute("VoucherTypeId", _headerData.CROrLocker.Id),
                new XAttribute("ExecutiveId", 0),
                 new XAttribute("DepartmentId", LoginUserSession._loginShiftIdGeneral),
                new XAttribute("DivisionId", 0),
                new XAttribute("ProjectId", 0),
                new XAttribute("ProfitCentreId", _headerData.DurationHrs),
                new XAttribute("CostCentreId", _headerData.DurationMins),
                new XAttribute("AreaId", 0),
                new XAttribute("BeatId", 0),
                new XAttribute("RouteId", 0),
                new XAttribute("OrderVNoId", 0),
                new XAttribute("MRVNoId", 0),
                new XAttribute("RefBillNo", _headerData.CheckOutTime),
                new XAttribute("RefBillDate", _headerData.CheckOutDate),
                new XAttribute("LRNo", _headerData.BookingTime),
                new XAttribute("LRDate", _headerData.CheckOutDate.ToString("yyyy-MM-dd")),
                new XAttribute("Remarks", _headerData.Address),
                new XAttribute("CSTAccountId", 0),
                new XAttribute("TaxClassId", 0),
                new XAttribute("ServiceTaxAccountId", 0),
                new XAttribute("BEDAccountId", 0),
                new XAttribute("EdCessAccountId", 0),
                new XAttribute("SHEdCessAccountId", 0),
                new XAttribute("Broker", _headerData.RackNo),
                new XAttribute("Waybill", _headerData.CustomerName),
                new XAttribute("Vehicle", _headerData.MobileNo),
                new XAttribute("Driver", _headerData.Narration),
                new XAttribute("CurrencyId", 0),
                new XAttribute("ExchangeRateTypeId", 0),
                 new XAttribute("ExchangeRate", _headerData.Duration),
                new XAttribute("BinId", 0),
                new XAttribute("BRSStatus", _headerData.CROrLocker.Name),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate));
            headersXEle.Add(headerDataXEle);

            return headersXEle;
        }
        /// <summary>
        /// Builds check-out rows with the same layout, Qty filter and RNo numbering as the check-in
        /// overload. The only difference is that TransId comes from the argument instead of the
        /// field.
        /// </summary>
        public XElement GetItemsDataXElementRowWise(int menuItemId, long _transId)
        {
            XElement itemsXEle = new XElement("Products");
            int rowNo = 0;
            foreach (CloakRoomAndLockerBodyData bodyRow in _bodyDataSource)
            {

                if (rowNo < _bodyDataSource.Count)
                {
                    rowNo = rowNo + 1;
                    if (bodyRow.Qty > 0)
                    {

                        int divisionId = 0;
                        if (bodyRow.IsCheckBox)
                        {
                            divisionId = 1;
                        }

                        XElement itemsDataXEle = new XElement("ProductsData",
                         new XAttribute("MenuItemId", menuItemId),
                          new XAttribute("TransId", _transId),
                           new XAttribute("RNo", rowNo),
                           new XAttribute("PendingId", 0),
                           new XAttribute("ProductId", bodyRow.Item.Id),
                           new XAttribute("ContraAccountId", 0),
                           new XAttribute("UnitId", 0),
                       new XAttribute("Qty", bodyRow.Qty),
                         new XAttribute("CF", 0),
                           new XAttribute("FreeUnitId", 0),
                           new XAttribute("FreeCF", 0),
                           new XAttribute("FreeQty", 0),
                           new XAttribute("MRP", 0),
                           new XAttribute("MRPAmount", 0),
                           new XAttribute("Rate", bodyRow.Rate),
                           new XAttribute("Gross", bodyRow.Amount),
                           new XAttribute("DiscRate", 0),
                           new XAttribute("Disc", 0),
                           new XAttribute("AddlDiscRate", 0),
                           new XAttribute("AddlDisc", 0),
                           new XAttribute("GrossMinusDisc", bodyRow.Amount),
                           new XAttribute("AssVal", bodyRow.Amount),
                           new XAttribute("ServiceTaxRate", 0),
                           new XAttribute("ServiceTax", 0),
                           new XAttribute("BEDRate", 0),
                           new XAttribute("BED", bodyRow.Weight),//Luggage Tag
                           new XAttribute("EdCessRate", 0),
                           new XAttribute("EdCess", 0),
                           new XAttribute("SHEdCessRate", 0),
                           new XAttribute("SHEdCess", 0),
                           new XAttribute("CSTRate", 0),
                           new XAttribute("CST", 0.0),
                           new XAttribute("VATRate", 0.0),
                           new XAttribute("VAT", 0.0),
                           new XAttribute("Net", bodyRow.Amount),
                           new XAttribute("LocationId", 0),
                           new XAttribute("WarehouseId", 0),
                           new XAttribute("AgentId", 0),
                           new XAttribute("TransporterId", 0),
                           new XAttribute("ExecutiveId", 0),
                           new XAttribute("DepartmentId", 0),
                           new XAttribute("DivisionId", divisionId),//Morning Checkin 
                           new XAttribute("ProjectId", 0),
                           new XAttribute("ProfitCentreId", 0),
                           new XAttribute("CostCentreId", 0),
                           new XAttribute("BinId", 0),
                           new XAttribute("AreaId", 0),
                           new XAttribute("BeatId", 0),
                           new XAttribute("RouteId", 0),
                           new XAttribute("LineInfo", string.Empty),
                           new XAttribute("SizeId", 0),
                           new XAttribute("ColorId", 0),
                           new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                           new XAttribute("Narration1", bodyRow.Narration),
                           new XAttribute("Narration2", string.Empty),
                           new XAttribute("Narration3", string.Empty),
                           new XAttribute("Narration4", string.Empty),
                           new XAttribute("Narration5", string.Empty),
                           new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                           new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                           new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                           new XAttribute("CustomsDutyRate", 0.0),
                           new XAttribute("CustomsDuty", 0.0),
                           new XAttribute("AddlDutyRate", 0.0),
                           new XAttribute("AddlDuty", 0.0m),
                           new XAttribute("TypeId", 0),
                           new XAttribute("SubTypeId", 0),
                           new XAttribute("StyleId", 0),
                           new XAttribute("VariantId", 0),
                           new XAttribute("MarginRate", 0.0),
                           new XAttribute("SDiscRate", 0.0),
                           new XAttribute("RackId", 0),
                           new XAttribute("StyleNo", string.Empty),
                           new XAttribute("UPLUG", 0));
                        itemsXEle.Add(itemsDataXEle);

                    }
                }
            }
            return itemsXEle;
        }
        /// <summary>
        /// Builds the check-out summary. It differs from the check-in one by sending the footer
        /// Amount as AssVal and BillValue too, and by taking TransId from the argument.
        /// </summary>
        public XElement GetSummaryDataXElement(int menuItemId, long transId)
        {
            XElement summariesXEle = new XElement("Summary");
            XElement summaryDataXEle = new XElement("SummaryData",
                new XAttribute("MenuItemId", menuItemId),
                new XAttribute("TransId", transId),
            new XAttribute("Qty", _footerData.Qty),
             new XAttribute("QtyInBase", _footerData.Qty),
               new XAttribute("Gross", _footerData.Amount),
               new XAttribute("Disc", 0.0m),
            new XAttribute("AddlDisc", 0.0m),
            new XAttribute("GrossMinusDisc", 0.0m),
            new XAttribute("AssVal", _footerData.Amount),
            new XAttribute("ServiceTax", 0.0m),
            new XAttribute("BED", _footerData.Weight),//Luggage Tag
            new XAttribute("EdCess", 0.0m),
            new XAttribute("SHEdCess", 0.0m),
            new XAttribute("CST", 0.0m),
            new XAttribute("VAT", 0.0m),
            new XAttribute("AddlVAT", 0.0m),
            new XAttribute("Net", _footerData.Amount),
            new XAttribute("Charges", 0.0m),
            new XAttribute("Deductions", 0.0m),
            new XAttribute("RoundoffTypeId", 0.0m),
            new XAttribute("Roundoff", 0.0m),
            new XAttribute("BillValue", _footerData.Amount),
            new XAttribute("Adjusted", 0.0m),
            new XAttribute("Payment", 0.0m),
            new XAttribute("Balance", 0.0m),
            new XAttribute("BillDiscRate", 0.0m),
            new XAttribute("BillDisc", 0.0m),
             new XAttribute("TDS", 0.0m),
             new XAttribute("OtherCosts", 0.0m));
            summariesXEle.Add(summaryDataXEle);

            return summariesXEle;
        }
        #region BodyFilling
        /// <summary>
        /// Refills the grid with every item whose RegistrationId differs from
        /// BarcodeTypeId.BarcodeReader, whatever room type is chosen. With no such items the grid
        /// is left empty, with no blank row.
        /// </summary>
        public void BodyFilling()
        {
            _bodyDataSource.Clear();

            if (ItemsList.Count > 0)
            {
                foreach (CommonMstData mstRow in ItemsList)
                {

                    if (mstRow.RegistrationId != Convert.ToInt64(BarcodeTypeId.BarcodeReader))
                    {
                        CloakRoomAndLockerBodyData bodyRow = new CloakRoomAndLockerBodyData(this);
                        bodyRow.Item = mstRow;
                        bodyRow.Description = mstRow.Description;
                        _bodyDataSource.Add(bodyRow);
                    }
                }
            }
        }
        #endregion
        #region EditedVoucherNoProcess

        #region FillingValueMethods------
        /// <summary>
        /// Reads only a root element named Trans, looking for the sections among its grandchildren.
        /// Sections are handled in document order, and that order matters. Header must come before
        /// Products, because BodyFillingValues reads the room type to decide whether to restore
        /// weights. A Summary that follows Products overwrites the Qty and Amount that
        /// UpdateFooterData has just totalled.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            if (editedDataXEle.Name.ToString() == "Trans")
            {
                foreach (var resultTransRow in editedDataXEle.Elements().Elements())
                {
                    if (resultTransRow.Name.ToString() == "Header")
                    {
                        HeaderFillingValues(resultTransRow, editMode);
                    }
                    else if (resultTransRow.Name.ToString() == "Products")
                    {
                        BodyFillingValues(resultTransRow, requiredClear);
                        UpdateFooterData();

                    }
                    else if (resultTransRow.Name.ToString() == "Summary")
                    {
                        SummaryFillingProcess(resultTransRow);
                    }
                }
            }
        }
        /// <summary>
        /// Applies each HeaderData child in turn, so with several children the last one wins.
        /// Without editMode, _transId becomes 0, and the builders that read the field then send the
        /// loaded data with TransId 0.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                }
                else
                {
                    _transId = 0;
                }
                _headerData.Date = Convert.ToDateTime(headerDataXEle.Attribute("Date").Value);
                _headerData.Bookingdate = Convert.ToDateTime(headerDataXEle.Attribute("DueDate").Value);
                // CheckOutDate is also taken from Date. This matches GetHeaderDataXElementForOut,
                // which writes the check-out date into that attribute.
                _headerData.CheckOutDate = Convert.ToDateTime(headerDataXEle.Attribute("Date").Value);
                if (Convert.ToInt64(headerDataXEle.Attribute("BranchId").Value) != 0)
                {
                    // Changes the Id of the shared first BranchList entry in place. A BranchId of
                    // 0 leaves it as loaded.
                    BranchList[0].Id = Convert.ToInt64(headerDataXEle.Attribute("BranchId").Value);
                }
                if (Convert.ToInt64(headerDataXEle.Attribute("AgentId").Value) != 0)
                {
                    // Takes the first agent with that Id. An Id not found in AgentsList throws
                    // ArgumentOutOfRangeException from the index.
                    _headerData.Proof = AgentsList.Where(x => x.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("AgentId").Value))).ToList()[0];
                }
                _headerData.BookingTime = headerDataXEle.Attribute("LRNo").Value;
                _headerData.CheckOutTime = headerDataXEle.Attribute("RefBillNo").Value;
                _headerData.CustomerName = headerDataXEle.Attribute("Waybill").Value;
                _headerData.MobileNo = headerDataXEle.Attribute("Vehicle").Value;
                _headerData.RackNo = headerDataXEle.Attribute("Broker").Value;
                _headerData.Narration = headerDataXEle.Attribute("Driver").Value;
                _headerData.Address = headerDataXEle.Attribute("Remarks").Value;

                if (Convert.ToInt64(headerDataXEle.Attribute("DepartmentId").Value) != 0)
                {
                    _headerData.Shift = lh.GetCommonMstData(headerDataXEle.Attribute("DepartmentId").Value).Name;
                }
                if (Convert.ToInt64(headerDataXEle.Attribute("VoucherTypeId").Value) != 0)
                {
                    // Same lookup as for agents, against ClockandLockerList. An unknown
                    // VoucherTypeId throws, and 0 leaves the current room type untouched.
                    _headerData.CROrLocker = ClockandLockerList.Where(x => x.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("VoucherTypeId").Value))).ToList()[0];
                }
                // Durations are worked out only when ExchangeRate is positive. The check-in header
                // always sends 0 there, so loading a check-in leaves the duration fields as they
                // were.
                if (Convert.ToDecimal(headerDataXEle.Attribute("ExchangeRate").Value) > 0)
                {
                    _headerData.Duration = Convert.ToDouble(headerDataXEle.Attribute("ExchangeRate").Value);
                    // Adds the whole-day difference to the difference of the two time strings,
                    // each parsed by Convert.ToDateTime onto the same day. For example, booking at
                    // 09:30 and checking out at 14:05 on the next day gives 1440 + 275 = 1715
                    // minutes. A time string that does not parse throws here, outside the try.
                    _headerData.Durtime = (_headerData.CheckOutDate.Date - _headerData.Bookingdate.Date + (Convert.ToDateTime(_headerData.CheckOutTime) - Convert.ToDateTime(_headerData.BookingTime))).TotalMinutes;
                    try
                    {
                        decimal hours = default(decimal);
                        decimal mins = default(decimal);
                        // Continuing the example, 1715 / 60 = 28.58, which floors to 28 hours, and
                        // 1715 - 1680 leaves 35 minutes. Convert.ToInt32 rounds any fractional
                        // minutes to the nearest whole, with halves to even. If a conversion
                        // fails, the catch leaves DurationHrs and DurationMins at their earlier
                        // values.
                        hours = Convert.ToDecimal(_headerData.Durtime) / 60;
                        _headerData.DurationHrs = Convert.ToInt32(Math.Floor(hours));
                        mins = Convert.ToDecimal(_headerData.Durtime) - (_headerData.DurationHrs * 60);
                        _headerData.DurationMins = Convert.ToInt32(mins);
                    }
                    catch
                    {
                    }
                    // Rounds Duration up to whole units, so 4.2 becomes 5. SetItemsRates prices
                    // rows on this value.
                    _headerData.TotalDuration = Convert.ToInt32(Math.Ceiling(_headerData.Duration));
                }
            }
        }

        /// <summary>
        /// With clearingRequired false, the last existing row is dropped first, so loaded rows
        /// replace the trailing row rather than following it. On an empty grid, RemoveAt(-1) throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void BodyFillingValues(XElement itemsXEle, bool clearingRequired)
        {
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            foreach (XElement itemsDataXEle in itemsXEle.Elements())
            {

                if (itemsDataXEle.Name.ToString() == "ProductsData")
                {
                    CloakRoomAndLockerBodyData bodyRow = new CloakRoomAndLockerBodyData(this);
                    // A ProductsData whose ProductId is not in ItemsList is skipped without error,
                    // so the reloaded grid can hold fewer rows than were saved.
                    List<CommonMstData> itemList = ItemsList.Where(x => x.Id.Equals(Convert.ToInt64(itemsDataXEle.Attribute("ProductId").Value))).ToList();
                    if (itemList != null && itemList.Count > 0)
                    {
                        bodyRow.Item = itemList[0];
                        bodyRow.Description = itemList[0].Description;
                        int checkInType = Convert.ToInt32(itemsDataXEle.Attribute("DivisionId").Value);
                        bodyRow.IsCheckBox = Convert.ToBoolean(checkInType);
                        // Weight is restored from BED only for locker transactions. Other rows
                        // keep whatever weight a new row starts with.
                        if (_headerData.CROrLocker.Id.Equals(Convert.ToInt64(CloakRoomAndLock.Locker)))
                        {
                            bodyRow.Weight = Convert.ToDecimal(itemsDataXEle.Attribute("BED").Value);
                        }
                        // Qty is parsed as a decimal and then rounded to an int, so "2.0" becomes
                        // 2.
                        decimal qty = Convert.ToDecimal(itemsDataXEle.Attribute("Qty").Value);
                        bodyRow.Qty = Convert.ToInt32(qty);
                        bodyRow.Rate = Convert.ToDecimal(itemsDataXEle.Attribute("Rate").Value);
                        bodyRow.Amount = Convert.ToDecimal(itemsDataXEle.Attribute("Gross").Value);
                        bodyRow.Narration = itemsDataXEle.Attribute("Narration1").Value;
                        _bodyDataSource.Add(bodyRow);
                    }
                }
            }
        }
      
        /// <summary>
        /// Writes the saved totals over the footer, with Amount taken from Net rather than Gross.
        /// As with rows, Weight is restored only for a locker transaction, using the room type
        /// already set by the header.
        /// </summary>
        public void SummaryFillingProcess(XElement headerXEle)
        {
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                if (headerDataXEle.Name.ToString() == "SummaryData")
                {
                    decimal qty = Convert.ToDecimal(headerDataXEle.Attribute("Qty").Value);
                    _footerData.Qty = Convert.ToInt32(qty);
                    _footerData.Amount = Convert.ToDecimal(headerDataXEle.Attribute("Net").Value);
                    if (_headerData.CROrLocker.Id.Equals(Convert.ToInt64(CloakRoomAndLock.Locker)))
                    {
                        _footerData.Weight = Convert.ToDecimal(headerDataXEle.Attribute("BED").Value);
                    }
                }
            }
        }
        #endregion
        #endregion

        #region For Changeable Clock Type 
        /// <summary>
        /// Matches the int roomType against the long Ids. When nothing matches, CROrLocker keeps
        /// its current value.
        /// </summary>
        public void SetClockType(int roomType)
        {
            List<CommonMstData> clockTypeList = ClockandLockerList.Where(x => x.Id.Equals(roomType)).ToList();
            if (clockTypeList != null && clockTypeList.Count > 0) _headerData.CROrLocker = clockTypeList[0];
        }

        /// <summary>
        /// roomType picks the rate rule, while the Id passed to the hour-based rule comes from
        /// CROrLocker, so calling SetClockType with the same value first keeps the two in step.
        /// Both rules use TotalDuration, so durations must be set before this runs. Rows with Qty 0
        /// keep their existing Rate.
        /// </summary>
        public void SetItemsRates(int roomType)
        {
            CloakRoomAndLockerHelper helper = new CloakRoomAndLockerHelper();
            foreach (CloakRoomAndLockerBodyData bodyRow in _bodyDataSource)
            {
                if (bodyRow.Qty > 0)
                {
                    if (roomType == Convert.ToInt32(CloakRoomAndLock.Luggage) || roomType == Convert.ToInt32(CloakRoomAndLock.Clock))
                    {
                        bodyRow.Rate = helper.GettingRateBasedOnHours(_headerData.TotalDuration, _headerData.CROrLocker.Id);
                    }
                    else
                    {
                        bodyRow.Rate = helper.RatesCalcBasedOnWeightOrSizeandDuration(bodyRow.IsCheckBox, bodyRow.Weight, _headerData.TotalDuration);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the grid for a room type. Locker gets only barcode-reader items, with Weight
        /// copied from RoleId, while Luggage and Clock get only the other items. Any other value
        /// leaves the grid empty.
        /// </summary>
        public void SetBodyListPreparation(int roomType)
        {
            _bodyDataSource.Clear();

            if (ItemsList.Count > 0)
            {
                foreach (CommonMstData mstRow in ItemsList)
                {
                    CloakRoomAndLockerBodyData bodyRow = new CloakRoomAndLockerBodyData(this);
                    bodyRow.Item = mstRow;
                    bodyRow.Description = mstRow.Description;

                    if (mstRow.RegistrationId == Convert.ToInt64(BarcodeTypeId.BarcodeReader) && roomType == Convert.ToInt32(CloakRoomAndLock.Locker))
                    {
                        bodyRow.Weight = mstRow.RoleId;
                        _bodyDataSource.Add(bodyRow);
                    }
                    else if (mstRow.RegistrationId != Convert.ToInt64(BarcodeTypeId.BarcodeReader) && (roomType == Convert.ToInt32(CloakRoomAndLock.Luggage) || roomType == Convert.ToInt32(CloakRoomAndLock.Clock)))
                    {
                        _bodyDataSource.Add(bodyRow);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Looks up the scanned _headerData.Code among the item Codes and turns the first match
        /// into a row with Qty 1. The row is added only when the item kind suits the chosen room
        /// type, using the same split as SetBodyListPreparation. Returns true whenever the code
        /// matched, even if the row was not added.
        /// </summary>
        public bool GetBarcodeData()
        {
            bool result = false;

            List<CommonMstData> filteredItemList = ItemsList.Where(x => x.Code.Equals(_headerData.Code)).ToList();
            if (filteredItemList != null && filteredItemList.Count > 0)
            {
                CloakRoomAndLockerBodyData bodyRow = new CloakRoomAndLockerBodyData(this);
                bodyRow.Item = filteredItemList[0];
                bodyRow.Description = filteredItemList[0].Description;
                bodyRow.Qty = 1;
                if (filteredItemList[0].RegistrationId == Convert.ToInt64(BarcodeTypeId.BarcodeReader) && _headerData.CROrLocker.Id == Convert.ToInt32(CloakRoomAndLock.Locker))
                {
                    _bodyDataSource.Add(bodyRow);                    
                }
                else if (filteredItemList[0].RegistrationId != Convert.ToInt64(BarcodeTypeId.BarcodeReader) && (_headerData.CROrLocker.Id == Convert.ToInt32(CloakRoomAndLock.Luggage) || _headerData.CROrLocker.Id == Convert.ToInt32(CloakRoomAndLock.Clock)))
                {
                    _bodyDataSource.Add(bodyRow);                    
                }
                result = true;
            }
            // Cleared on every call, whether or not the code matched, so the next scan starts from
            // an empty code.
            _headerData.Code = string.Empty;

            return result;
        }
        #endregion
    }
}
