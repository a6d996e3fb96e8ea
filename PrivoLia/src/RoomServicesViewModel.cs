/*
 * Builds the state behind a hotel room-service voucher screen and turns it into XML for saving.
 * The constructor seeds header, footer and a one-row body grid, then loads master lists through
 * ListHelper. FillValuesOfTheTransactionForTheEditedVoucherNo reads a saved voucher back into that
 * state. The Get…XElement methods each emit one table fragment (header, room-service header and
 * body, products, collection, stock ledger, ledger, pending, summary, room collection) from the
 * same shared header, body and footer objects. The body grid keeps a trailing row that is not yet
 * filled. Most row serializers skip it, so the grid must never be left empty.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;

namespace PrivoLia
{
    /// <summary>
    /// View model shared by the header, body and summary data objects; each of them is built with a
    /// reference back to this instance, so they can read the master lists and the other parts.
    /// </summary>
    public class RoomServicesViewModel
    {
        /// <summary>
        /// Header values such as date, branch, room, accounts and remarks that every serializer
        /// reads; most master references on it must be non-null before any Get…XElement call.
        /// </summary>
        public RoomServicesHeaderData _headerData;
        public RoomServicesBodyData _summaryData;
        /// <summary>
        /// Grid rows. The last row is the entry row and is not written by the row-numbered
        /// serializers.
        /// </summary>
        public ObservableCollection<RoomServicesBodyData> _bodyDataSource;
        /// <summary>
        /// Single footer instance that holds totals, payments, service charge rate and roundoff; it
        /// is also the only item in _footerDataSource, so changes made here show in the bound
        /// collection.
        /// </summary>
        public RoomServicesSummaryData _footerData;
        public ObservableCollection<RoomServicesSummaryData> _footerDataSource;

        public List<HotelRoomTypesMstData> RoomTypeList;

        ListHelper lh;
        /// <summary>
        /// Written into every emitted element as MenuItemId.
        /// </summary>
        int _menuItemId;
        /// <summary>
        /// Voucher id written as TransId everywhere. HeaderFillingValues sets it to 0 when loaded
        /// data is to be saved as a new voucher.
        /// </summary>
        public long _transId;
        string _vs;
        long _userId;

        /// <summary>
        /// Order matters: _headerData must exist before SetRoundoffAccountByLoginUserSession, and
        /// lh must exist before AssignList. The constructor adds the first body row directly, so it
        /// gets no header Executive or ContraAccount defaults.
        /// </summary>
        public RoomServicesViewModel(int menuItemId, long transId, string vs, long userId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            _vs = vs;
            _userId = userId;

            _headerData = new RoomServicesHeaderData(this);
            _summaryData = new RoomServicesBodyData(this);

            _bodyDataSource = new ObservableCollection<RoomServicesBodyData>();
            _bodyDataSource.Add(new RoomServicesBodyData(this));

            _footerData = new RoomServicesSummaryData(this);
            _footerDataSource = new ObservableCollection<RoomServicesSummaryData>();
            _footerDataSource.Add(_footerData);

            SetRoundoffAccountByLoginUserSession();

            lh = new ListHelper();
            AssignList();
        }

        /// <summary>
        /// Picks the header roundoff account from the session's general settings: the configured
        /// sales roundoff account when DoNotPostToSaleAccount is 1, otherwise the header income
        /// account. From the constructor this runs before any header is loaded, so the else branch
        /// copies whatever IncomeAccount holds at that moment.
        /// </summary>
        public void SetRoundoffAccountByLoginUserSession()
        {
            var generalSettingsRoundoffSettingsData = LoginUserSession._getGeneralSettingsData;
            if (generalSettingsRoundoffSettingsData.DoNotPostToSaleAccount == 1)
                _headerData.RoundoffAccount = generalSettingsRoundoffSettingsData.SalesRoundoffAccount;
            else
                _headerData.RoundoffAccount = _headerData.IncomeAccount;
        }

        public List<PartyMstData> BranchList = new List<PartyMstData>();

        public List<CommonMstData> ColorList = new List<CommonMstData>();

        public List<CommonMstData> SizeList = new List<CommonMstData>();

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
        /// Lookup source for rooms when a voucher is loaded outside reprint mode; a room id can
        /// only be resolved if it is already in this list.
        /// </summary>
        public List<CommonMstData> _roomsList = new List<CommonMstData>();

        /// <summary>
        /// Like the other account lists, this is replaced by AssignList with at most the first 50
        /// entries that ListHelper returns for its type.
        /// </summary>
        public List<PartyMstData> CashAccountList = new List<PartyMstData>();

        public List<PartyMstData> CardAccountList = new List<PartyMstData>();

        /// <summary>
        /// Filled by appending one group at a time, unlike the lists above, which are replaced
        /// outright.
        /// </summary>
        public List<PartyMstData> CustomerAccountList = new List<PartyMstData>();

        public List<PartyMstData> IncomeAccountList = new List<PartyMstData>();

        public List<MstType> roundoffTypeList = new List<MstType>();

        /// <summary>
        /// Counter for PendingId in GetPendingBalanceDataXElement. It goes up by one on each call
        /// that emits a pending row, so a second call gives a different id.
        /// </summary>
        public long _pendingId = 0;
        /// <summary>
        /// Written as KeyValue in the room-service header and room collection elements.
        /// </summary>
        public long _roomCheckinTransId = 0;


        /// <summary>
        /// Loads master lists once from the constructor. Most lists are reassigned, but
        /// CustomerAccountList and IncomeAccountList are grown with AddRange, so a second call
        /// would duplicate their entries.
        /// </summary>
        void AssignList()
        {
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.Executive);
            ColorList = lh.GetCommonMstDataList(MstTypeId.Color);
            SizeList = lh.GetCommonMstDataList(MstTypeId.Size);
            LocationList = lh.GetCommonMstDataList(MstTypeId.Location);
            PriceList = lh.GetCommonMstDataList(MstTypeId.PriceList);
            // Products are limited to the top 50 that ListHelper returns, not the full catalogue.
            ProductList = lh.GetTop50ItemMstDataList(MstTypeId.Product_Service);
            StorageBinList = lh.GetCommonMstDataList(MstTypeId.StorageBin);
            TaxClassList = lh.GetCommonMstDataList(MstTypeId.TaxClass);

            CashAccountList = lh.GetTop50PartyMstDataList(MstTypeId.Cash);
            CardAccountList = lh.GetTop50PartyMstDataList(MstTypeId.CreditCard);
            AgentList = lh.GetCommonMstDataList(MstTypeId.Agent);
            TransporterList = lh.GetCommonMstDataList(MstTypeId.Transporter);
            VoucherTypeList = lh.GetCommonMstDataList(MstTypeId.VoucherType);

            // Starts empty; nothing here fills it.
            RoomTypeList = new List<HotelRoomTypesMstData>();

            UnitList = lh.GetCommonMstDataList(MstTypeId.Unit);

            // Gathers customer-side accounts from every party group listed in
            // PartiesGroupWithCashBankODAccounts, up to 50 per group, in group order.
            foreach (int group in new MstTypeGroup().PartiesGroupWithCashBankODAccounts)
            {
                var CustomerAccountGroupWiseList = lh.GetTop50PartyMstDataList(group);
                CustomerAccountList.AddRange(CustomerAccountGroupWiseList);
            }
            // Income accounts come from each group in IncomesAccountsGroup the same way; body rows
            // and the header resolve their contra and income accounts against this list.
            foreach (int group in new MstTypeGroup().IncomesAccountsGroup)
            {
                var IncomeAccountGroupWiseList = lh.GetTop50PartyMstDataList(group);
                IncomeAccountList.AddRange(IncomeAccountGroupWiseList);
            }
        }

        /// <summary>
        /// Expects root, then document elements, then table elements, and dispatches on each
        /// table's name. Tables are handled in document order. Header should come before Products,
        /// because the new entry row added after the products copies the header's Executive and
        /// IncomeAccount. Unknown table names are ignored.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode, bool reprintMode)
        {
            foreach (var DocumentElement in editedDataXEle.Elements())
            {
                foreach (var TableElement in DocumentElement.Elements())
                {
                    if (TableElement.Name.ToString() == "Header")
                    {
                        // Header values are only reloaded when clearing is requested; otherwise
                        // the current header stays.
                        if (requiredClear)
                        {
                            HeaderFillingValues(TableElement, editMode);
                        }
                    }
                    else if (TableElement.Name.ToString() == "RSHeader")
                    {
                        // Called for RSHeader tables; it only walks their child elements.
                        RSHeaderFillingProcess(TableElement, reprintMode);
                    }
                    else if (TableElement.Name.ToString() == "HotelRoomCollection")
                    {
                        RoomFillingProcess(TableElement, reprintMode);
                    }
                    else if (TableElement.Name.ToString() == "Products")
                    {
                        // Passing requiredClear on means a non-clearing load appends the saved
                        // rows to the rows already in the grid.
                        BodyFillingValues(TableElement, requiredClear, PendingType.None);
                        // Totals are recomputed right after the rows are replaced so the footer
                        // matches the grid.
                        UpdateFooterData();
                    }

                }
            }
        }

        /// <summary>
        /// Sets the header room from each child's RoomId; with several children, the last one wins.
        /// </summary>
        private void RoomFillingProcess(XElement XEle, bool reprintMode)
        {
            foreach (XElement RoomServicesData in XEle.Elements())
            {
                if (!reprintMode)
                {
                    // Outside reprint mode the room must be found in _roomsList. In reprint mode
                    // it is fetched directly by id, so rooms missing from that list can still be
                    // shown.
                    _headerData.Room = lh.GetCommonMstDataByGivenList(RoomServicesData.Attribute("RoomId").Value, _roomsList);
                }
                else
                {
                    _headerData.Room = lh.GetCommonMstData(RoomServicesData.Attribute("RoomId").Value);
                }

            }
        }

        private void RSHeaderFillingProcess(XElement XEle, bool reprintMode)
        {
            foreach (XElement RoomServicesData in XEle.Elements())
            {
                if (!reprintMode)
                {

                }
                else
                {

                }
                if (RoomServicesData.Attribute("CustomerName") != null)
                {

                }

            }
        }

        /// <summary>
        /// Copies one Header element into _headerData and resolves each id attribute to a master
        /// record. Every attribute read through .Value here except CostCentreId must be present, or
        /// a NullReferenceException is thrown.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement HeaderData in headerXEle.Elements())
            {
                // In edit mode the saved TransId and Date are kept so saving overwrites the
                // voucher. Otherwise the data is treated as a new voucher: id 0 and today's server
                // date.
                if (editMode)
                {
                    _transId = Convert.ToInt64(HeaderData.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(HeaderData.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = lh.GetServerDate();
                }

                //CostCentreId
                if (HeaderData.Attribute("CostCentreId") != null)
                    _headerData.IsComplimentary = Convert.ToInt32(HeaderData.Attribute("CostCentreId").Value);

                // Branch is resolved only against BranchList, so it is found only if that list
                // already holds the id.
                _headerData.Branch = lh.GetPartyMstDataByGivenList(HeaderData.Attribute("BranchId").Value, BranchList);
                _headerData.Executive = lh.GetCommonMstData(HeaderData.Attribute("ExecutiveId").Value);

                _headerData.Agent = lh.GetCommonMstData(HeaderData.Attribute("AgentId").Value);
                _headerData.VoucherType = lh.GetCommonMstData(HeaderData.Attribute("VoucherTypeId").Value);
                _headerData.StorageBin = lh.GetCommonMstData(HeaderData.Attribute("BinId").Value);
                _headerData.Transporter = lh.GetCommonMstData(HeaderData.Attribute("TransporterId").Value);
                _headerData.TaxClass = lh.GetCommonMstData(HeaderData.Attribute("TaxClassId").Value);
                _headerData.Location = lh.GetCommonMstData(HeaderData.Attribute("LocationId").Value);
                _headerData.PriceList = lh.GetCommonMstData(HeaderData.Attribute("PriceListId").Value);

                // ContraAccountId is the income account and AccountId is the customer account;
                // each is looked up only within its own list built in AssignList.
                _headerData.IncomeAccount = lh.GetPartyMstDataByGivenList(HeaderData.Attribute("ContraAccountId").Value, IncomeAccountList);
                _headerData.CustomerAccount = lh.GetPartyMstDataByGivenList(HeaderData.Attribute("AccountId").Value, CustomerAccountList);

                // OrderVNoId holds the Inclusive flag as an integer: "1" becomes 1 and then true,
                // "0" becomes false. GetHeaderDataXElement writes it back with Convert.ToInt32.
                _headerData.Inclusive = Convert.ToBoolean(Convert.ToInt32(HeaderData.Attribute("OrderVNoId").Value));
                _headerData.Remarks = HeaderData.Attribute("Remarks").Value;

            }
        }

        /// <summary>
        /// Rebuilds grid rows from ProductsData children. With ClearingRequired it starts from an
        /// empty grid. Otherwise it drops only the last row, which is the entry row, and keeps
        /// earlier rows. Either way it finishes by adding a fresh entry row. The non-clearing path
        /// needs at least one row, or RemoveAt(-1) throws.
        /// </summary>
        public void BodyFillingValues(XElement productsXEle, bool ClearingRequired, PendingType pendingType)
        {
            if (ClearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }

            foreach (var products in productsXEle.Elements())
            {
                // Other child element names are skipped.
                if (products.Name.ToString() == "ProductsData")
                {
                    RoomServicesBodyData product = new RoomServicesBodyData(this);

                    // Descriptive fields are copied from the product master record, so the product
                    // and each of its attribute objects (group, brand, category and the rest) must
                    // be non-null.
                    product.Product = lh.GetProductMstItemMstDataById(products.Attribute("ProductId").Value);
                    product.ImagePath = product.Product.ImagePath;
                    product.Description = product.Product.BaseData.Description;
                    product.ProductGroup = product.Product.BaseData.Group.Name;
                    product.ProductBrand = product.Product.AttributesData.Brand.Name;
                    product.ProductCategory = product.Product.AttributesData.Category.Name;
                    product.ProductSubCategory = product.Product.AttributesData.SubCategory.Name;
                    product.ProductType = product.Product.AttributesData.Type.Name;
                    product.ProductSubType = product.Product.AttributesData.SubType.Name;
                    product.ProductStyle = product.Product.AttributesData.Style.Name;
                    product.ProductVariant = product.Product.AttributesData.Variant.Name;
                    product.Color = lh.GetCommonMstData(products.Attribute("ColorId").Value);
                    product.Size = lh.GetCommonMstData(products.Attribute("SizeId").Value);
                    product.ContraAccount = lh.GetPartyMstDataByGivenList(products.Attribute("ContraAccountId").Value, IncomeAccountList);
                    product.Unit = lh.GetCommonMstData(products.Attribute("UnitId").Value);
                    product.CF = Convert.ToDecimal(products.Attribute("CF").Value);
                    product.Qty = Convert.ToDecimal(products.Attribute("Qty").Value);
                    product.QtyInBase = Convert.ToDecimal(products.Attribute("QtyInBase").Value);
                    product.MRP = Convert.ToDecimal(products.Attribute("MRP").Value);
                    product.Rate = Convert.ToDecimal(products.Attribute("Rate").Value);
                    // MRPAmount is recomputed rather than read: Qty 2 and MRP 150 give 300.
                    product.MRPAmount = product.Qty * product.MRP;
                    product.Gross = Convert.ToDecimal(products.Attribute("Gross").Value);
                    product.DiscRate = Convert.ToDecimal(products.Attribute("DiscRate").Value);
                    product.Disc = Convert.ToDecimal(products.Attribute("Disc").Value);
                    product.GrossMinusDisc = Convert.ToDecimal(products.Attribute("GrossMinusDisc").Value);
                    product.AssVal = Convert.ToDecimal(products.Attribute("AssVal").Value);
                    // Service tax and cess attributes are optional; when absent, the row keeps its
                    // default values for them.
                    if (products.Attribute("ServiceTaxRate") != null)
                    {
                        product.STRate = Convert.ToDecimal(products.Attribute("ServiceTaxRate").Value);
                    }
                    if (products.Attribute("PendingId") != null)
                    {
                        product.PendingId = Convert.ToInt64(products.Attribute("PendingId").Value);
                    }
                    if (products.Attribute("ServiceTax") != null)
                    {
                        product.ST = Convert.ToDecimal(products.Attribute("ServiceTax").Value);
                    }
                    if (products.Attribute("EdCessRate") != null)
                    {
                        product.EdCessRate = Convert.ToDecimal(products.Attribute("EdCessRate").Value);
                    }
                    if (products.Attribute("EdCess") != null)
                    {
                        product.EdCess = Convert.ToDecimal(products.Attribute("EdCess").Value);
                    }
                    if (products.Attribute("SHEdCessRate") != null)
                    {
                        product.SHEdCessRate = Convert.ToDecimal(products.Attribute("SHEdCessRate").Value);
                    }
                    if (products.Attribute("SHEdCess") != null)
                    {
                        product.SHEdCess = Convert.ToDecimal(products.Attribute("SHEdCess").Value);
                    }
                    product.VATRate = Convert.ToDecimal(products.Attribute("VATRate").Value);
                    // AddlDiscRate maps to the footer's shared service charge rate, so the last
                    // loaded row's rate is the one kept. AddlDisc maps to the row's own
                    // ServiceCharges.
                    _footerData.ServiceChargeRate = Convert.ToDecimal(products.Attribute("AddlDiscRate").Value);
                    product.ServiceCharges = Convert.ToDecimal(products.Attribute("AddlDisc").Value);
                    product.Net = Convert.ToDecimal(products.Attribute("Net").Value);
                    product.Executive = lh.GetCommonMstData(products.Attribute("ExecutiveId").Value);
                    product.LineInfo = products.Attribute("LineInfo").Value;

                    _bodyDataSource.Add(product);

                    _footerData.ServiceChargeRate = Convert.ToDecimal(products.Attribute("AddlDiscRate").Value);
                }
            }
            // Restores the trailing entry row, with header defaults, after the loaded rows.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Builds the Header table from _headerData. Branch, Location, CustomerAccount,
        /// IncomeAccount, VoucherType, Executive, PriceList, Agent, Transporter, TaxClass, Currency
        /// and StorageBin must all be set, since each is dereferenced for its id. Several
        /// attributes are written as fixed zero, empty-string or current-time values.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement XEleHeader = new XElement("Header");

            // Date is written from DateAsString, while DueDate, RefBillDate and LRDate take the
            // current time; CostCentreId and OrderVNoId mirror what HeaderFillingValues reads.
            XElement HeaderData = new XElement("HeaderData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("Date", _headerData.DateAsString),
                                                   new XAttribute("DueDate", DateTime.Now), new XAttribute("BranchId", _headerData.Branch.BaseData.Id), new XAttribute("LocationId", _headerData.Location.Id),
                                                   new XAttribute("AccountId", _headerData.CustomerAccount.BaseData.Id), new XAttribute("ContraAccountId", _headerData.IncomeAccount.BaseData.Id), new XAttribute("VATAccountId", 0), new XAttribute("RoundoffAccountId", 0),
                                                   new XAttribute("VoucherTypeId", _headerData.VoucherType.Id), new XAttribute("ExecutiveId", _headerData.Executive.Id), new XAttribute("DepartmentId", 0), new XAttribute("DivisionId", 0), new XAttribute("ProjectId", 0),
                                                   new XAttribute("ProfitCentreId", 0), new XAttribute("CostCentreId", _headerData.IsComplimentary), new XAttribute("WarehouseId", 0), new XAttribute("AreaId", 0), new XAttribute("BeatId", 0), new XAttribute("RouteId", 0),
                                                   new XAttribute("TaxTypeId", 0), new XAttribute("PriceListId", _headerData.PriceList.Id), new XAttribute("AgentId", _headerData.Agent.Id), new XAttribute("TransporterId", _headerData.Transporter.Id), new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                                                   new XAttribute("MRVNoId", 0), new XAttribute("RefBillNo", string.Empty), new XAttribute("RefBillDate", DateTime.Now), new XAttribute("LRNo", (char)32), new XAttribute("LRDate", DateTime.Now), new XAttribute("Remarks", _headerData.Remarks),
                                                   new XAttribute("CSTAccountId", 0), new XAttribute("TaxClassId", _headerData.TaxClass.Id), new XAttribute("ServiceTaxAccountId", 0), new XAttribute("BEDAccountId", 0), new XAttribute("EdCessAccountId", 0), new XAttribute("SHEdCessAccountId", 0), new XAttribute("Broker", string.Empty),
                                                   new XAttribute("Waybill", string.Empty), new XAttribute("Vehicle", string.Empty), new XAttribute("Driver", string.Empty), new XAttribute("CurrencyId", _headerData.Currency.Id), new XAttribute("ExchangeRateTypeId", 0), new XAttribute("ExchangeRate", 1),
                                                   new XAttribute("BinId", _headerData.StorageBin.Id), new XAttribute("BRSStatus", string.Empty), new XAttribute("BRSClearDate", LoginUserSession._defaultDate));

            XEleHeader.Add(HeaderData);
            return XEleHeader;
        }

        /// <summary>
        /// Room-service header element: the room id, the guest name as CustomerName, and the
        /// check-in transaction id as KeyValue. Room must be non-null.
        /// </summary>
        public XElement GetRoomServicesHeaderDataXElement()
        {
            XElement XEle = new XElement("RoomServicesHeader");

            XElement RoomServicesHeaderData = new XElement("RoomServicesHeaderData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId),
                                                           new XAttribute("RoomId", _headerData.Room.Id), new XAttribute("CustomerName", _headerData.Name), new XAttribute("KeyValue", _roomCheckinTransId));

            XEle.Add(RoomServicesHeaderData);
            return XEle;
        }

        /// <summary>
        /// Writes Service, Amount and LineInfo for each row except the last, numbering rows from 1.
        /// For a grid of 3 rows, RNo 1 and 2 are written.
        /// </summary>
        public XElement GetRoomServicesBodyDataXElement()
        {
            XElement XEle = new XElement("RoomServicesBody");
            int rNo = 0;

            foreach (RoomServicesBodyData products in _bodyDataSource)
            {
                // rNo counts the rows emitted so far. Once it reaches Count - 1 the loop adds
                // nothing more, which leaves out the trailing entry row.
                if (rNo < _bodyDataSource.Count - 1)
                {
                    rNo = rNo + 1;
                    XElement RoomServicesBodyData = new XElement("RoomServicesBodyData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("RNo", rNo),
                                                     new XAttribute("Service", products.Service), new XAttribute("Amount", products.Amount),
                                                     new XAttribute("LineInfo", products.LineInfo));

                    XEle.Add(RoomServicesBodyData);
                }
            }

            return XEle;
        }

        /// <summary>
        /// Same skip-the-last-row rule as the room-service body, but with the full product line.
        /// Each emitted row's RNo is also written back onto the row object, so later code can see
        /// the saved numbering.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            XElement XEle = new XElement("Products");
            int rNo = 0;

            foreach (RoomServicesBodyData products in _bodyDataSource)
            {
                if (rNo < _bodyDataSource.Count - 1)
                {
                    rNo = rNo + 1;
                    // This write-back is a side effect: calling this method changes the rows' RNo.
                    products.RNo = rNo;

                    // Every row gets the footer's shared ServiceChargeRate as AddlDiscRate and its
                    // own ServiceCharges as AddlDisc, the reverse of the mapping in
                    // BodyFillingValues. Product, ContraAccount, Unit, Location, Executive, Size
                    // and Color must be non-null on each emitted row.
                    XElement ProductsData = new XElement("ProductsData", new XAttribute("MenuItemId", _menuItemId), new XAttribute(("TransId"), _transId), new XAttribute("RNo", rNo), new XAttribute("PendingId", products.PendingId),
                                             new XAttribute("ProductId", products.Product.BaseData.Id), new XAttribute("ContraAccountId", products.ContraAccount.BaseData.Id), new XAttribute("UnitId", products.Unit.Id), new XAttribute("Qty", products.Qty), new XAttribute("CF", products.CF),
                                             new XAttribute("FreeUnitId", 0), new XAttribute("FreeCF", 0), new XAttribute("FreeQty", 0), new XAttribute("MRP", products.MRP), new XAttribute("MRPAmount", products.MRPAmount), new XAttribute("Rate", products.Rate), new XAttribute("Gross", products.Gross), new XAttribute("DiscRate", products.DiscRate),
                                             new XAttribute("Disc", products.Disc), new XAttribute("AddlDiscRate", _footerData.ServiceChargeRate), new XAttribute("AddlDisc", products.ServiceCharges), new XAttribute("GrossMinusDisc", products.GrossMinusDisc), new XAttribute("AssVal", products.AssVal),
                                             new XAttribute("ServiceTaxRate", products.STRate), new XAttribute("ServiceTax", products.ST),
                                             new XAttribute("BEDRate", 0.00), new XAttribute("BED", 0.00), new XAttribute("EdCessRate", products.EdCessRate), new XAttribute("EdCess", products.EdCess),
                                             new XAttribute("SHEdCessRate", products.SHEdCessRate), new XAttribute("SHEdCess", products.SHEdCess), new XAttribute("CSTRate", products.CSTRate), new XAttribute("CST", products.CST),
                                             new XAttribute("VATRate", products.VATRate), new XAttribute("VAT", products.VAT), new XAttribute("Net", products.Net), new XAttribute("LocationId", products.Location.Id), new XAttribute("WarehouseId", 0),
                                             new XAttribute("AgentId", 0), new XAttribute("TransporterId", 0), new XAttribute("ExecutiveId", products.Executive.Id), new XAttribute("DepartmentId", 0), new XAttribute("DivisionId", 0), new XAttribute("ProjectId", 0),
                                             new XAttribute("ProfitCentreId", 0), new XAttribute("CostCentreId", _headerData.IsComplimentary), new XAttribute("BinId", 0),
                                             new XAttribute("AreaId", 0), new XAttribute("BeatId", 0), new XAttribute("RouteId", 0), new XAttribute("LineInfo", products.LineInfo), new XAttribute("SizeId", products.Size.Id), new XAttribute("ColorId", products.Color.Id), new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                             new XAttribute("Narration1", string.Empty), new XAttribute("Narration2", string.Empty), new XAttribute("Narration3", string.Empty), new XAttribute("Narration4", string.Empty), new XAttribute("Narration5", string.Empty), new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")), new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")), new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")), new XAttribute("CustomsDutyRate", 0.00M), new XAttribute("CustomsDuty", 0.00M),
                                             new XAttribute("AddlDutyRate", 0.00M), new XAttribute("AddlDuty", 0.00M), new XAttribute("TypeId", 0), new XAttribute("SubTypeId", 0), new XAttribute("StyleId", 0), new XAttribute("VariantId", 0), new XAttribute("MarginRate", 0.00M), new XAttribute("SDiscRate", 0.00M), new XAttribute("RackId", 0),
                                             new XAttribute("StyleNo", string.Empty), new XAttribute("UPLUG", 0));

                    XEle.Add(ProductsData);
                }
            }

            return XEle;
        }

        /// <summary>
        /// Single collection row for the payments taken.
        /// </summary>
        public XElement GetCollectionDataXElement()
        {
            XElement XEle = new XElement("Collection");

            // Bill value is just cash plus card: 500 cash and 250 card give 750. The roundoff
            // fields here are written as zero.
            decimal BillValue = _footerData.Cash + _footerData.Card;

            // Cash and card accounts on the footer must be set. VATAccountId carries the customer
            // account id and LoyalityAccId carries the room id.
            XElement CollectionData = new XElement("CollectionData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("CashAccountId", _footerData.CashAccount.BaseData.Id),
                                            new XAttribute("CardAccountId", _footerData.CardAccount.BaseData.Id), new XAttribute("VATAccountId", _headerData.CustomerAccount.BaseData.Id), new XAttribute("RoundoffAccountId", 0), new XAttribute("Cash", _footerData.Cash),
                                            new XAttribute("Card", _footerData.Card), new XAttribute("Roundoff", 0.00), new XAttribute("AfterRoundoff", 0.00), new XAttribute("BillDiscount", 0), new XAttribute("BillValue", BillValue),
                                            new XAttribute("Refund", 0), new XAttribute("BillNo", string.Empty), new XAttribute("InstrumentNo", string.Empty), new XAttribute("InstrumentDetails", string.Empty), new XAttribute("Customer", _headerData.Name),
                                            new XAttribute("MobileNo", string.Empty), new XAttribute("Email", string.Empty), new XAttribute("DOB", string.Empty), new XAttribute("CreditVoucherAmount", 0.00M), new XAttribute("ExchangeAmount", 0.00M),
                                            new XAttribute("RedimValue", 0.00M), new XAttribute("LoyalityAccId", _headerData.Room.Id), new XAttribute("CouponAccId", 0), new XAttribute("CouponsAmount", 0));

            XEle.Add(CollectionData);
            return XEle;
        }

        /*************************                    STOCKLEDGER                   ****************************/

        public XElement GetStockLedgerDataXElementRowWiseForOutput()
        {
            // One stock ledger entry per emitted row, through VoucherDataHelper. It uses QtyInBase
            // and Gross with the header's date, branch, location and bin. The trailing row is
            // skipped the same way as in the products table.
            XElement XEle = new XElement("StockLedger");
            int rNo = 0;

            foreach (RoomServicesBodyData products in _bodyDataSource)
            {
                if (rNo < _bodyDataSource.Count - 1)
                {
                    rNo = rNo + 1;

                    XElement StockLedgerData = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rNo, _headerData.DateAsString, _headerData.Branch.BaseData.Id,
                                                        _headerData.Location.Id, products.Product.BaseData.Id, 0, 0, products.QtyInBase, products.Gross, products.Size.Id, products.Color.Id, _headerData.StorageBin.Id, 0);

                    XEle.Add(StockLedgerData);
                }
            }

            return XEle;
        }

        /****************************                          LEDGER                      ****************************/

        public XElement GetLedgerDataXElementRowWise()
        {
            // Walks every row, including the trailing one. It adds a ledger entry for each
            // non-zero amount: assessable value and service charges against the income account,
            // and each tax against the row's own tax account. A row whose amounts are all zero
            // adds nothing.
            XElement XEle = new XElement("Ledger");
            foreach (RoomServicesBodyData products in _bodyDataSource)
            {
                if (products.AssVal != 0)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(XEle, _menuItemId, _transId, 1, _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.CustomerAccount.BaseData.Id,
                                      _headerData.IncomeAccount.BaseData.Id, products.AssVal, 0.00M);
                }
                if (products.ServiceCharges != 0)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(XEle, _menuItemId, _transId, 1, _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.CustomerAccount.BaseData.Id,
                                      _headerData.IncomeAccount.BaseData.Id, products.ServiceCharges, 0.00M);
                }

                if (products.VAT != 0)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(XEle, _menuItemId, _transId, 1, _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.CustomerAccount.BaseData.Id,
                                      products.VATAccountId, products.VAT, 0.00M);
                }

                if (products.ST != 0)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(XEle, _menuItemId, _transId, 1, _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.CustomerAccount.BaseData.Id,
                                      products.STAccountId, products.ST, 0.00M);
                }

                if (products.SHEdCess != 0)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(XEle, _menuItemId, _transId, 1, _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.CustomerAccount.BaseData.Id,
                                      products.SHEdCessAccountId, products.SHEdCess, 0.00M);
                }

                if (products.EdCess != 0)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(XEle, _menuItemId, _transId, 1, _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.CustomerAccount.BaseData.Id,
                                      products.EdCessAccountId, products.EdCess, 0.00M);
                }
            }


            // A non-zero footer roundoff adds one more entry. Its account is chosen the same way
            // as in SetRoundoffAccountByLoginUserSession, but it reads the session settings again
            // instead of using _headerData.RoundoffAccount.
            if (_footerData.Roundoff != 0)
            {
                long roundoffAccountId = 0;
                var generalSettingsRoundoffSettingsData = LoginUserSession._getGeneralSettingsData;
                if (generalSettingsRoundoffSettingsData.DoNotPostToSaleAccount == 1)
                    roundoffAccountId = generalSettingsRoundoffSettingsData.SalesRoundoffAccount.BaseData.Id;
                else
                    roundoffAccountId = _headerData.IncomeAccount.BaseData.Id;

                decimal creditAmount = 0;
                decimal debitAmount = 0;

                // Negative roundoff is posted as a credit of its absolute value and positive
                // roundoff as a debit. For example, -0.40 gives credit 0.40 and debit 0, while
                // 0.25 gives debit 0.25.
                if (_footerData.Roundoff < 0)
                {
                    creditAmount = Math.Abs(_footerData.Roundoff);
                }
                else
                {
                    debitAmount = _footerData.Roundoff;
                }

                new VoucherDataHelper().AddLedgerDataXElement(XEle, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.CustomerAccount.BaseData.Id,
                                     roundoffAccountId, debitAmount, creditAmount);
            }

            return XEle;
        }

        /// <summary>
        /// Emits a pending balance row only when the customer account's master type is neither Cash
        /// nor CreditCard and the footer balance is non-zero; otherwise the Pending element is
        /// returned empty. It fetches the party record again by id to check the type.
        /// </summary>
        public XElement GetPendingBalanceDataXElement()
        {
            XElement XEle = new XElement("Pending");

            var partyMstData = lh.GetPartyMstData(_headerData.CustomerAccount.BaseData.Id);

            if (!partyMstData.BaseData.TypeId.Equals(Convert.ToInt32(MstTypeId.Cash)) && !partyMstData.BaseData.TypeId.Equals(Convert.ToInt32(MstTypeId.CreditCard)))
            {
                if (_footerData.Balance != 0)
                {
                    int TypeId = 0;

                    // A positive balance becomes a receipt pending against a sales invoice; a
                    // negative one becomes pending against a sales return. Zero never reaches
                    // here.
                    if (_footerData.Balance > 0)
                        TypeId = Convert.ToInt32(PendingType.ReceiptAgainstSalesInvoice);
                    else
                        TypeId = Convert.ToInt32(PendingType.ReceiptAgainstSalesReturn);

                    _pendingId = _pendingId + 1;
                    XElement PendingData = new XElement("PendingData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("PendingId", _pendingId), new XAttribute("RNo", 1),
                                                                                  new XAttribute("PendingTypeId", TypeId), new XAttribute("PendingBranchId", _headerData.Branch.BaseData.Id),
                                                                                  new XAttribute("PendingBaseId", _headerData.CustomerAccount.BaseData.Id), new XAttribute("PendingItemId", 0), new XAttribute("PendingValue", _footerData.Balance), new XAttribute("PendingToBranchId", 0));
                    XEle.Add(PendingData);
                }
            }

            return XEle;
        }

        /// <summary>
        /// Settles earlier pending entries for rows that carry a PendingId and a positive
        /// QtyInBase, using QtyInBase as the setoff value. rNo counts only the rows written, so
        /// numbering stays continuous when rows are skipped.
        /// </summary>
        public XElement GetPendingSetoffDataXElement()
        {
            XElement XEle = new XElement("PendingSetoff");
            int rNo = 0;
            foreach (RoomServicesBodyData products in _bodyDataSource)
            {
                if (products.PendingId > 0 && products.QtyInBase > 0)
                {
                    rNo = rNo + 1;
                    XElement PendingSetoffData = new XElement("PendingSetoffData", new XAttribute("PendingId", products.PendingId), new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("RNo", rNo), new XAttribute("PendingSetoffValue", products.QtyInBase));
                    XEle.Add(PendingSetoffData);
                }
            }
            return XEle;
        }

        /*******************************                           SUMMARY                 ****************************/

        public XElement GetSummaryDataXElement()
        {
            XElement XEle = new XElement("Summary");

            // Footer totals plus roundoff and bill value. AddlDisc is fixed at zero here, while
            // the service charge goes out as BillDisc with its rate as BillDiscRate. Balance is
            // always written as zero. RoundoffType must be non-null.
            XElement SummaryData = new XElement("SummaryData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("Qty", _footerData.Qty), new XAttribute("QtyInBase", _footerData.QtyInBase),
                                                                new XAttribute("Gross", _footerData.Gross), new XAttribute("Disc", _footerData.Disc), new XAttribute("AddlDisc", 0.00M), new XAttribute("GrossMinusDisc", _footerData.GrossMinusDisc),
                                                                new XAttribute("AssVal", _footerData.AssVal), new XAttribute("ServiceTax", _footerData.ST), new XAttribute("BED", 0.00M),
                                                                new XAttribute("EdCess", _footerData.EdCess), new XAttribute("SHEdCess", _footerData.SHEdCess), new XAttribute("CST", _footerData.CST), new XAttribute("VAT", _footerData.VAT), new XAttribute("AddlVAT", 0.00M),
                                                                new XAttribute("Net", _footerData.Net), new XAttribute("Charges", 0.00M), new XAttribute("Deductions", 0.00M), new XAttribute("RoundoffTypeId", _footerData.RoundoffType.Id), new XAttribute("Roundoff", _footerData.Roundoff),
                                                                new XAttribute("BillValue", _footerData.BillValue), new XAttribute("Adjusted", 0.00M), new XAttribute("Payment", 0.00M), new XAttribute("Balance", 0.00M), new XAttribute("BillDiscRate", _footerData.ServiceChargeRate), new XAttribute("BillDisc", _footerData.ServiceCharges), new XAttribute("TDS", 0.00M), new XAttribute("OtherCosts", 0.00M));


            XEle.Add(SummaryData);
            return XEle;
        }

        /// <summary>
        /// One room collection row (RNo 1) linking room, room type, guest name, bill value and
        /// check-in transaction; Status is written as 0. Room and RoomType must be non-null.
        /// </summary>
        public XElement GetRoomCollectionXElement()
        {
            XElement XEle = new XElement("RoomCollection",
                new XElement("RoomCollectionData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", 1),
                    new XAttribute("RoomId", _headerData.Room.Id),
                    new XAttribute("BillValue", _footerData.BillValue),
                    new XAttribute("Name", _headerData.Name),
                    new XAttribute("RoomTypeId", _headerData.RoomType.Id),
                    new XAttribute("KeyValue", _roomCheckinTransId),
                    new XAttribute("Status", 0)
                )

            );

            return XEle;
        }

        /// <summary>
        /// Appends an entry row that takes its Executive and ContraAccount defaults from the
        /// header, so the header should be filled before calling this.
        /// </summary>
        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            RoomServicesBodyData product = new RoomServicesBodyData(this);

            product.Executive = _headerData.Executive;
            product.ContraAccount = _headerData.IncomeAccount;

            _bodyDataSource.Add(product);
        }

        /// <summary>
        /// Leaves the grid with exactly one row, the fresh entry row, which keeps the one-row
        /// minimum that the serializers and BodyFillingValues rely on.
        /// </summary>
        public void ClearBody()
        {
            _bodyDataSource.Clear();
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Resets the header fields for a new entry without touching the grid rows or _transId.
        /// Room becomes null, so HeaderValidation fails until a room is picked again. The service
        /// charge and complimentary flag go back to their configured defaults.
        /// </summary>
        public void ClearingTextFields()
        {
            _headerData.Date = lh.GetServerDate();
            _headerData.Room = null;
            _headerData.RoomType = new CommonMstData();
            _headerData.Name = string.Empty;
            _headerData.Remarks = string.Empty;
            _headerData.CheckInDate = string.Empty;
            _headerData.CheckInTime = string.Empty;
            _footerData.ServiceChargeRate = _footerData.DefaultServiceChargeRate;
            _footerData.ServiceCharges = 0.00M;
            _headerData.IsComplimentary = _headerData.IsComplimentaryforConfiguration;
        }

        /// <summary>
        /// Recomputes footer totals by summing every grid row, including the trailing entry row, so
        /// that row adds to the totals if it holds values. Payment, balance and roundoff are not
        /// touched here.
        /// </summary>
        public void UpdateFooterData()
        {
            _footerData.Qty = _bodyDataSource.Sum(x => x.Qty);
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
        /// True only when the date string is non-empty, the branch has base data, a room is chosen,
        /// and both branch and room ids are positive. Branch itself must be non-null, since its
        /// BaseData is read first.
        /// </summary>
        public bool HeaderValidation()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch.BaseData != null && _headerData.Room != null)
            {
                if (_headerData.Branch.BaseData.Id > 0 && _headerData.Room.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks only that at least one grid row exists; it does not look at row contents.
        /// </summary>
        public bool BodyValidation()
        {
            if (_bodyDataSource.Count > 0)
            {
                return true;
            }
            return false;
        }
    }
}
