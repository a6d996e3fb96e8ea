/*
 * Holds the state of one luggage transaction: a header object, an observable list of item rows and
 * a single footer object. It converts that state to and from an XML layout of Header, Products and
 * Summary elements. Rows are edited in _bodyDataSource, UpdateFooterData sums them into
 * _footerData, and the two validation methods check for a non-empty RackNo and a footer quantity
 * above zero. Saving builds each section with a Get...XElement method, and editing passes a Trans
 * element to FillValuesOfTheTransactionForTheEditedVoucherNo, which sends each section to its
 * reader. The caller must fill BranchList, ItemsList and AgentsList first, since header output and
 * the readers index into or search them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.Helpers;

namespace PrivoLia
{
    /// <summary>
    /// Every header and row object created here is constructed with this instance passed in, and
    /// the three CommonMstData lists are public fields that callers fill directly.
    /// </summary>
    public class LuggageViewModel
    {
        #region Member Variables

        //here we will keep all the fielddata and data columndata objects

        public LuggageBookingHeaderData _headerData;
        /// <summary>
        /// _bodydata is a separate instance from the rows in _bodyDataSource, so writing to it
        /// changes no row that the XML builders or UpdateFooterData read.
        /// </summary>
        public LuggageBodyData _bodydata;
        /// <summary>
        /// _footerData is the same object as the single entry in _footerDataSource, so totals
        /// written by UpdateFooterData or SummaryFillingProcess show through the collection without
        /// being added again.
        /// </summary>
        public LuggageSummaryData _footerData;

        /// <summary>
        /// These rows are read by UpdateFooterData and both item XML builders, and replaced by
        /// BodyFilling and BodyFillingValues; ObservableCollection raises change notifications on
        /// Add, Clear and RemoveAt.
        /// </summary>
        public ObservableCollection<LuggageBodyData> _bodyDataSource;
        public ObservableCollection<LuggageSummaryData> _footerDataSource;


        //data connection helper
        DataConnHelper dch;

        ListHelper lh;
        /// <summary>
        /// Set by the constructor; the XML builders write the menu id argument they are given,
        /// which hides this field inside them.
        /// </summary>
        private Int32 _menuItemId;
        /// <summary>
        /// Written as TransId by the builders that take no transId argument; HeaderFillingValues
        /// replaces it with the stored id in edit mode and with 0 otherwise.
        /// </summary>
        public Int64 _transId = 0;
        public Int64 _pendingId;


        #endregion Member Variables

        #region Constructors

        public LuggageViewModel(Int32 menuItemId, Int64 transId)
        {
            _menuItemId = menuItemId;
            _transId = transId;

            dch = new DataConnHelper();
            lh = new ListHelper();

            // The header and a standalone row object are built before the collections, each given
            // this view model.
            _headerData = new LuggageBookingHeaderData(this);
            _bodydata = new LuggageBodyData(this);

            // The row collection starts with one blank row, the same state ClearingItemsBodyValues
            // restores, which BodyFillingValues with clearing off later removes as the last row.
            _bodyDataSource = new ObservableCollection<LuggageBodyData>();
            _bodyDataSource.Add(new LuggageBodyData(this));

            // The footer object is created once and added as the only footer entry; later code
            // changes its fields but never replaces it, which keeps the collection entry and the
            // field in step.
            _footerData = new LuggageSummaryData();
            _footerDataSource = new ObservableCollection<LuggageSummaryData>();
            _footerDataSource.Add(_footerData);
        }
        #endregion Constructors

        #region Member Properties

        //List for passing the values to the branchdesk
        public List<CommonMstData> BranchList = new List<CommonMstData>();
        /// <summary>
        /// ItemsList gives one row per entry in BodyFilling and is searched by ProductId in
        /// BodyFillingValues; AgentsList is searched by AgentId in HeaderFillingValues, where a
        /// match must exist.
        /// </summary>
        public List<CommonMstData> ItemsList = new List<CommonMstData>();
        public List<CommonMstData> AgentsList = new List<CommonMstData>();

        #endregion Member Properties

        #region Member Methods

        /// <summary>
        /// Recomputes both totals from every row, so it must run after rows change and before
        /// DoBodyTransactionValidation or the summary builders read the footer. Rows with Qty 2 and
        /// 3 and Amount 30 and 45 give Qty 5 and Amount 75; an empty collection gives 0 for both.
        /// </summary>
        public void UpdateFooterData()
        {
            //now updating the footerdata fields
            _footerData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _footerData.Amount = _bodyDataSource.Sum(x => x.Amount);
        }

        /// <summary>
        /// Resets the rows to a single new blank row, the starting state; the footer is not
        /// recomputed here, so UpdateFooterData must follow to bring the totals back to 0.
        /// </summary>
        public void ClearingItemsBodyValues()
        {
            _bodyDataSource.Clear();
            LuggageBodyData _bdt = new LuggageBodyData(this);
            _bodyDataSource.Add(_bdt);
        }

        /// <summary>
        /// Blanks the five free-text header fields; dates, Proof, BookingTime, Shift and the footer
        /// keep their values. With RackNo empty, DoHeaderTransactionValidation returns false until
        /// it is filled again.
        /// </summary>
        public void ClearingHeaderValues()
        {
            _headerData.RackNo = String.Empty;
            _headerData.CustomerName = String.Empty;
            _headerData.MobileNo = String.Empty;
            _headerData.Narration = String.Empty;
            _headerData.Address = String.Empty;
        }

        /// <summary>
        /// body filling
        /// </summary>
        public void BodyFilling()
        {
            // Replaces all rows with one row per ItemsList entry in list order, each starting at
            // rate 15 with its other fields left to the row constructor; an empty ItemsList leaves
            // no rows at all, unlike ClearingItemsBodyValues.
            _bodyDataSource.Clear();
            if (ItemsList.Count > 0)
            {
                foreach (CommonMstData _item in ItemsList)
                {
                    LuggageBodyData _bdata = new LuggageBodyData(this);
                    _bdata.Item = _item;
                    _bdata.Rate = 15;
                    _bodyDataSource.Add(_bdata);


                }
            }
        }




        /// <summary>
        /// Builds the Header element with one HeaderData child for the layout that
        /// HeaderFillingValues reads back. Several generic attribute names carry this form's
        /// values: Broker holds RackNo, Waybill CustomerName, Vehicle MobileNo, Driver Narration,
        /// Remarks Address, LRNo BookingTime, DueDate Bookingdate and AgentId the Proof id.
        /// BranchList must hold at least one entry and Proof must be set, or the indexer or the Id
        /// access throws.
        /// </summary>
        public XElement GetHeaderDataXElement(Int32 _menuItemId)
        {
            XElement headerXEle = new XElement("Header");
            // RefBillDate and LRDate get DateTime.Now as a DateTime, which XAttribute writes as
            // ISO 8601 date-time text, while Date and DueDate are cut to yyyy-MM-dd.
            XElement headerDataXEle = new XElement("HeaderData",
                                new XAttribute("MenuItemId", _menuItemId),
                                new XAttribute("TransId", _transId),
                                new XAttribute("Date", _headerData.Date.ToString("yyyy-MM-dd")),
                                new XAttribute("DueDate",_headerData.Bookingdate.ToString("yyyy-MM-dd")),
                                new XAttribute("BranchId",BranchList[0].Id),
                                new XAttribute("LocationId", 0),
                                new XAttribute("WarehouseId", 0),
                                new XAttribute("AccountId",0),
                                new XAttribute("ContraAccountId",0),
                                new XAttribute("VATAccountId", 0),
                                new XAttribute("RoundoffAccountId", 0),
                                new XAttribute("TaxTypeId", 0),
                                new XAttribute("PriceListId", 0),
                                new XAttribute("AgentId", _headerData.Proof.Id),
                                new XAttribute("TransporterId", 0),
                                new XAttribute("VoucherTypeId", 0),
                                new XAttribute("ExecutiveId", 0),
                                new XAttribute("DepartmentId",LoginUserSession._loginShiftIdGeneral),
                                new XAttribute("DivisionId", 0),
                                new XAttribute("ProjectId", 0),
                                new XAttribute("ProfitCentreId", 0),
                                new XAttribute("CostCentreId", 0),
                                new XAttribute("AreaId", 0),
                                new XAttribute("BeatId", 0),
                                new XAttribute("RouteId", 0),
                                new XAttribute("OrderVNoId", 0),
                                new XAttribute("MRVNoId", 0),
                                new XAttribute("RefBillNo", String.Empty),                            //already existed for reading the data
                                new XAttribute("RefBillDate",DateTime.Now),             //already existed for reading the data
                                new XAttribute("LRNo", _headerData.BookingTime),                                  //already existed for reading the data
                                new XAttribute("LRDate", DateTime.Now),
                                new XAttribute("Remarks", _headerData.Address),
                                new XAttribute("CSTAccountId",0),
                                new XAttribute("TaxClassId", 0),
                                new XAttribute("ServiceTaxAccountId", 0),
                                new XAttribute("BEDAccountId",0),
                                new XAttribute("EdCessAccountId", 0),
                                new XAttribute("SHEdCessAccountId", 0),
                                new XAttribute("Broker", _headerData.RackNo),
                                new XAttribute("Waybill",_headerData.CustomerName),
                                new XAttribute("Vehicle",_headerData.MobileNo),
                                new XAttribute("Driver",_headerData.Narration),
                                new XAttribute("CurrencyId", 0),
                                new XAttribute("ExchangeRateTypeId", 0),
                                new XAttribute("ExchangeRate", 0),
                                new XAttribute("BinId", 0),
                                new XAttribute("BRSStatus", String.Empty),
                                new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                           );
            headerXEle.Add(headerDataXEle);

            return headerXEle;
        }

        /// <summary>
        /// Writes one ProductsData element per row whose Qty is above 0; Gross, GrossMinusDisc,
        /// AssVal and Net all repeat the row Amount, and every tax and discount column is 0. Rows
        /// that are written must have Item set, since its Id is read.
        /// </summary>
        public XElement GetItemsDataXElementRowWise(Int32 _menuItemId)
        {
            XElement itemsXEle = new XElement("Products");
            Int32 _slNo = 0;

            foreach (LuggageBodyData luggdata in _bodyDataSource)
            {
                // The counter rises for every row before the Qty check, so skipped rows still use
                // up a number: rows with Qty 1, 0 and 2 get RNo 1 and 3.
                ++_slNo;
                // Rows with Qty 0, including the blank row the collection starts with, are left
                // out of the XML.
                if (luggdata.Qty > 0)
                {
                    XElement _itemsDataXEle = new XElement("ProductsData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", _slNo),
                    new XAttribute("PendingId", 0),
                    new XAttribute("ProductId", luggdata.Item.Id),
                    new XAttribute("ContraAccountId", 0),
                    new XAttribute("UnitId", 0),
                    new XAttribute("Qty", luggdata.Qty),
                    new XAttribute("CF", 0),
                    new XAttribute("FreeUnitId", 0),
                    new XAttribute("FreeCF", 0),
                    new XAttribute("FreeQty", 0.0),
                    new XAttribute("MRP", 0),
                    new XAttribute("MRPAmount", 0),
                    new XAttribute("Rate", luggdata.Rate),
                    new XAttribute("Gross", luggdata.Amount),
                    new XAttribute("DiscRate",0),
                    new XAttribute("Disc", 0),
                    new XAttribute("AddlDiscRate", 0),
                    new XAttribute("AddlDisc", 0),
                    new XAttribute("GrossMinusDisc", luggdata.Amount),

                    new XAttribute("AssVal", luggdata.Amount),
                    new XAttribute("ServiceTaxRate", 0),
                    new XAttribute("ServiceTax",0),
                    new XAttribute("BEDRate", 0),
                    new XAttribute("BED", 0.0),
                    new XAttribute("EdCessRate", 0),
                    new XAttribute("EdCess", 0),
                    new XAttribute("SHEdCessRate", 0),
                    new XAttribute("SHEdCess", 0),
                    new XAttribute("CSTRate", 0),
                    new XAttribute("CST", 0.0),
                    new XAttribute("VATRate", 0.0),
                    new XAttribute("VAT", 0.0),
                    new XAttribute("Net", luggdata.Amount),
                    new XAttribute("LocationId", 0),
                    new XAttribute("WarehouseId",0),
                    new XAttribute("AgentId", 0),
                    new XAttribute("TransporterId", 0),
                    new XAttribute("ExecutiveId", 0),
                    new XAttribute("DepartmentId", 0),
                    new XAttribute("DivisionId", 0),
                    new XAttribute("ProjectId", 0),
                    new XAttribute("ProfitCentreId", 0),
                    new XAttribute("CostCentreId",0),
                    new XAttribute("BinId", 0),
                    new XAttribute("AreaId", 0),
                    new XAttribute("BeatId", 0),
                    new XAttribute("RouteId", 0),
                    new XAttribute("LineInfo", String.Empty),
                    new XAttribute("SizeId", 0),
                    new XAttribute("ColorId", 0),
                    new XAttribute("DueDate",DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("Narration1", String.Empty),
                    new XAttribute("Narration2",String.Empty),
                    new XAttribute("Narration3", String.Empty),
                    new XAttribute("Narration4", String.Empty),
                    new XAttribute("Narration5", String.Empty),
                    new XAttribute("Date1",DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("CustomsDutyRate",0.0),
                    new XAttribute("CustomsDuty",0.0),
                    new XAttribute("AddlDutyRate",0.0),
                    new XAttribute("AddlDuty", 0),
                    new XAttribute("TypeId", 0.0),
                    new XAttribute("SubTypeId",0),
                    new XAttribute("StyleId",0),
                    new XAttribute("VariantId",0),
                    new XAttribute("MarginRate",0.0),
                    new XAttribute("SDiscRate",0.0),
                    new XAttribute("RackId",0),
                    new XAttribute("StyleNo",String.Empty),
                    new XAttribute("UPLUG",0)
                    );
                    itemsXEle.Add(_itemsDataXEle);
                }
            }
            return itemsXEle;
        }

        /// <summary>
        /// Qty and QtyInBase both take the footer Qty, and Gross and Net take the footer Amount,
        /// while GrossMinusDisc, AssVal and BillValue stay 0. The footer must be current, so
        /// UpdateFooterData should run first.
        /// </summary>
        public XElement GetSummaryDataXElement(Int32 _menuItemId)
        {
            XElement summaryXEle = new XElement("Summary");
            XElement summaryDataXEle = new XElement("SummaryData",
                                new XAttribute("MenuItemId", _menuItemId),
                                new XAttribute("TransId", _transId),
                                new XAttribute("Qty", _footerData.Qty),
                                new XAttribute("QtyInBase", _footerData.Qty),
                                new XAttribute("Gross", _footerData.Amount),
                                new XAttribute("Disc", 0.0),
                                new XAttribute("AddlDisc", 0.0),
                                new XAttribute("GrossMinusDisc", 0.0),
                                new XAttribute("AssVal",0.0),
                                new XAttribute("ServiceTax", 0.0),
                                new XAttribute("BED", 0.0),
                                new XAttribute("EdCess", 0.0),
                                new XAttribute("SHEdCess",0.0),
                                new XAttribute("CST",0.0),
                                new XAttribute("VAT",0.0),
                                new XAttribute("AddlVAT", 0.0),
                                new XAttribute("Net", _footerData.Amount),
                                new XAttribute("Charges", 0.0),
                                new XAttribute("Deductions", 0.0),
                                new XAttribute("RoundoffTypeId", 0),
                                new XAttribute("Roundoff", 0.0),
                                new XAttribute("BillValue",0.0),
                                new XAttribute("Adjusted", 0.0),
                                new XAttribute("Payment", 0.0),
                                new XAttribute("Balance", 0.0),
                                new XAttribute("BillDiscRate", 0),
                                new XAttribute("BillDisc",0.0),
                                new XAttribute("TDS", 0.0),
                                new XAttribute("OtherCosts", 0.0)
                                );
            summaryXEle.Add(summaryDataXEle);
            return summaryXEle;
        }

        /// <summary>
        /// Header Transaction Validation
        /// </summary>
        public Boolean DoHeaderTransactionValidation()
        {
            // The header passes only when RackNo holds at least one character; a whitespace-only
            // value still passes because only null and empty are checked, and no other header
            // field is checked.
            Boolean result = false;
            if (!String.IsNullOrEmpty(_headerData.RackNo))
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// The body passes only when the footer Qty total is above 0, so the result reflects the
        /// rows as of the last UpdateFooterData or SummaryFillingProcess call, not their current
        /// state.
        /// </summary>
        public Boolean DoBodyTransactionValidation()
        {
            Boolean bresult = false;
            if (_footerData.Qty > 0)
            {
                return true;
            }

            return bresult;
        }
        /// <summary>
        /// Accepts only an element named Trans and walks its grandchildren, so Header, Products and
        /// Summary must sit one level below a child of Trans; any other root leaves all state
        /// untouched. Sections are handled in document order, and because the Products branch
        /// recomputes the footer while the Summary branch overwrites it with stored values,
        /// whichever comes later decides the final totals.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, Boolean requiredClear, Boolean editMode)
        {
            //checks trans element in the xml file
            if (editedDataXEle.Name.ToString() == "Trans")
            {
                //HeaderData
                foreach (XElement headerXEle in editedDataXEle.Elements().Elements())
                {
                    if (headerXEle.Name.ToString() == "Header")
                    {
                        HeaderFillingValues(headerXEle, editMode);
                    }
                    else if (headerXEle.Name.ToString() == "Products")
                    {
                        // UpdateFooterData runs right after loading so the footer matches the rows
                        // just added, including any rows kept when clearing is off.
                        BodyFillingValues(headerXEle, requiredClear);
                        UpdateFooterData();
                    }
                    else if (headerXEle.Name.ToString() == "Summary")
                    {
                        SummaryFillingProcess(headerXEle);
                    }
                }
            }
        }
        /// <summary>
        /// This function is to set the header data to the respective fields from HeaderXEle for editing mode.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, Boolean editMode)
        {
            // Each child overwrites the same fields, so with several children the last one wins.
            // Every attribute read below must exist, since Attribute returns null for a missing
            // name and .Value would then throw; numbers and dates must also parse with Convert.
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                // In edit mode the stored TransId is kept, so the builders write that id again;
                // otherwise _transId becomes 0.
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
                // A BranchId of 0 leaves the branch as it is; any other value is written into the
                // Id of the first BranchList entry itself, changing that shared object rather than
                // choosing another entry.
                if (Convert.ToInt64(headerDataXEle.Attribute("BranchId").Value) != 0)
                {
                    BranchList[0].Id = Convert.ToInt64(headerDataXEle.Attribute("BranchId").Value);
                }
                if (Convert.ToInt64(headerDataXEle.Attribute("AgentId").Value) != 0)
                {
                    // When AgentId is not 0, the first AgentsList entry with that Id becomes
                    // Proof, and ToList()[0] throws when none matches.
                    _headerData.Proof = AgentsList.Where(x => x.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("AgentId").Value))).ToList()[0];
                }
                // The out-layout header puts other values under these names, with Waybill holding
                // TotalDuration and Driver CustomerName, so this reader matches only the layout
                // from GetHeaderDataXElement.
                _headerData.BookingTime = headerDataXEle.Attribute("LRNo").Value;
                _headerData.CustomerName = headerDataXEle.Attribute("Waybill").Value;
                _headerData.MobileNo = headerDataXEle.Attribute("Vehicle").Value;
                _headerData.RackNo = headerDataXEle.Attribute("Broker").Value;
                _headerData.Narration = headerDataXEle.Attribute("Driver").Value;
                _headerData.Address = headerDataXEle.Attribute("Remarks").Value;
                // A nonzero DepartmentId is looked up through the ListHelper and its Name is
                // stored as Shift; on 0, Shift keeps its earlier value.
                if (Convert.ToInt64(headerDataXEle.Attribute("DepartmentId").Value) != 0)
                {
                    _headerData.Shift = lh.GetCommonMstData(headerDataXEle.Attribute("DepartmentId").Value).Name;
                }
            }
        }

        /// <summary>
        /// This function is to fill the data to the grid coloumns, from ItemsXEle for editing operation.
        /// </summary>
        public void BodyFillingValues(XElement itemsXEle, Boolean clearingRequired)
        {
            // With clearingRequired every existing row is removed; otherwise only the last row is
            // removed and the loaded rows are appended after the others, so the collection must
            // then hold at least one row or RemoveAt throws.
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
                    LuggageBodyData _bodyData = new LuggageBodyData(this);
                    // Rows whose ProductId matches no ItemsList entry are dropped without notice,
                    // so ItemsList must be filled before reading; the first match is used when
                    // there are duplicates.
                    List<CommonMstData> _item = ItemsList.Where(x => x.Id.Equals(Convert.ToInt64(itemsDataXEle.Attribute("ProductId").Value))).ToList();
                    if (_item != null && _item.Count > 0)
                    {
                        _bodyData.Item = _item[0];
                        // Qty is parsed as decimal first so stored text such as 3.00 is accepted,
                        // then Convert.ToInt32 rounds to the nearest integer with ties to even:
                        // 2.5 becomes 2 and 3.5 becomes 4.
                        decimal _qty = Convert.ToDecimal(itemsDataXEle.Attribute("Qty").Value);
                        _bodyData.Qty = Convert.ToInt32(_qty);
                        _bodyData.Rate = Convert.ToDecimal(itemsDataXEle.Attribute("Rate").Value);
                        // Amount is taken from the stored Gross attribute, not computed here, so
                        // the loaded row keeps the saved figure.
                        _bodyData.Amount = Convert.ToDecimal(itemsDataXEle.Attribute("Gross").Value);
                        _bodyDataSource.Add(_bodyData);

                    }
                }
            }
        }

        /// <summary>
        /// Copies stored totals into the footer, reading only children named SummaryData, where the
        /// last one wins. Qty is rounded through decimal as in BodyFillingValues, and Amount comes
        /// from Net, not Gross.
        /// </summary>
        public void SummaryFillingProcess(XElement headerXEle)
        {
            foreach (XElement summaryXEle in headerXEle.Elements())
            {
                if (summaryXEle.Name.ToString() == "SummaryData")
                {
                    decimal _qty = Convert.ToDecimal(summaryXEle.Attribute("Qty").Value);
                    _footerData.Qty = Convert.ToInt32(_qty);
                    _footerData.Amount = Convert.ToDecimal(summaryXEle.Attribute("Net").Value);
                }
            }
        }

        /// <summary>
        /// Builds the out-layout Header; menuItemId, _transId and branchId are written as given,
        /// and _transId hides the field of the same name. Compared with GetHeaderDataXElement: Date
        /// and LRDate come from CheckOutDate, WarehouseId holds BookInTransId, RefBillNo RackNo,
        /// Remarks CheckOutTime, Broker Duration, Waybill TotalDuration, Driver CustomerName,
        /// BRSStatus TotalAmount, and ExchangeRate is 1 instead of 0. Proof must be set.
        /// </summary>
        public XElement GetHeaderDataXElementForOut(Int32 menuItemId, Int64 _transId,Int64 branchId)
        {
            XElement headerXEle = new XElement("Header");
            // RefBillDate is given CheckOutDate as a DateTime, which XAttribute writes as ISO 8601
            // date-time text, while LRDate gets the same date cut to yyyy-MM-dd.
            XElement headerDataXEle = new XElement("HeaderData",
                                new XAttribute("MenuItemId",menuItemId),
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
                                new XAttribute("VoucherTypeId", 0),
                                new XAttribute("ExecutiveId", 0),
                                new XAttribute("DepartmentId", LoginUserSession._loginShiftIdGeneral),
                                new XAttribute("DivisionId", 0),
                                new XAttribute("ProjectId", 0),
                                new XAttribute("ProfitCentreId", 0),
                                new XAttribute("CostCentreId", 0),
                                new XAttribute("AreaId", 0),
                                new XAttribute("BeatId", 0),
                                new XAttribute("RouteId", 0),
                                new XAttribute("OrderVNoId", 0),
                                new XAttribute("MRVNoId", 0),
                                new XAttribute("RefBillNo",_headerData.RackNo ),                            //already existed for reading the data
                                new XAttribute("RefBillDate", _headerData.CheckOutDate),             //already existed for reading the data
                                new XAttribute("LRNo", _headerData.BookingTime),                                  //already existed for reading the data
                                new XAttribute("LRDate", _headerData.CheckOutDate.ToString("yyyy-MM-dd")),
                                new XAttribute("Remarks", _headerData.CheckOutTime),
                                new XAttribute("CSTAccountId", 0),
                                new XAttribute("TaxClassId", 0),
                                new XAttribute("ServiceTaxAccountId", 0),
                                new XAttribute("BEDAccountId", 0),
                                new XAttribute("EdCessAccountId", 0),
                                new XAttribute("SHEdCessAccountId", 0),
                                new XAttribute("Broker", _headerData.Duration),
                                new XAttribute("Waybill",  _headerData.TotalDuration),
                                new XAttribute("Vehicle", _headerData.MobileNo),
                                new XAttribute("Driver", _headerData.CustomerName),
                                new XAttribute("CurrencyId", 0),
                                new XAttribute("ExchangeRateTypeId", 0),
                                new XAttribute("ExchangeRate", 1),
                                new XAttribute("BinId", 0),
                                new XAttribute("BRSStatus",_headerData.TotalAmount),
                                new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                           );
            headerXEle.Add(headerDataXEle);

            return headerXEle;
        }

        /// <summary>
        /// Same row output as the one-argument overload, including RNo numbering that counts
        /// skipped rows, but TransId comes from the _transId parameter, which hides the field.
        /// </summary>
        public XElement GetItemsDataXElementRowWise(Int32 menuItemId, Int64 _transId)
        {
            XElement itemsXEle = new XElement("Products");
            Int32 _slNo = 0;

            foreach (LuggageBodyData luggdata in _bodyDataSource)
            {
                ++_slNo;
                if (luggdata.Qty > 0)
                {
                    XElement _itemsDataXEle = new XElement("ProductsData",
                    new XAttribute("MenuItemId", menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", _slNo),
                    new XAttribute("PendingId", 0),
                    new XAttribute("ProductId", luggdata.Item.Id),
                    new XAttribute("ContraAccountId", 0),
                    new XAttribute("UnitId", 0),
                    new XAttribute("Qty", luggdata.Qty),
                    new XAttribute("CF", 0),
                    new XAttribute("FreeUnitId", 0),
                    new XAttribute("FreeCF", 0),
                    new XAttribute("FreeQty", 0.0),
                    new XAttribute("MRP", 0),
                    new XAttribute("MRPAmount", 0),
                    new XAttribute("Rate", luggdata.Rate),
                    new XAttribute("Gross", luggdata.Amount),
                    new XAttribute("DiscRate", 0),
                    new XAttribute("Disc", 0),
                    new XAttribute("AddlDiscRate", 0),
                    new XAttribute("AddlDisc", 0),
                    new XAttribute("GrossMinusDisc", luggdata.Amount),

                    new XAttribute("AssVal", luggdata.Amount),
                    new XAttribute("ServiceTaxRate", 0),
                    new XAttribute("ServiceTax", 0),
                    new XAttribute("BEDRate", 0),
                    new XAttribute("BED", 0.0),
                    new XAttribute("EdCessRate", 0),
                    new XAttribute("EdCess", 0),
                    new XAttribute("SHEdCessRate", 0),
                    new XAttribute("SHEdCess", 0),
                    new XAttribute("CSTRate", 0),
                    new XAttribute("CST", 0.0),
                    new XAttribute("VATRate", 0.0),
                    new XAttribute("VAT", 0.0),
                    new XAttribute("Net", luggdata.Amount),
                    new XAttribute("LocationId", 0),
                    new XAttribute("WarehouseId", 0),
                    new XAttribute("AgentId", 0),
                    new XAttribute("TransporterId", 0),
                    new XAttribute("ExecutiveId", 0),
                    new XAttribute("DepartmentId", 0),
                    new XAttribute("DivisionId", 0),
                    new XAttribute("ProjectId", 0),
                    new XAttribute("ProfitCentreId", 0),
                    new XAttribute("CostCentreId", 0),
                    new XAttribute("BinId", 0),
                    new XAttribute("AreaId", 0),
                    new XAttribute("BeatId", 0),
                    new XAttribute("RouteId", 0),
                    new XAttribute("LineInfo", String.Empty),
                    new XAttribute("SizeId", 0),
                    new XAttribute("ColorId", 0),
                    new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("Narration1", String.Empty),
                    new XAttribute("Narration2", String.Empty),
                    new XAttribute("Narration3", String.Empty),
                    new XAttribute("Narration4", String.Empty),
                    new XAttribute("Narration5", String.Empty),
                    new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("CustomsDutyRate", 0.0),
                    new XAttribute("CustomsDuty", 0.0),
                    new XAttribute("AddlDutyRate", 0.0),
                    new XAttribute("AddlDuty", 0),
                    new XAttribute("TypeId", 0.0),
                    new XAttribute("SubTypeId", 0),
                    new XAttribute("StyleId", 0),
                    new XAttribute("VariantId", 0),
                    new XAttribute("MarginRate", 0.0),
                    new XAttribute("SDiscRate", 0.0),
                    new XAttribute("RackId", 0),
                    new XAttribute("StyleNo", String.Empty),
                    new XAttribute("UPLUG", 0)
                    );
                    itemsXEle.Add(_itemsDataXEle);
                }
            }
            return itemsXEle;
        }

        /// <summary>
        /// Differs from the one-argument overload in two ways: AssVal and BillValue also take the
        /// footer Amount, and TransId comes from the transId argument instead of the field.
        /// UpdateFooterData must have run first.
        /// </summary>
        public XElement GetSummaryDataXElement(Int32 menuItemId, Int64 transId)
        {
            XElement summaryXEle = new XElement("Summary");
            XElement summaryDataXEle = new XElement("SummaryData",
                                new XAttribute("MenuItemId",menuItemId),
                                new XAttribute("TransId",  transId),
                                new XAttribute("Qty", _footerData.Qty),
                                new XAttribute("QtyInBase", _footerData.Qty),
                                new XAttribute("Gross", _footerData.Amount),
                                new XAttribute("Disc", 0.0),
                                new XAttribute("AddlDisc", 0.0),
                                new XAttribute("GrossMinusDisc", 0.0),
                                new XAttribute("AssVal", _footerData.Amount),
                                new XAttribute("ServiceTax", 0.0),
                                new XAttribute("BED", 0.0),
                                new XAttribute("EdCess", 0.0),
                                new XAttribute("SHEdCess", 0.0),
                                new XAttribute("CST", 0.0),
                                new XAttribute("VAT", 0.0),
                                new XAttribute("AddlVAT", 0.0),
                                new XAttribute("Net", _footerData.Amount),
                                new XAttribute("Charges", 0.0),
                                new XAttribute("Deductions", 0.0),
                                new XAttribute("RoundoffTypeId", 0.0),
                                new XAttribute("Roundoff", 0.0),
                                new XAttribute("BillValue", _footerData.Amount),
                                new XAttribute("Adjusted", 0.0),
                                new XAttribute("Payment", 0.0),
                                new XAttribute("Balance", 0.0),
                                new XAttribute("BillDiscRate", 0.0),
                                new XAttribute("BillDisc", 0.0),
                                new XAttribute("TDS", 0.0),
                                new XAttribute("OtherCosts", 0.0)
                                );
            summaryXEle.Add(summaryDataXEle);
            return summaryXEle;
        }

        #endregion




    }
}
