/*
 * Holds the editing state of one laundry receipt voucher and converts it between XML and an
 * in-memory header, a list of rows and a footer. The constructor builds the header, one blank row
 * and the footer, then loads the master lists that later id lookups search. The fill methods walk
 * stored voucher XML into these objects and then recompute the footer totals from the rows. The
 * Get...XElement methods read the same objects back out as separate XML sections. The row list
 * usually ends with a blank entry row, which several exporters skip, and _pendingId is one counter
 * shared by the pending exporters, so the order of those calls decides the ids.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;


namespace PrivoLia
{
    /// <summary>
    /// Each header, row and footer object receives this instance when it is constructed. The lists
    /// and counters below are the state that every fill and export method shares.
    /// </summary>
    public class LaundryReceiptsViewModel
    {
        /// <summary>
        /// Both header fill methods look up the header's BranchId in this list by id.
        /// </summary>
        public List<PartyMstData> BranchList = new List<PartyMstData>();
        public List<CommonMstData> ColorList = new List<CommonMstData>();
        public List<CommonMstData> SizeList = new List<CommonMstData>();
        /// <summary>
        /// This field has no initializer. AssignList assigns it an empty list, so it is null only
        /// until the constructor reaches that call.
        /// </summary>
        public List<HotelRoomTypesMstData> RoomTypeList;
        public List<CommonMstData> RoomList = new List<CommonMstData>();
        public List<CommonMstData> LocationList = new List<CommonMstData>();
        public List<CommonMstData> AgentList = new List<CommonMstData>();
        public List<CommonMstData> UnitList = new List<CommonMstData>();
        public List<CommonMstData> TransporterList = new List<CommonMstData>();
        public List<CommonMstData> VoucherTypeList = new List<CommonMstData>();
        public List<CommonMstData> StorageBinList = new List<CommonMstData>();
        public List<CommonMstData> PriceList = new List<CommonMstData>();
        public List<CommonMstData> TaxClassList = new List<CommonMstData>();
        public List<CommonMstData> ExecutiveList = new List<CommonMstData>();
       
        public List<ItemMstData> ProductList = new List<ItemMstData>();
        /// <summary>
        /// When reprintMode is false, RoomId values from RSHeader and HotelRoomCollection are
        /// looked up in this list instead of through the general master lookup.
        /// </summary>
        public List<CommonMstData> _roomsList = new List<CommonMstData>();
        public List<PartyMstData> CashAccountList = new List<PartyMstData>();
        public List<PartyMstData> CardAccountList = new List<PartyMstData>();
        /// <summary>
        /// AssignList fills this list by concatenating several account groups. The header's
        /// AccountId is looked up in it.
        /// </summary>
        public List<PartyMstData> CustomerAccountList = new List<PartyMstData>();
        /// <summary>
        /// Used to resolve the header's ContraAccountId and each row's ContraAccountId. Both fill
        /// paths look up these ids only in this list.
        /// </summary>
        public List<PartyMstData> IncomeAccountList = new List<PartyMstData>();

        public List<CommonMstData> ReasonList = new List<CommonMstData>();
        public List<MstType> roundoffTypeList = new List<MstType>();

        /// <summary>
        /// There is a single header object. Fill methods overwrite its properties, and every
        /// exporter dereferences several of them, so a null property that an exporter reads makes
        /// that exporter throw a NullReferenceException.
        /// </summary>
        public LaundryReceiptsHeaderData _headerData;

        public LaundryReceiptsBodyData _summaryData;

        /// <summary>
        /// These are the grid rows. After construction, and after the three-argument
        /// BodyFillingValues, the last entry is a blank row taken from the header defaults.
        /// Exporters that loop to Count - 1 leave that row out.
        /// </summary>
        public ObservableCollection<LaundryReceiptsBodyData> _bodyDataSource;

        /// <summary>
        /// The footer is one instance, and it is the only item placed in _footerDataSource. Changes
        /// made through either field therefore reach the same object.
        /// </summary>
        public LaundryReceiptsSummaryData _footerData;

        public ObservableCollection<LaundryReceiptsSummaryData> _footerDataSource;

        private ListHelper lh;

        public int _menuItemId;

       /// <summary>
       /// This value is written into every exported element. The edit-mode header fill sets it from
       /// XML, and the non-edit header fill resets it to 0.
       /// </summary>
       public long _transId;

        /// <summary>
        /// A running counter. It goes up once per product row in GetPendingsDataXElement and once
        /// in GetPendingBalanceDataXElement. Nothing in this class resets it, so repeated exports
        /// keep counting upward.
        /// </summary>
        public long _pendingId = 0;
        /// <summary>
        /// Exported as KeyValue in both the room services header and the room collection, so both
        /// sections refer to the same check-in.
        /// </summary>
        public long _roomCheckinTransId = 0;
        private string _vs;
        private long _userId;

        /// <summary>
        /// The header, row and footer objects are created before AssignList runs. The master lists
        /// are filled before the constructor returns, so any fill method called afterwards can
        /// resolve ids against them.
        /// </summary>
        public LaundryReceiptsViewModel(int menuItemId, long transId, string vs, long userId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            _vs = vs;
            _userId = userId;
            _headerData = new LaundryReceiptsHeaderData(this);
            _summaryData = new LaundryReceiptsBodyData(this);
            _bodyDataSource = new ObservableCollection<LaundryReceiptsBodyData>();
            // Seeds the grid with the blank entry row. BodyFillingValues removes this trailing row
            // when its clearing flag is false.
            _bodyDataSource.Add(new LaundryReceiptsBodyData(this));
            _footerData = new LaundryReceiptsSummaryData(this);
            _footerDataSource = new ObservableCollection<LaundryReceiptsSummaryData>();
            _footerDataSource.Add(_footerData);
            lh = new ListHelper();
            AssignList();
        }

        /// <summary>
        /// Every list except two is replaced with a fresh lookup result. The customer and income
        /// account lists are appended to, so a second call would add their entries again.
        /// </summary>
        private void AssignList()
        {
            ExecutiveList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Executives);
            ColorList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Colors);
            SizeList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Sizes);
            LocationList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Locations);
            PriceList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Price);
            ProductList = lh.GetTop50ItemMstDataList(LandevelEnums.MstTypeId.ItemsGroup);
            StorageBinList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.StorageLocation);
            TaxClassList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.TaxClasses);
            CashAccountList = lh.GetTop50PartyMstDataList(LandevelEnums.MstTypeId.CashAccounts);
            CardAccountList = lh.GetTop50PartyMstDataList(LandevelEnums.MstTypeId.BankAccounts);
            AgentList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Agents);
            TransporterList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Transporters);
            VoucherTypeList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.VoucherTypes);
            ReasonList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Reasons);
            RoomTypeList = new List<HotelRoomTypesMstData>();
            UnitList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Units);
            MstTypeGroup tg = new MstTypeGroup();
            // Each group id in this collection gets its own lookup, and the results are
            // concatenated in group order. An account returned under two groups appears twice, and
            // the first match wins only if the lookup helper takes the first one.
            foreach (int ledger in tg.PartiesGroupWithCashBankODAccounts)
            {
                List<PartyMstData> accountList = lh.GetTop50PartyMstDataList(ledger);
                CustomerAccountList.AddRange(accountList);
            }
            // Works the same way as the loop above, but for the income account groups. Header and
            // row contra accounts are resolved against the resulting list.
            foreach (int ledger in tg.IncomesAccountsGroup)
            {
                List<PartyMstData> accountList = lh.GetTop50PartyMstDataList(ledger);
                IncomeAccountList.AddRange(accountList);
            }
        }

        /// <summary>
        /// Every child of editedDataXEle is treated as a container, and its children are dispatched
        /// by name: Header, RSHeader, HotelRoomCollection or Products. Elements with other names
        /// are ignored, and sections are applied in document order, so a later section of the same
        /// kind overwrites an earlier one.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode, bool reprintMode)
        {
            foreach (XElement mainEle in editedDataXEle.Elements())
            {
                foreach (XElement ele in mainEle.Elements())
                {
                    if (ele.Name.ToString() == "Header")
                    {
                        // The general header is applied only when requiredClear is true. Otherwise
                        // the current header values stay in place, while room and row data are
                        // still loaded.
                        if (requiredClear)
                        {
                            HeaderFillingValues(ele, editMode);
                        }
                    }
                    else if (ele.Name.ToString() == "RSHeader")
                    {
                        // RSHeader and HotelRoomCollection can both set the header room. Whichever
                        // one comes later in the XML decides the final room.
                        RSHeaderFillingProcess(ele, reprintMode);
                    }
                    else if (ele.Name.ToString() == "HotelRoomCollection")
                    {
                        RoomFillingProcess(ele, reprintMode);
                    }
                    else if (ele.Name.ToString() == "Products")
                    {
                        // Rows are loaded using requiredClear as the clearing flag. The footer
                        // totals are then recomputed from all rows, so the footer matches what was
                        // just loaded.
                        BodyFillingValues(ele, requiredClear, LandevelEnums.PendingType.LaundryBlockedSales);
                        UpdateFooterData();
                    }
                }
            }
        }

        /// <summary>
        /// For each child element, RoomId is resolved in _roomsList in normal mode or through the
        /// general master lookup in reprint mode. With several children, the last one wins.
        /// RoomType must already be non-null here, because only its Name is replaced.
        /// </summary>
        private void RoomFillingProcess(XElement XEle, bool reprintMode)
        {
            foreach (XElement ele in XEle.Elements())
            {
                if (!reprintMode)
                {
                    _headerData.Room = lh.GetCommonMstDataByGivenList(ele.Attribute("RoomId").Value, _roomsList);
                    _headerData.RoomType.Name = ele.Attribute("RoomType").Value;
                }
                else
                {
                    _headerData.Room = lh.GetCommonMstData(ele.Attribute("RoomId").Value);
                    _headerData.RoomType.Name = ele.Attribute("RoomType").Value;
                }
            }
        }

        /// <summary>
        /// RoomId is required on every child and is resolved the same way as in RoomFillingProcess.
        /// CustomerName is optional, and when it is absent the current header Name is kept.
        /// </summary>
        private void RSHeaderFillingProcess(XElement XEle, bool reprintMode)
        {
            foreach (XElement ele in XEle.Elements())
            {
                if (!reprintMode)
                {
                    _headerData.Room = lh.GetCommonMstDataByGivenList(ele.Attribute("RoomId").Value, _roomsList);
                }
                else
                {
                    _headerData.Room = lh.GetCommonMstData(ele.Attribute("RoomId").Value);
                }
                if (ele.Attribute("CustomerName") != null)
                {
                    _headerData.Name = ele.Attribute("CustomerName").Value;
                }
            }
        }

        /// <summary>
        /// Every child element is treated as a complete header. All attributes read here are
        /// required: XElement.Attribute returns null for a missing name, and reading Value on that
        /// null throws. Later children overwrite values from earlier ones.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement ele in headerXEle.Elements())
            {
                // Edit mode keeps the stored transaction id and date. Otherwise the loaded values
                // become a fresh voucher with transaction id 0 and the server's current date,
                // while all other fields are still copied.
                if (editMode)
                {
                    _transId = Convert.ToInt64(ele.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(ele.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = lh.GetServerDate();
                }

                // Branch, income account and customer account are resolved only against the
                // preloaded lists. The other master ids go through the general lookup.
                _headerData.Branch = lh.GetPartyMstDataByGivenList(ele.Attribute("BranchId").Value, BranchList);

                _headerData.Executive = lh.GetCommonMstData(ele.Attribute("ExecutiveId").Value);

                _headerData.Agent = lh.GetCommonMstData(ele.Attribute("AgentId").Value);

                _headerData.VoucherType = lh.GetCommonMstData(ele.Attribute("VoucherTypeId").Value);

                _headerData.StorageBin = lh.GetCommonMstData(ele.Attribute("BinId").Value);

                _headerData.Transporter = lh.GetCommonMstData(ele.Attribute("TransporterId").Value);

                _headerData.TaxClass = lh.GetCommonMstData(ele.Attribute("TaxClassId").Value);

                _headerData.Location = lh.GetCommonMstData(ele.Attribute("LocationId").Value);

                _headerData.PriceList = lh.GetCommonMstData(ele.Attribute("PriceListId").Value);

                _headerData.IncomeAccount = lh.GetPartyMstDataByGivenList(ele.Attribute("ContraAccountId").Value, IncomeAccountList);

                _headerData.CustomerAccount = lh.GetPartyMstDataByGivenList(ele.Attribute("AccountId").Value, CustomerAccountList);

                // OrderVNoId is parsed as an integer and then converted to a bool. For example,
                // "0" gives false and "1" (or any other nonzero integer) gives true, while a
                // non-integer throws a FormatException. GetHeaderDataXElement writes the flag back
                // as 1 or 0.
                _headerData.Inclusive = Convert.ToBoolean(Convert.ToInt32(ele.Attribute("OrderVNoId").Value));

                _headerData.Remarks = ele.Attribute("Remarks").Value;

                _headerData.Vehicle = ele.Attribute("Vehicle").Value;

                _headerData.Driver = ele.Attribute("Driver").Value;

                _headerData.Waybill = ele.Attribute("Waybill").Value;

                _headerData.Broker = ele.Attribute("Broker").Value;

            }
        }

        /// <summary>
        /// Builds rows from the ProductsData children and always finishes with a fresh blank entry
        /// row. Trace: with 2 filled rows plus a blank one and a flag of false, the blank row is
        /// removed (2), three ProductsData elements are added (5), and a new blank row follows (6).
        /// </summary>
        public void BodyFillingValues(XElement productsXEle, bool ClearingRequired, LandevelEnums.PendingType pendingType)
        {

            if (ClearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                // The trailing blank row is removed so that appended rows come before the new one.
                // This needs at least one row: on an empty collection the index is -1 and RemoveAt
                // throws an ArgumentOutOfRangeException.
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            foreach (XElement ele in productsXEle.Elements())
            {
                // Child elements with any other name are skipped and add no row.
                if (ele.Name.ToString() == "ProductsData")
                {
                    LaundryReceiptsBodyData _bodyData = new LaundryReceiptsBodyData(this);
                    // The descriptive columns are copied from the product master record. The
                    // product and its group and attribute objects must be non-null, or these reads
                    // throw.
                    _bodyData.Product = lh.GetProductMstItemMstDataById(ele.Attribute("ProductId").Value);
                    _bodyData.ImagePath = _bodyData.Product.ImagePath;
                    _bodyData.Description = _bodyData.Product.BaseData.Description;
                    _bodyData.ProductGroup =_bodyData.Product.BaseData.Group.Name;
                    _bodyData.ProductBrand = _bodyData.Product.AttributesData.Brand.Name;
                    _bodyData.ProductCategory = _bodyData.Product.AttributesData.Category.Name;
                    _bodyData.ProductSubCategory = _bodyData.Product.AttributesData.SubCategory.Name;
                    _bodyData.ProductType = _bodyData.Product.AttributesData.Type.Name;
                    _bodyData.ProductSubType = _bodyData.Product.AttributesData.SubType.Name;
                    _bodyData.ProductStyle = _bodyData.Product.AttributesData.Style.Name;
                    _bodyData.ProductVariant = _bodyData.Product.AttributesData.Variant.Name;
                    _bodyData.Color = lh.GetCommonMstData(ele.Attribute("ColorId").Value);
                    _bodyData.Size = lh.GetCommonMstData(ele.Attribute("SizeId").Value);
                    _bodyData.ContraAccount = lh.GetPartyMstDataByGivenList(ele.Attribute("ContraAccountId").Value, IncomeAccountList);
                    _bodyData.Unit = lh.GetCommonMstData(ele.Attribute("UnitId").Value);
                    _bodyData.CF = Convert.ToDecimal(ele.Attribute("CF").Value);
                    _bodyData.Qty = Convert.ToDecimal(ele.Attribute("Qty").Value);
                    _bodyData.QtyInBase = Convert.ToDecimal(ele.Attribute("QtyInBase").Value);
                    _bodyData.MRP = Convert.ToDecimal(ele.Attribute("MRP").Value);
                    _bodyData.Rate = Convert.ToDecimal(ele.Attribute("Rate").Value);
                    // MRPAmount is computed rather than read from XML. For example, Qty 3 and MRP
                    // 40 give 120.
                    _bodyData.MRPAmount = _bodyData.Qty * _bodyData.MRP;
                    _bodyData.Gross = Convert.ToDecimal(ele.Attribute("Gross").Value);
                    _bodyData.DiscRate = Convert.ToDecimal(ele.Attribute("DiscRate").Value);
                    _bodyData.Disc = Convert.ToDecimal(ele.Attribute("Disc").Value);
                    _bodyData.GrossMinusDisc = Convert.ToDecimal(ele.Attribute("GrossMinusDisc").Value);
                    _bodyData.AssVal = Convert.ToDecimal(ele.Attribute("AssVal").Value);

                    // The service tax and cess attributes are optional. When one is missing, the
                    // row keeps whatever value the new row object already held.
                    if (ele.Attribute("ServiceTaxRate") != null)
                    {
                        _bodyData.STRate = Convert.ToDecimal(ele.Attribute("ServiceTaxRate").Value);
                    }

                    if (ele.Attribute("ServiceTax") != null)
                    {
                        _bodyData.ST = Convert.ToDecimal(ele.Attribute("ServiceTax").Value);
                    }

                    if (ele.Attribute("EdCessRate") != null)
                    {
                        _bodyData.EdCessRate = Convert.ToDecimal(ele.Attribute("EdCessRate").Value);
                    }

                    if (ele.Attribute("EdCess") != null)
                    {
                        _bodyData.EdCess = Convert.ToDecimal(ele.Attribute("EdCess").Value);
                    }

                    if (ele.Attribute("SHEdCessRate") != null)
                    {
                        _bodyData.SHEdCessRate = Convert.ToDecimal(ele.Attribute("SHEdCessRate").Value);
                    }

                    if (ele.Attribute("SHEdCess") != null)
                    {
                        _bodyData.SHEdCess = Convert.ToDecimal(ele.Attribute("SHEdCess").Value);
                    }

                    _bodyData.VATRate = Convert.ToDecimal(ele.Attribute("VATRate").Value);
                    _bodyData.VAT = Convert.ToDecimal(ele.Attribute("VAT").Value);
                    // The additional discount rate is stored on the footer, not on the row. With
                    // several rows, the last row's value is the one that remains, and the product
                    // exporters write that single footer rate into every row.
                    _footerData.ServiceChargeRate = Convert.ToDecimal(ele.Attribute("AddlDiscRate").Value);
                    _bodyData.ServiceCharges = Convert.ToDecimal(ele.Attribute("AddlDisc").Value);
                    _bodyData.Net = Convert.ToDecimal(ele.Attribute("Net").Value);
                    _bodyData.Executive = lh.GetCommonMstData(ele.Attribute("ExecutiveId").Value);
                    _bodyData.LineInfo = ele.Attribute("LineInfo").Value;

                    _bodyDataSource.Add(_bodyData);
                }
            }
            // A fresh blank entry row is appended. It carries the header executive and income
            // account as they are after this load.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Builds one HeaderData element under Header. Ids this screen does not use are written as
        /// 0, and DueDate, RefBillDate and LRDate take the current local time. Every header object
        /// read here must be non-null, because its Id or BaseData.Id is dereferenced, while
        /// HeaderValidation checks only the branch and the room.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement mainEle = new XElement("Header");
            XElement hEle = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", DateTime.Now),
                new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("AccountId", _headerData.CustomerAccount.BaseData.Id),
                new XAttribute("ContraAccountId", _headerData.IncomeAccount.BaseData.Id),
                new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", 0),
                new XAttribute("ProjectId", 0),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", 0),
                new XAttribute("WarehouseId", 0),
                 new XAttribute("AreaId", 0),
                new XAttribute("BeatId", 0),
                new XAttribute("RouteId", 0),
                new XAttribute("TaxTypeId", 0),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", _headerData.Agent.Id),
                new XAttribute("TransporterId", _headerData.Transporter.Id),
                new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                new XAttribute("MRVNoId", 0),
                new XAttribute("RefBillNo", string.Empty),
                new XAttribute("RefBillDate", DateTime.Now),
                new XAttribute("LRNo", ' '),
                new XAttribute("LRDate", DateTime.Now),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", 0),
                new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                new XAttribute("ServiceTaxAccountId", 0),
                new XAttribute("BEDAccountId", 0),
                new XAttribute("EdCessAccountId", 0),
                new XAttribute("SHEdCessAccountId", 0),
                new XAttribute("Broker", _headerData.Broker),
                 new XAttribute("Waybill", _headerData.Waybill),
                new XAttribute("Vehicle", _headerData.Vehicle),
                new XAttribute("Driver", _headerData.Driver),
                new XAttribute("CurrencyId", _headerData.Currency.Id),
                new XAttribute("ExchangeRateTypeId", 0),
                new XAttribute("ExchangeRate", 1),
                new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute("BRSStatus", ""),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate));
            mainEle.Add(hEle);
            return mainEle;
        }

        /// <summary>
        /// Writes the room-level header: menu item, transaction, room, guest name and the check-in
        /// id carried in KeyValue. Room must be non-null.
        /// </summary>
        public XElement GetLaundryReceiptsHeaderDataXElement()
        {
            XElement mainEle = new XElement("RoomServicesHeader");
            XElement hEle = new XElement("RoomServicesHeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                 new XAttribute("TransId", _transId),
                  new XAttribute("RoomId", _headerData.Room.Id),
                  new XAttribute("CustomerName", _headerData.Name),
                  new XAttribute("KeyValue", _roomCheckinTransId));
            mainEle.Add(hEle);
            return mainEle;
        }

        /// <summary>
        /// Writes Service and Amount for each row except the last one. i rises every time the test
        /// passes, so it equals the row's position, and exactly the first Count - 1 rows are
        /// written. Trace: with 3 rows, rows one and two get RNo 1 and 2, and the third check, 2
        /// &lt; 2, fails.
        /// </summary>
        public XElement GetLaundryReceiptsBodyDataXElement()
        {
            XElement mainEle = new XElement("RoomServicesBody");
            int i = 0;
            foreach (LaundryReceiptsBodyData _bodyData in _bodyDataSource)
            {
                if (i < _bodyDataSource.Count - 1)
                {
                    i++;
                    XElement ele = new XElement("RoomServicesBodyData",
                     new XAttribute("MenuItemId", _menuItemId),
                     new XAttribute("TransId", _transId),
                     new XAttribute("RNo", i),
                     new XAttribute("Service", _bodyData.Service),
                     new XAttribute("Amount", _bodyData.Amount),
                     new XAttribute("LineInfo", _bodyData.LineInfo));
                    mainEle.Add(ele);
                }
            }
            return mainEle;
        }

        /// <summary>
        /// Writes one ProductsData element per row that has a product id above 0, with a long list
        /// of columns that are fixed at 0 or an empty string. Each such row's Product,
        /// ContraAccount, Unit, Location, Executive, Size and Color must be non-null.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            XElement mainEle = new XElement("Products");
            int i = 0;
            foreach (LaundryReceiptsBodyData _bodyData in _bodyDataSource)
            {
                // This count check holds for every row because i never exceeds the current row's
                // index. The filter that actually decides which rows are written is the product id
                // test below.
                if (i < _bodyDataSource.Count)
                {
                    if (_bodyData.Product.BaseData.Id > 0)
                    {
                        i++;
                        // The row's RNo is renumbered to match the XML, and rows without a product
                        // use no number. For example, rows with product ids 5, 0 and 9 come out as
                        // RNo 1 and 2.
                        _bodyData.RNo = i;
                        XElement ele = new XElement("ProductsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", i),
                         new XAttribute("PendingId", _bodyData.PendingId),
                        new XAttribute("ProductId", _bodyData.Product.BaseData.Id),
                        new XAttribute("ContraAccountId", _bodyData.ContraAccount.BaseData.Id),
                        new XAttribute("UnitId", _bodyData.Unit.Id),
                        new XAttribute("Qty", _bodyData.Qty),
                        new XAttribute("CF", _bodyData.CF),
                        new XAttribute("FreeUnitId", 0),
                        new XAttribute("FreeCF", 0),
                        new XAttribute("FreeQty", _bodyData.CancelQty),
                        new XAttribute("MRP", _bodyData.MRP),
                        new XAttribute("MRPAmount", _bodyData.MRPAmount),
                        new XAttribute("Rate", _bodyData.Rate),
                        new XAttribute("Gross", _bodyData.Gross),
                        new XAttribute("DiscRate", _bodyData.DiscRate),
                        new XAttribute("Disc", _bodyData.Disc),
                        new XAttribute("AddlDiscRate", _footerData.ServiceChargeRate),
                        new XAttribute("AddlDisc", _bodyData.ServiceCharges),
                        new XAttribute("GrossMinusDisc", _bodyData.GrossMinusDisc),
                        new XAttribute("AssVal", _bodyData.AssVal),
                        new XAttribute("ServiceTaxRate", _bodyData.STRate),
                        new XAttribute("ServiceTax", _bodyData.ST),
                        new XAttribute("BEDRate", 0),
                        new XAttribute("BED", 0),
                        new XAttribute("EdCessRate", _bodyData.EdCessRate),
                        new XAttribute("EdCess", _bodyData.EdCess),
                        new XAttribute("SHEdCessRate", _bodyData.SHEdCessRate),
                        new XAttribute("SHEdCess", _bodyData.SHEdCess),
                        new XAttribute("CSTRate", _bodyData.CSTRate),
                        new XAttribute("CST", _bodyData.CST),
                        new XAttribute("VATRate", _bodyData.VATRate),
                        new XAttribute("VAT", _bodyData.VAT),
                        new XAttribute("Net", _bodyData.Net),
                        new XAttribute("LocationId", _bodyData.Location.Id),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AgentId", 0),
                        new XAttribute("TransporterId", 0),
                        new XAttribute("ExecutiveId", _bodyData.Executive.Id),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", 0),
                        new XAttribute("ProjectId", 0),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", 0),
                        new XAttribute("BinId", 0),
                        new XAttribute("AreaId", 0),
                        new XAttribute("BeatId", 0),
                        new XAttribute("RouteId", 0),
                        new XAttribute("LineInfo", _bodyData.LineInfo),
                        new XAttribute("SizeId", _bodyData.Size.Id),
                        new XAttribute("ColorId", _bodyData.Color.Id),
                        new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),//Always in DB format yyyy-MM-dd
                        new XAttribute("Narration1", ""),
                        new XAttribute("Narration2", ""),
                        new XAttribute("Narration3", ""),
                        new XAttribute("Narration4", ""),
                        new XAttribute("Narration5", ""),
                        new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),//Always in DB format yyyy-MM-dd
                        new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),//Always in DB format yyyy-MM-dd
                        new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),//Always in DB format yyyy-MM-dd
                        new XAttribute("CustomsDutyRate", _bodyData.PendingQty),
                        new XAttribute("CustomsDuty", 0),
                        new XAttribute("AddlDutyRate", 0),
                        new XAttribute("AddlDuty", 0),
                        new XAttribute("TypeId", 0),
                        new XAttribute("SubTypeId", 0),
                        new XAttribute("StyleId", 0),
                        new XAttribute("VariantId", 0),
                        new XAttribute("MarginRate", 0),
                        new XAttribute("SDiscRate", 0),
                        new XAttribute("RackId", 0),
                        new XAttribute("StyleNo", string.Empty),
                        new XAttribute("UPLUG", 0));

                        mainEle.Add(ele);
                    }
                }
            }
            return mainEle;
        }

        /// <summary>
        /// Writes only rows with a positive CancelQty, carrying that quantity in FreeQty and the
        /// row's Narration1 as well. RNo counts only these rows, by the same rule
        /// GetPendingSetoffDataXElement uses, so both sections number the cancelled rows alike.
        /// Each cancelled row needs a non-null Reason.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForLundryCan()
        {
            XElement mainEle = new XElement("Products");
            int i = 0;
            foreach (LaundryReceiptsBodyData _bodyData in _bodyDataSource)
            {
                // For example, rows with CancelQty 0, 2 and 1 produce two elements, numbered RNo 1
                // and 2.
                if (_bodyData.CancelQty > 0)
                {
                    i++;
                    _bodyData.RNo = i;
                    XElement ele = new XElement("ProductsData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", i),
                      new XAttribute("PendingId", _bodyData.PendingId),
                    new XAttribute("ProductId", _bodyData.Product.BaseData.Id),
                    new XAttribute("ContraAccountId", _bodyData.ContraAccount.BaseData.Id),
                    new XAttribute("UnitId", _bodyData.Unit.Id),
                    new XAttribute("Qty", _bodyData.Qty),
                    new XAttribute("CF", _bodyData.CF),
                    new XAttribute("FreeUnitId", 0),
                    new XAttribute("FreeCF", 0),
                    new XAttribute("FreeQty", _bodyData.CancelQty),
                    new XAttribute("MRP", _bodyData.MRP),
                    new XAttribute("MRPAmount", _bodyData.MRPAmount),
                    new XAttribute("Rate", _bodyData.Rate),
                    new XAttribute("Gross", _bodyData.Gross),
                    new XAttribute("DiscRate", _bodyData.DiscRate),
                    new XAttribute("Disc", _bodyData.Disc),
                    new XAttribute("AddlDiscRate", _footerData.ServiceChargeRate),
                    new XAttribute("AddlDisc", _bodyData.ServiceCharges),
                    new XAttribute("GrossMinusDisc", _bodyData.GrossMinusDisc),
                    new XAttribute("AssVal", _bodyData.AssVal),
                    new XAttribute("ServiceTaxRate", _bodyData.STRate),
                    new XAttribute("ServiceTax", _bodyData.ST),
                    new XAttribute("BEDRate", 0),
                    new XAttribute("BED", 0),
                    new XAttribute("EdCessRate", _bodyData.EdCessRate),
                    new XAttribute("EdCess", _bodyData.EdCess),
                    new XAttribute("SHEdCessRate", _bodyData.SHEdCessRate),
                    new XAttribute("SHEdCess", _bodyData.SHEdCess),
                    new XAttribute("CSTRate", _bodyData.CSTRate),
                    new XAttribute("CST", _bodyData.CST),
                    new XAttribute("VATRate", _bodyData.VATRate),
                    new XAttribute("VAT", _bodyData.VAT),
                    new XAttribute("Net", _bodyData.Net),
                    new XAttribute("LocationId", _bodyData.Location.Id),
                    new XAttribute("WarehouseId", 0),
                    new XAttribute("AgentId", 0),
                    new XAttribute("TransporterId", 0),
                    new XAttribute("ExecutiveId", _bodyData.Executive.Id),
                    new XAttribute("DepartmentId", 0),
                    new XAttribute("DivisionId", 0),
                    new XAttribute("ProjectId", 0),
                    new XAttribute("ProfitCentreId", 0),
                    new XAttribute("CostCentreId", 0),
                    new XAttribute("BinId", 0),
                    new XAttribute("AreaId", 0),
                    new XAttribute("BeatId", 0),
                    new XAttribute("RouteId", _bodyData.Reason.Id),
                    new XAttribute("LineInfo", _bodyData.LineInfo),
                    new XAttribute("SizeId", _bodyData.Size.Id),
                    new XAttribute("ColorId", _bodyData.Color.Id),
                    new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),//Always in DB format yyyy-MM-dd
                    new XAttribute("Narration1", _bodyData.Narration1),
                    new XAttribute("Narration2", ""),
                    new XAttribute("Narration3", ""),
                    new XAttribute("Narration4", ""),
                    new XAttribute("Narration5", ""),
                    new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),//Always in DB format yyyy-MM-dd
                    new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),//Always in DB format yyyy-MM-dd
                    new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),//Always in DB format yyyy-MM-dd
                    new XAttribute("CustomsDutyRate", _bodyData.PendingQty),
                    new XAttribute("CustomsDuty", 0),
                    new XAttribute("AddlDutyRate", 0),
                    new XAttribute("AddlDuty", 0),
                    new XAttribute("TypeId", 0),
                    new XAttribute("SubTypeId", 0),
                    new XAttribute("StyleId", 0),
                    new XAttribute("VariantId", 0),
                    new XAttribute("MarginRate", 0),
                    new XAttribute("SDiscRate", 0),
                    new XAttribute("RackId", 0),
                    new XAttribute("StyleNo", string.Empty),
                    new XAttribute("UPLUG", 0));

                    mainEle.Add(ele);
                }
            }
            return mainEle;
        }

        /// <summary>
        /// Writes a single collection record. BillValue is cash plus card; for example, 300 cash
        /// and 200 card give 500. Both the cash and card accounts must be set even when their
        /// amount is zero, because both ids are read.
        /// </summary>
        public XElement GetCollectionDataXElement()
        {
            XElement mainEle = new XElement("Collection");
            decimal Cashcard = _footerData.Cash + _footerData.Card;
            XElement cEle = new XElement("CollectionData",
                  new XAttribute("MenuItemId", _menuItemId),
                  new XAttribute("TransId", _transId),
                  new XAttribute("CashAccountId", _footerData.CashAccount.BaseData.Id),
                  new XAttribute("CardAccountId", _footerData.CardAccount.BaseData.Id),
                  new XAttribute("VATAccountId", _headerData.CustomerAccount.BaseData.Id),
                  new XAttribute("RoundoffAccountId", 0),
                  new XAttribute("Cash", _footerData.Cash),
                  new XAttribute("Card", _footerData.Card),
                  new XAttribute("Roundoff", 0),
                  new XAttribute("AfterRoundoff", 0),
                  new XAttribute("BillDiscount", 0),
                  new XAttribute("BillValue", Cashcard),
                  new XAttribute("Refund", 0),
                  new XAttribute("BillNo", string.Empty),
                  new XAttribute("InstrumentNo", string.Empty),
                  new XAttribute("InstrumentDetails", string.Empty),
                  new XAttribute("Customer", _headerData.Name),
                  new XAttribute("MobileNo", string.Empty),
                  new XAttribute("Email", string.Empty),
                  new XAttribute("DOB", string.Empty),
                  new XAttribute("CreditVoucherAmount", decimal.Zero),
                  new XAttribute("ExchangeAmount", decimal.Zero),
                  new XAttribute("RedimValue", decimal.Zero),
                  new XAttribute("LoyalityAccId", _headerData.Room.Id),
                  new XAttribute("CouponAccId", 0),
                  new XAttribute("CouponsAmount", 0));
            mainEle.Add(cEle);
            return mainEle;
        }

        /// <summary>
        /// Writes one stock ledger entry per row except the trailing one, by the same Count - 1
        /// rule as the room services body. Each entry uses the row's QtyInBase and Gross together
        /// with the header's branch, location and bin, and a new helper is created for each row.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForOutput()
        {
            XElement mainEle = new XElement("StockLedger");
            int i = 0;
            foreach (LaundryReceiptsBodyData _bodyData in _bodyDataSource)
            {
                if (i < _bodyDataSource.Count - 1)
                {
                    i++;
                    XElement ele = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, i, _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.Location.Id, _bodyData.Product.BaseData.Id, 0, 0, _bodyData.QtyInBase, _bodyData.Gross, _bodyData.Size.Id, _bodyData.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);
                    mainEle.Add(ele);
                }
            }
            return mainEle;
        }
        /// <summary>
        /// For each row, adds one ledger entry for every nonzero amount among AssVal,
        /// ServiceCharges, VAT, ST, SHEdCess and EdCess, so a row can produce up to six entries.
        /// AssVal and ServiceCharges go against the header income account, and the tax amounts go
        /// against the account ids held on the row.
        /// </summary>
        public XElement GetLedgerDataXElementRowWise()
        {
            XElement mainEle = new XElement("Ledger");
            foreach (LaundryReceiptsBodyData _bodyData in _bodyDataSource)
            {
                if (_bodyData.AssVal != 0)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(mainEle, _menuItemId, _transId, 1, _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.CustomerAccount.BaseData.Id, _headerData.IncomeAccount.BaseData.Id, _bodyData.AssVal, 0, string.Empty, 0, 0, 0);
                }
                if (_bodyData.ServiceCharges != 0)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(mainEle, _menuItemId, _transId, 1, _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.CustomerAccount.BaseData.Id, _headerData.IncomeAccount.BaseData.Id, _bodyData.ServiceCharges, 0, string.Empty, 0, 0, 0);
                }

                if (_bodyData.VAT != 0)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(mainEle, _menuItemId, _transId, 1, _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.CustomerAccount.BaseData.Id, _bodyData.VATAccountId, _bodyData.VAT, 0, string.Empty, 0, 0, 0);
                }
                if (_bodyData.ST != 0)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(mainEle, _menuItemId, _transId, 1, _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.CustomerAccount.BaseData.Id, _bodyData.STAccountId, _bodyData.ST, 0, string.Empty, 0, 0, 0);
                }
                if (_bodyData.SHEdCess != 0)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(mainEle, _menuItemId, _transId, 1, _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.CustomerAccount.BaseData.Id, _bodyData.SHEdCessAccountId, _bodyData.SHEdCess, 0, string.Empty, 0, 0, 0);
                }

                if (_bodyData.EdCess != 0)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(mainEle, _menuItemId, _transId, 1, _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.CustomerAccount.BaseData.Id, _bodyData.EdCessAccountId, _bodyData.EdCess, 0, string.Empty, 0, 0, 0);
                }
            }
            // The roundoff entry is added once, after all row entries, and only when the footer
            // roundoff is nonzero.
            if (_footerData.Roundoff != 0)
            {
                long RoudOffAccId = 0;
                var BillValue = 0m;
                var Roundoff=0m;
                var GeneralSettings = LoginUserSession._getGeneralSettingsData;
                // When the general setting is 1, roundoff goes to the configured sales roundoff
                // account. Any other value sends it to the header income account.
                if (GeneralSettings.DoNotPostToSaleAccount == 1)
                {
                     RoudOffAccId = GeneralSettings.SalesRoundoffAccount.BaseData.Id;
                }
                else
                {
                     RoudOffAccId = _headerData.IncomeAccount.BaseData.Id;
                }
                decimal credit = 0;
                decimal debit = 0;
                // The sign decides which side gets the amount. For example, -0.30 gives credit
                // 0.30 and debit 0, while 0.45 gives debit 0.45 and credit 0.
                if (_footerData.Roundoff < 0)
                {
                    credit = Math.Abs(_footerData.Roundoff);
                }
                else
                {
                    debit = _footerData.Roundoff;
                }
                // This call passes 0 where the row entries pass 1. BillValue and Roundoff stay at
                // their initial 0.
                new VoucherDataHelper().AddLedgerDataXElement(mainEle, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.CustomerAccount.BaseData.Id, RoudOffAccId, debit, credit, string.Empty, 0, BillValue, Roundoff);
            }
            return mainEle;
        }
        /// <summary>
        /// Adds at most one open-balance record, and only for a customer account whose master type
        /// is neither cash nor bank. A zero balance produces an empty Pending element.
        /// </summary>
        public XElement GetPendingBalanceDataXElement()
        {

            XElement mainEle = new XElement("Pending");
            PartyMstData mstdata = lh.GetPartyMstData(_headerData.CustomerAccount.BaseData.Id);
            if (!mstdata.BaseData.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.CashAccounts)) && !mstdata.BaseData.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.BankAccounts)))
            {
                if (_footerData.Balance != 0)
                {
                    int pendingtype = 0;
                    // A positive balance is recorded as an on-account receipt and a negative one
                    // as an on-account payment. The signed balance itself is written as
                    // PendingValue; for example, -40 stays -40.
                    if (_footerData.Balance > 0)
                    {
                        pendingtype = Convert.ToInt32(LandevelEnums.PendingType.OnAccountReceipts);
                    }
                    else
                    {
                        pendingtype = Convert.ToInt32(LandevelEnums.PendingType.OnAccountPayments);
                    }
                    // This uses the same counter as GetPendingsDataXElement. For example, if that
                    // method has already taken ids 1 and 2, this record gets 3.
                    _pendingId++;
                    XElement ele = new XElement("PendingData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("PendingId", _pendingId),
                    new XAttribute("RNo", 1),
                    new XAttribute("PendingTypeId", pendingtype),
                    new XAttribute("PendingBranchId", _headerData.Branch.BaseData.Id),
                    new XAttribute("PendingBaseId", _headerData.CustomerAccount.BaseData.Id),
                    new XAttribute("PendingItemId", 0),
                    new XAttribute("PendingValue", _footerData.Balance),
                    new XAttribute("PendingToBranchId", 0));
                    mainEle.Add(ele);
                }
            }
            return mainEle;
        }
        /// <summary>
        /// Writes one set-off per row with a positive CancelQty, referencing the row's PendingId.
        /// In the laundry receipts fill path, that id comes from the XML attribute PendingId.
        /// </summary>
        public XElement GetPendingSetoffDataXElement()
        {
            XElement mainEle = new XElement("PendingSetoff");
            int i = 0;
            foreach (LaundryReceiptsBodyData _bodyData in _bodyDataSource)
            {
                if (_bodyData.CancelQty > 0)
                {
                    i++;
                    XElement ele = new XElement("PendingSetoffData",
                    new XAttribute("PendingId", _bodyData.PendingId),
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", i),
                    new XAttribute("PendingSetoffValue", _bodyData.CancelQty));
                    mainEle.Add(ele);
                }

            }
            return mainEle;

        }

        /// <summary>
        /// Copies the footer totals into a single SummaryData record. Adjusted, Payment and Balance
        /// are written as 0. The service charge rate and amount fill BillDiscRate and BillDisc, and
        /// RoundoffType must be non-null.
        /// </summary>
        public XElement GetSummaryDataXElement()
        {
            XElement mainEle = new XElement("Summary");
            XElement sEle = new XElement("SummaryData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Qty", _footerData.Qty),
                new XAttribute("QtyInBase", _footerData.QtyInBase),
                new XAttribute("Gross", _footerData.Gross),
                new XAttribute("Disc", _footerData.Disc),
                new XAttribute("AddlDisc", decimal.Zero),
                new XAttribute("GrossMinusDisc", _footerData.GrossMinusDisc),
                new XAttribute("AssVal", _footerData.AssVal),
                new XAttribute("ServiceTax", _footerData.ST),
                new XAttribute("BED", decimal.Zero),
                new XAttribute("EdCess", _footerData.EdCess),
                new XAttribute("SHEdCess", _footerData.SHEdCess),
                new XAttribute("CST", _footerData.CST),
                new XAttribute("VAT", _footerData.VAT),
                new XAttribute("AddlVAT", decimal.Zero),
                new XAttribute("Net", _footerData.Net),
                new XAttribute("Charges", decimal.Zero),
                new XAttribute("Deductions", decimal.Zero),
                new XAttribute("RoundoffTypeId", _footerData.RoundoffType.Id),
                new XAttribute("Roundoff", _footerData.Roundoff),
                new XAttribute("BillValue", _footerData.BillValue),
                new XAttribute("Adjusted", decimal.Zero),
                new XAttribute("Payment", decimal.Zero),
                new XAttribute("Balance", decimal.Zero),
                new XAttribute("BillDiscRate", _footerData.ServiceChargeRate),
                new XAttribute("BillDisc",_footerData.ServiceCharges),
                new XAttribute("TDS", decimal.Zero),
                new XAttribute("OtherCosts", decimal.Zero));

            mainEle.Add(sEle);
            return mainEle;
        }

        /// <summary>
        /// Writes a single room collection row with RNo 1 and Status 0, linking the room, guest
        /// name, room type, bill value and check-in id.
        /// </summary>
        public XElement GetRoomCollectionXElement()
        {
            XElement mainEle = new XElement("RoomCollection",
                new XElement("RoomCollectionData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", 1),
                    new XAttribute("RoomId", _headerData.Room.Id),
                    new XAttribute("BillValue", _footerData.BillValue),
                    new XAttribute("Name", _headerData.Name),
                    new XAttribute("RoomTypeId", _headerData.RoomType.Id),
                    new XAttribute("KeyValue", _roomCheckinTransId),
                    new XAttribute("Status", 0)));
            return mainEle;
        }

        /// <summary>
        /// Writes one pending record per row that has a product id above 0. Each record takes the
        /// menu item id as its type, the room as its base, the product as its item and the row
        /// quantity as its value.
        /// </summary>
        public XElement GetPendingsDataXElement()
        {
            XElement mainEle = new XElement("Pendings");
            int i = 0;
            foreach (LaundryReceiptsBodyData _bodyData in _bodyDataSource)
            {
                if (_bodyData.Product.BaseData.Id > 0)
                {
                    i++;
                    _pendingId++;
                    // Each new id is stored on its row. For example, with _pendingId at 4 and two
                    // product rows, the rows get 5 and 6, and a later
                    // GetProductsDataXElementRowWise call exports those same ids.
                    _bodyData.PendingId = _pendingId;
                    XElement ele = new XElement("PendingsData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("PendingId", _pendingId),
                    new XAttribute("RNo", i),
                    new XAttribute("PendingTypeId", _menuItemId),
                    new XAttribute("PendingBranchId", _headerData.Branch.BaseData.Id),
                    new XAttribute("PendingBaseId", _headerData.Room.Id),
                    new XAttribute("PendingItemId", _bodyData.Product.BaseData.Id),
                    new XAttribute("PendingValue", _bodyData.Qty),
                    new XAttribute("PendingToBranchId", 0));
                    mainEle.Add(ele);
                }
            }
            return mainEle;
        }
        /// <summary>
        /// The new row copies the header executive and income account at this moment. Replacing
        /// those header properties later does not change rows that already exist.
        /// </summary>
        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            LaundryReceiptsBodyData bodyData = new LaundryReceiptsBodyData(this);
            bodyData.Executive = _headerData.Executive;
            bodyData.ContraAccount = _headerData.IncomeAccount;
            _bodyDataSource.Add(bodyData);
        }
        /// <summary>
        /// Leaves exactly one blank entry row, which is the state right after construction.
        /// </summary>
        public void ClearBody()
        {
            _bodyDataSource.Clear();
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Resets the date, room and guest fields and the service charge values, but keeps the
        /// branch, accounts and rows. Room becomes null, so HeaderValidation fails until a room is
        /// chosen again.
        /// </summary>
        public void ClearingTextFields()
        {
            _headerData.Date = lh.GetServerDate();
            _headerData.Room = null;
            _headerData.RoomType = new CommonMstData();
            _headerData.Name = string.Empty;
            _headerData.Remarks = string.Empty;
            _headerData.CheckInDate = string.Empty;
            _headerData.CheckInTime=string.Empty;
            _footerData.ServiceChargeRate = _footerData.DefaultServiceChargeRate;
            _footerData.ServiceCharges = decimal.Zero;
        }

        /// <summary>
        /// Each footer total is the sum of that field over every row, including the trailing blank
        /// row. For example, row Net values of 100 and 250 give 350 plus whatever the blank row
        /// holds. Roundoff, bill value, cash, card and balance are not set here.
        /// </summary>
        public void UpdateFooterData()
        {
            _footerData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _footerData.PendingQty = _bodyDataSource.Sum(x => x.PendingQty);
            _footerData.CancelQty = _bodyDataSource.Sum(x => x.CancelQty);
            _footerData.LRQty = _bodyDataSource.Sum(x => x.LRQty);
            _footerData.CancelQtyInBase = _bodyDataSource.Sum(x => x.CancelQtyInBase);
            _footerData.QtyInBase = _bodyDataSource.Sum(x => x.QtyInBase);
            _footerData.Gross = _bodyDataSource.Sum(x => x.Gross);
            _footerData.QtyInBase = _bodyDataSource.Sum(x => x.QtyInBase);
            _footerData.MRPAmount = _bodyDataSource.Sum(x => x.MRPAmount);
            _footerData.Gross = _bodyDataSource.Sum(x => x.Gross);
            _footerData.Disc = _bodyDataSource.Sum(x => x.Disc);
            _footerData.GrossMinusDisc = _bodyDataSource.Sum(x => x.GrossMinusDisc);
            _footerData.AssVal = _bodyDataSource.Sum(x => x.AssVal);
            _footerData.VAT = _bodyDataSource.Sum(x => x.VAT);
            _footerData.CST = _bodyDataSource.Sum(x => x.CST);
            _footerData.ST = _bodyDataSource.Sum(x => x.ST);
            _footerData.EdCess = _bodyDataSource.Sum(x => x.EdCess);
            _footerData.SHEdCess = _bodyDataSource.Sum(x => x.SHEdCess);
            _footerData.Net = _bodyDataSource.Sum(x => x.Net);
            _footerData.TotalTaxes = _bodyDataSource.Sum(x => x.TotalTaxes);
        }
        /// <summary>
        /// Saving requires a date string, a branch id &gt; 0 and a selected room with id &gt; 0.
        /// A null Branch fails validation.
        /// </summary>
        public bool HeaderValidation()
        {
            // The null checks run first, so the && short-circuit keeps the id comparisons below
            // from dereferencing a null Branch, BaseData or Room.
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && _headerData.Branch.BaseData != null && _headerData.Room!=null)
            {
                if (_headerData.Branch.BaseData.Id > 0 && _headerData.Room.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Only the row count is checked. The content of the rows is not inspected.
        /// </summary>
        public bool BodyValidation()
        {
            if (_bodyDataSource.Count > 0)
            {
                return true;
            }
                return false;
        }

        /// <summary>
        /// Each Products element is passed whole to the one-argument BodyFillingValues, which reads
        /// its attributes as a single row. Rows are appended after whatever is already present,
        /// with no clearing and no blank-row handling, and the footer is recomputed after each one.
        /// </summary>
        public void FillValuesOfTheTransactionForTheLaundryReceipts(XElement editedDataXEle)
        {
            foreach (XElement mainEle in editedDataXEle.Elements())
            {
                if (mainEle.Attribute("LRNo") != null)
                {
                }

                foreach (XElement ele in mainEle.Elements())
                {
                    if (ele.Name.ToString() == "Header")
                    {
                        // Uses the tolerant header overload: missing attributes leave the current
                        // values in place, and the transaction id is not touched.
                        HeaderFillingValues(ele);
                    }
                    else if (ele.Name.ToString() == "Products")
                    {
                        BodyFillingValues(ele);
                        UpdateFooterData();
                    }
                }
            }
        }

        /// <summary>
        /// Every child must have a Date attribute, and every other attribute is optional. When one
        /// is absent, the current header value is kept. Unlike the edit-mode overload, _transId is
        /// never changed.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle)
        {
            foreach (XElement ele in headerXEle.Elements())
            {
                _headerData.Date = Convert.ToDateTime(ele.Attribute("Date").Value);
                if (ele.Attribute("BranchId") != null)
                {
                    _headerData.Branch = lh.GetPartyMstDataByGivenList(ele.Attribute("BranchId").Value, BranchList);
                }
                if (ele.Attribute("RoomType") != null)
                {
                    // RoomType is replaced by a whole looked-up object here. RoomFillingProcess,
                    // by contrast, only renames the existing one.
                    _headerData.RoomType = lh.GetCommonMstData(ele.Attribute("RoomType").Value);
                }
              
                if (ele.Attribute("ExecutiveId") != null)
                {
                    _headerData.Executive = lh.GetCommonMstData(ele.Attribute("ExecutiveId").Value);
                }
                
                if (ele.Attribute("AgentId") != null)
                {
                    _headerData.Agent = lh.GetCommonMstData(ele.Attribute("AgentId").Value);
                }
                if (ele.Attribute("VoucherTypeId") != null)
                {
                    _headerData.VoucherType = lh.GetCommonMstData(ele.Attribute("VoucherTypeId").Value);
                }
                if (ele.Attribute("LocationId") != null)
                {

                    // Location is resolved only within LocationList, whereas the edit-mode
                    // overload uses the general lookup.
                    _headerData.Location = lh.GetCommonMstDataByGivenList(ele.Attribute("LocationId").Value, LocationList);
                }
                if (ele.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstData(ele.Attribute("BinId").Value);
                }
                if (ele.Attribute("TransporterId") != null)
                {
                    _headerData.Transporter = lh.GetCommonMstData(ele.Attribute("TransporterId").Value);
                }
                if (ele.Attribute("TaxClassId") != null)
                {
                    _headerData.TaxClass = lh.GetCommonMstData(ele.Attribute("TaxClassId").Value);
                }
                if (ele.Attribute("PriceListId") != null)
                {
                    _headerData.PriceList = lh.GetCommonMstData(ele.Attribute("PriceListId").Value);
                }
                if (ele.Attribute("ContraAccountId") != null)
                {
                    _headerData.IncomeAccount = lh.GetPartyMstDataByGivenList(ele.Attribute("ContraAccountId").Value, IncomeAccountList);
                }
                if (ele.Attribute("AccountId") != null)
                {

                    _headerData.CustomerAccount = lh.GetPartyMstDataByGivenList(ele.Attribute("AccountId").Value, CustomerAccountList);
                }
                if (ele.Attribute("OrderVNoId") != null)
                {
                    _headerData.Inclusive = Convert.ToBoolean(Convert.ToInt32(ele.Attribute("OrderVNoId").Value));
                }
                if (ele.Attribute("Remarks") != null)
                {
                    _headerData.Remarks = ele.Attribute("Remarks").Value;
                }
                if (ele.Attribute("Broker") != null)
                {
                    _headerData.Broker = ele.Attribute("Broker").Value;
                }
                if (ele.Attribute("Vehicle") != null)
                {
                    _headerData.Vehicle = ele.Attribute("Vehicle").Value;
                }
                if (ele.Attribute("WayBill") != null)
                {
                    _headerData.Waybill = ele.Attribute("WayBill").Value; ;
                }
                if (ele.Attribute("Driver") != null)
                {
                    _headerData.Driver = ele.Attribute("Driver").Value;
                }
            }
        }

        /// <summary>
        /// Builds exactly one row from the attributes of the given element. KOTNo, PendingId and
        /// ProductId are required, and every other attribute is optional and leaves the new row's
        /// value unchanged.
        /// </summary>
        public void BodyFillingValues(XElement productsDataXEle)
        {

            LaundryReceiptsBodyData _bodyData = new LaundryReceiptsBodyData(this);
            // The KOTNo attribute is stored as the row's LRNo.
            _bodyData.LRNo = productsDataXEle.Attribute("KOTNo").Value;
            // This pending id links the row to its open pending record, and
            // GetPendingSetoffDataXElement and the cancellation export write it back.
            _bodyData.PendingId = Convert.ToInt64(productsDataXEle.Attribute("PendingId").Value);
            _bodyData.Product = lh.GetProductMstItemMstDataById(productsDataXEle.Attribute("ProductId").Value);
            _bodyData.ImagePath = _bodyData.Product.ImagePath;
            _bodyData.Description = _bodyData.Product.BaseData.Description;
            _bodyData.ProductGroup = _bodyData.Product.BaseData.Group.Name;
            _bodyData.ProductBrand = _bodyData.Product.AttributesData.Brand.Name;
            _bodyData.ProductCategory = _bodyData.Product.AttributesData.Category.Name;
            _bodyData.ProductSubCategory = _bodyData.Product.AttributesData.SubCategory.Name;
            _bodyData.ProductType = _bodyData.Product.AttributesData.Type.Name;
            _bodyData.ProductSubType = _bodyData.Product.AttributesData.SubType.Name;
            _bodyData.ProductStyle = _bodyData.Product.AttributesData.Style.Name;
            _bodyData.ProductVariant = _bodyData.Product.AttributesData.Variant.Name;

            if (productsDataXEle.Attribute("ColorId") != null)
            {

                _bodyData.Color = lh.GetCommonMstData(productsDataXEle.Attribute("ColorId").Value);
            }
            if (productsDataXEle.Attribute("SizeId") != null)
            {

                _bodyData.Size = lh.GetCommonMstData(productsDataXEle.Attribute("SizeId").Value);
            }
            if (productsDataXEle.Attribute("ContraAccountId") != null)
            {

                _bodyData.ContraAccount = lh.GetPartyMstDataByGivenList(productsDataXEle.Attribute("ContraAccountId").Value, IncomeAccountList);
            }
            if (productsDataXEle.Attribute("UnitId") != null)
            {
                _bodyData.Unit = lh.GetCommonMstData(productsDataXEle.Attribute("UnitId").Value);
            }
            if (productsDataXEle.Attribute("CF") != null)
            {
                _bodyData.CF = Convert.ToDecimal(productsDataXEle.Attribute("CF").Value);
            }
            if (productsDataXEle.Attribute("Qty") != null)
            {

                // The stored Qty attribute goes into LRQty rather than Qty, and PendingValue goes
                // into PendingQty.
                _bodyData.LRQty = Convert.ToDecimal(productsDataXEle.Attribute("Qty").Value);
            }
            if (productsDataXEle.Attribute("PendingValue") != null)
            {

                _bodyData.PendingQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingValue").Value);
            }
            if (productsDataXEle.Attribute("CancelQty") != null)
            {
            }
            if (productsDataXEle.Attribute("QtyInBase") != null)
            {

                _bodyData.QtyInBase = Convert.ToDecimal(productsDataXEle.Attribute("QtyInBase").Value);
            }
            if (productsDataXEle.Attribute("MRP") != null)
            {
                _bodyData.MRP = Convert.ToDecimal(productsDataXEle.Attribute("MRP").Value);
            }
            if (productsDataXEle.Attribute("Rate") != null)
            {
                _bodyData.Rate = Convert.ToDecimal(productsDataXEle.Attribute("Rate").Value);
            }
            _bodyData.MRPAmount = _bodyData.Qty * _bodyData.MRP;
            if (productsDataXEle.Attribute("Gross") != null)
            {
                _bodyData.Gross = Convert.ToDecimal(productsDataXEle.Attribute("Gross").Value);
            }
            if (productsDataXEle.Attribute("DiscRate") != null)
            {
                _bodyData.DiscRate = Convert.ToDecimal(productsDataXEle.Attribute("DiscRate").Value);
            }
            if (productsDataXEle.Attribute("Disc") != null)
            {
                _bodyData.Disc = Convert.ToDecimal(productsDataXEle.Attribute("Disc").Value);
            }
            if (productsDataXEle.Attribute("GrossMinusDisc") != null)
            {

                _bodyData.GrossMinusDisc = Convert.ToDecimal(productsDataXEle.Attribute("GrossMinusDisc").Value);
            }
            if (productsDataXEle.Attribute("AssVal") != null)
            {
                _bodyData.AssVal = Convert.ToDecimal(productsDataXEle.Attribute("AssVal").Value);
            }
            if (productsDataXEle.Attribute("ServiceTaxRate") != null)
            {

                _bodyData.STRate = Convert.ToDecimal(productsDataXEle.Attribute("ServiceTaxRate").Value);
            }
            if (productsDataXEle.Attribute("ServiceTax") != null)
            {

                _bodyData.ST = Convert.ToDecimal(productsDataXEle.Attribute("ServiceTax").Value);
            }
            if (productsDataXEle.Attribute("EdCessRate") != null)
            {
                _bodyData.EdCessRate = Convert.ToDecimal(productsDataXEle.Attribute("EdCessRate").Value);
            }
            if (productsDataXEle.Attribute("EdCess") != null)
            {

                _bodyData.EdCess = Convert.ToDecimal(productsDataXEle.Attribute("EdCess").Value);
            }
            if (productsDataXEle.Attribute("SHEdCessRate") != null)
            {
                _bodyData.SHEdCessRate = Convert.ToDecimal(productsDataXEle.Attribute("SHEdCessRate").Value);
            }
            if (productsDataXEle.Attribute("SHEdCess") != null)
            {

                _bodyData.SHEdCess = Convert.ToDecimal(productsDataXEle.Attribute("SHEdCess").Value);
            }
            if (productsDataXEle.Attribute("VATRate") != null)
            {
                _bodyData.VATRate = Convert.ToDecimal(productsDataXEle.Attribute("VATRate").Value);
            }
            if (productsDataXEle.Attribute("VAT") != null)
            {
                _bodyData.VAT = Convert.ToDecimal(productsDataXEle.Attribute("VAT").Value);
            }
            if (productsDataXEle.Attribute("AddlDiscRate") != null)
            {
                // As in the three-argument overload, the rate is stored on the footer, so the last
                // row loaded decides its value.
                _footerData.ServiceChargeRate = Convert.ToDecimal(productsDataXEle.Attribute("AddlDiscRate").Value);
            }
            if (productsDataXEle.Attribute("AddlDisc") != null)
            {

                _bodyData.ServiceCharges = Convert.ToDecimal(productsDataXEle.Attribute("AddlDisc").Value);
            }
            if (productsDataXEle.Attribute("Net") != null)
            {
                _bodyData.Net = Convert.ToDecimal(productsDataXEle.Attribute("Net").Value);
            }
            if (productsDataXEle.Attribute("ExecutiveId") != null)
            {

                _bodyData.Executive = lh.GetCommonMstData(productsDataXEle.Attribute("ExecutiveId").Value);
            }
            if (productsDataXEle.Attribute("LineInfo") != null)
            {
                _bodyData.LineInfo = productsDataXEle.Attribute("LineInfo").Value;
            }
            // The row is appended at the end of the list, and no blank entry row is added after
            // it.
            _bodyDataSource.Add(_bodyData);
        }

        /// <summary>
        /// Resets the header and empties the rows completely. Unlike ClearBody, this leaves no
        /// blank entry row.
        /// </summary>
        public void ClearValues()
        {
            HeaderClearingProcess();
            _bodyDataSource.Clear();
        }

        /// <summary>
        /// Sets the date to the server date and nulls several header objects, so exporters that
        /// read them throw until they are set again.
        /// </summary>
        public void HeaderClearingProcess()
        {
            _headerData.Date = lh.GetServerDate();
            _headerData.Branch = null;
            _headerData.RoomType = null;
            _headerData.Name = string.Empty;
            _headerData.Location = null;
            _headerData.StorageBin = null;
            _headerData.PriceList = null;
            _headerData.Remarks = string.Empty;
            _headerData.Executive = null;
            // Empties the footer collection, but _footerData still refers to the same footer
            // object, so exporters keep reading its values.
            _footerDataSource.Clear();
        }
    }
}
