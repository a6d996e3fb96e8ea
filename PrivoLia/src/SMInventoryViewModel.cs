/*
 * Keeps the editable state of one stock voucher (a header, a grid of item rows and footer totals)
 * along with the lookup lists its screen offers, and turns that state into XML records for saving.
 * Rows arrive from scans through AddRMADatatoDataGridPV, or from saved XML through
 * FillValuesOfTheTransactionForTheEditedVoucherNo, which routes Header, Products and RoomCheckOut
 * blocks to the filling methods. Validation methods check the header and grid against the rules
 * the builders depend on. The builders emit Header, Products, StockLedger, StockValuation, Ledger,
 * VoucherDocuments and AccountingBarcodes elements for ordinary, opening-stock, packaging and
 * import vouchers. Several ledger and valuation builders read the RNo that a product builder wrote
 * onto the rows, and the voucher ledger reads the footer Net, so the product builder and
 * UpdateFooterData must run before them.
 */
using TalleTor.Constants;
using PrivoLia.TransactionsModel;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using TalleTor.DataModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json;




namespace PrivoLia
{
    /// <summary>
    /// View model behind one stock voucher screen. The grid in _bodyDataSource always ends with one
    /// blank row for entry, and most row-wise builders below rely on that by skipping the last row.
    /// </summary>
    public class SMInventoryViewModel
    {

        #region Declaration Part
        /// <summary>
        /// Header fields shared by every builder. Branch, Location, StorageBin, Currency,
        /// ExchangeRateType and the other lookups are read as .Id without null checks, so they must
        /// be set before any XML is built.
        /// </summary>
        public SMInventoryHeaderData _headerData;
        /// <summary>
        /// Grid rows. Outside packaging, the last item is the blank entry row. It is added by the
        /// constructor, ClearingProductsBodyValues, AddRMADatatoDataGridPV and BodyFillingValues.
        /// </summary>
        public ObservableCollection<SMInventoryBodyData> _bodyDataSource;

        /// <summary>
        /// Footer totals object. UpdateFooterData overwrites its Qty, CPValue, Net, PackagQty and
        /// FinalQty from the grid, and GetLedgerDataXElementRowWise reads its Net. The posted
        /// ledger amount is therefore only as current as the last UpdateFooterData call.
        /// FillingValuesForServer makes that call after each loaded Products block.
        /// </summary>
        public SMInventorySummaryData _summaryData;
        /// <summary>
        /// Holds the single _summaryData instance, so a footer grid can bind to the same totals
        /// that UpdateFooterData writes.
        /// </summary>
        public ObservableCollection<SMInventorySummaryData> _summaryDataSource;
        /// <summary>
        /// Party, agent and transporter lists start empty, and AssignDataToComboBoxItemsSourceList
        /// does not reload them. The header builders send AgentId and TransporterId as 0 whatever
        /// these lists hold.
        /// </summary>
        public List<CommonMstData> PartyList = new List<CommonMstData>();
        public List<CommonMstData> AgentList = new List<CommonMstData>();
        public List<CommonMstData> TransporterList = new List<CommonMstData>();
        
        /// <summary>
        /// The empty list created here is replaced during construction by another empty list from
        /// AssignDataToComboBoxItemsSourceList. For HeaderFillingValuesForPackaging to match a
        /// saved product against real entries, a caller must assign this list after the view model
        /// is constructed.
        /// </summary>
        public List<CommonMstData> ProductList = new List<CommonMstData>();

        public ObservableCollection<RMAData> _tempDataSource;
        /// <summary>
        /// Source of the three document paths and the photo strings that
        /// GetDocumentAttachmentsDataXElement turns into at most one VoucherDocumentsData record.
        /// The constructor creates a fresh instance.
        /// </summary>
        public DocumentAttachment _documentAttachmentsData;

        /// <summary>
        /// BranchList is not set by AssignDataToComboBoxItemsSourceList, so it stays null until
        /// assigned from outside. HeaderFillingValues still passes it to ValidateWithGivenIdAndList
        /// when a saved header is loaded.
        /// </summary>
        public List<CommonMstData> BranchList;
        /// <summary>
        /// Location, price list, voucher type, executive, unit, size and colour lists are replaced
        /// on each AssignDataToComboBoxItemsSourceList call. HeaderFillingValues fetches Location,
        /// PriceList, VoucherType and Executive by id without consulting these lists.
        /// </summary>
        public List<CommonMstData> LocationList;
        public List<CommonMstData> PriceListList;
        public List<CommonMstData> VoucherTypeList;
        public List<CommonMstData> ExecutiveList;
        public List<CommonMstData> UnitList;
        public List<CommonMstData> SizeList;
        public List<CommonMstData> ColorList;
        public ListHelper lh = new ListHelper();
        public List<CommonMstData> CurrencyList = new List<CommonMstData>();
        public List<CommonMstData> ExchangeRateTypeList = new List<CommonMstData>();
        /// <summary>
        /// HeaderFillingValues searches this list for the policy whose BaseData.Id equals the saved
        /// BEDAccountId. It starts empty and is not filled by AssignDataToComboBoxItemsSourceList,
        /// so until a caller assigns it, loading a header leaves BarcodePolicyData unchanged.
        /// </summary>
        public List<BarcodePolicyMstData> BarCodePolicyList = new List<BarcodePolicyMstData>();
        /// <summary>
        /// Cost centre, brand, category and sub-category lists are reloaded by
        /// AssignDataToComboBoxItemsSourceList, which replaces these initial empty lists.
        /// </summary>
        public List<CommonMstData> CostCentresList = new List<CommonMstData>();
        public List<CommonMstData> BrandList = new List<CommonMstData>();
        public List<CommonMstData> CategoryList = new List<CommonMstData>();
        public List<CommonMstData> SubCategoryList = new List<CommonMstData>();
        /// <summary>
        /// AccountList and ContraAccountList are passed to ValidateWithGivenIdAndList when a saved
        /// header's AccountId and ContraAccountId are loaded. Neither is filled in this class, so
        /// each holds whatever a caller assigned, or the initial empty list.
        /// </summary>
        public List<CommonMstData> AccountList = new List<CommonMstData>();
        public List<CommonMstData> ContraAccountList = new List<CommonMstData>();

        public List<CommonMstData> WSProductList = new List<CommonMstData>();

        public List<CommonMstData> ProductsList = new List<CommonMstData>();
        /// <summary>
        /// Loaded from master data with the other lookups. HeaderFillingValues sets StorageBin by
        /// id, and only when the saved header carries BinId.
        /// </summary>
        public List<CommonMstData> StorageBinList;
        public int _maxRNo = 0;
        public int _maxBarcodeRNo = 0;
        /// <summary>
        /// Set once by the constructor and written as MenuItemId on the header, product, ledger,
        /// valuation, attachment and barcode records built below.
        /// </summary>
        public int _menuItemId;
        /// <summary>
        /// Starts at 0. HeaderFillingValues sets it from the saved TransId in edit mode and back to
        /// 0 otherwise. The builders write it as TransId, so after a load in edit mode the next
        /// records carry the loaded id.
        /// </summary>
        public long _transId;
        private TrailVersionHelper tvH;
        public List<SMInventoryBodyData> beforeEditingList;
        public List<ExistedRMAsData> _existedRMASList;
        public AccountingPOSSearchPanelData _searchPanelData;
        public List<SMInventoryBodyData> _searchPanelList;//repetation and check with product ID list to avoid mistake of product repetation
        public List<SMInventoryBodyData> _accountingModifyDataList;//to update modifyquery data with serverid and localid 
        /// <summary>
        /// Used here to find a product's base unit when a scanned element names no unit with a
        /// positive id.
        /// </summary>
        private MasterPropertiesHelper _mph;
        #endregion

        #region Constructor

        /// <summary>
        /// Starts with exactly one blank grid row, so the "all rows but the last" rule holds from
        /// the first keystroke. The combo lists are loaded last, after every collection exists.
        /// </summary>
        public SMInventoryViewModel(int menuItemId)
        {
            // Stored first, because the builders read it later and nothing in this class changes
            // it afterwards.
            _menuItemId = menuItemId;
            tvH = new TrailVersionHelper();
            _mph = new MasterPropertiesHelper();
            _searchPanelData = new AccountingPOSSearchPanelData();
            _searchPanelList = new List<SMInventoryBodyData>();
            // The header and each row are constructed with a reference back to this view model.
            _headerData = new SMInventoryHeaderData(this);
            _bodyDataSource = new ObservableCollection<SMInventoryBodyData>();
            // This is the blank entry row. Validation and the row-wise builders expect it to be
            // the final item.
            _bodyDataSource.Add(new SMInventoryBodyData(this));
            _tempDataSource = new ObservableCollection<RMAData>();
            _documentAttachmentsData = new DocumentAttachment();
            beforeEditingList = new List<SMInventoryBodyData>();
            // The footer object is created before _summaryDataSource, so that the same instance
            // can be added to it below.
            _summaryData = new SMInventorySummaryData();
            _accountingModifyDataList = new List<SMInventoryBodyData>();
            _summaryDataSource = new ObservableCollection<SMInventorySummaryData>();
            // The footer source and _summaryData are the same object. Replacing _summaryData later
            // would leave the footer bound to the old instance.
            _summaryDataSource.Add(_summaryData);
            _existedRMASList = new List<ExistedRMAsData>();
            AssignDataToComboBoxItemsSourceList();
        }
        #endregion

        #region AssignDataToComboBoxItemsSourceList
        /// <summary>
        /// Reloads each lookup list from master data. ProductList is reset to empty rather than
        /// loaded, so HeaderFillingValuesForPackaging validates against whatever list was assigned
        /// to it after construction.
        /// </summary>
        private void AssignDataToComboBoxItemsSourceList()
        {

            // Each assignment swaps in a new list object instead of refilling the old one.
            // Anything still holding the previous reference keeps the previous contents.
            CurrencyList = lh.GetCommonMstDataList(MstTypeId.Currencies);
            ExchangeRateTypeList = lh.GetCommonMstDataList(MstTypeId.ExchangeRates);

            LocationList = lh.GetCommonMstDataList(MstTypeId.Locations);
            VoucherTypeList = lh.GetCommonMstDataList(MstTypeId.VoucherTypes);
            PriceListList = lh.GetCommonMstDataList(MstTypeId.PriceLists);
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.Executives);
            UnitList = lh.GetCommonMstDataList(MstTypeId.Units);
            SizeList = lh.GetCommonMstDataList(MstTypeId.Sizes);
            ColorList = lh.GetCommonMstDataList(MstTypeId.Colors);
            ProductList = new List<CommonMstData>();
            StorageBinList = lh.GetCommonMstDataList(MstTypeId.StorageBins);
            CostCentresList = lh.GetCommonMstDataList(MstTypeId.CostCenters);
            BrandList = lh.GetCommonMstDataList(MstTypeId.Brands);
            CategoryList = lh.GetCommonMstDataList(MstTypeId.Categories);
            SubCategoryList = lh.GetCommonMstDataList(MstTypeId.SubCategories);
        }
        #endregion


        #region GetMonthsList
        /// <summary>
        /// Builds one entry per Months value. Its Id is the numeric enum value, and its text is
        /// zero-padded to two digits, so 3 becomes "03" and 11 stays "11".
        /// </summary>
        public List<CommonMstData> GetMonthsList()
        {
            List<CommonMstData> monthsDataSource = new List<CommonMstData>();
            // Enum.GetValues returns the members sorted by their underlying values, so the list
            // runs in numeric order rather than declaration order.
            foreach (Months month in Enum.GetValues(typeof(Months)))
            {
                // Convert.ToInt32 on the enum member gives its underlying number. That number
                // becomes the Id and, after padding, the text. A member with value 7 gives Id 7
                // and text "07".
                int monthId = Convert.ToInt32(month);
                string monthText = Convert.ToString(monthId);
                // Only single-digit values are padded. A value of 100 or more would pass through
                // unchanged.
                if (monthText.Length == 1) monthText = "0" + monthText;
                CommonMstData data = new CommonMstData(monthId, monthText);
                monthsDataSource.Add(data);
            }
            return monthsDataSource;
        }
        #endregion

        #region GetYerasList
        /// <summary>
        /// Fixed, inclusive year range, giving nine entries from 2017 to 2025. Id and Name carry
        /// the same year.
        /// </summary>
        public List<CommonMstData> GetYerasList()
        {
            List<CommonMstData> YeardDataSource = new List<CommonMstData>();
            // The <= test includes the upper bound. Raising it to 2026 would give ten entries
            // instead of nine.
            for (int y = 2017; y <= 2025; y++)
            {
                // Unlike GetMonthsList, the entry is built with the parameterless constructor and
                // its fields are set afterwards. Name is the year as plain text, with no padding.
                CommonMstData data = new CommonMstData();
                data.Name = Convert.ToString(y);
                data.Id = y;
                YeardDataSource.Add(data);
            }
            return YeardDataSource;
        }
        #endregion

        #region UpdateFooterData

        /// <summary>
        /// Recomputes the footer from every grid row, including the trailing blank one. Call it
        /// after rows change and before GetLedgerDataXElementRowWise, which posts _summaryData.Net.
        /// </summary>
        public void UpdateFooterData()
        {
            // Each total is a plain sum over the collection at the moment of the call. For
            // example, rows with Qty 2 and 3 plus a blank row holding Qty 0 give a footer Qty of
            // 5. Nothing here reacts to a row edit on its own, so callers invoke this method after
            // changes.
            _summaryData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _summaryData.CPValue = _bodyDataSource.Sum(x => x.CPValue);
            // Net is summed from the rows' Net values, the same values
            // GetProductsDataXElementRowWise writes per row. While the footer is current, the
            // voucher ledger amount therefore equals the sum of the ordinary product records' Net.
            _summaryData.Net = _bodyDataSource.Sum(x => x.Net);
            // PackagQty and FinalQty are the row values that the opening-stock, packaging and
            // import-save product builders write into the EdCess and SHEdCess attributes.
            _summaryData.PackagQty = _bodyDataSource.Sum(x => x.PackagQty);
            _summaryData.FinalQty = _bodyDataSource.Sum(x => x.FinalQty);
        }
        #endregion




        #region AddRMADatatoDataGridPV

        /// <summary>
        /// Handles one scanned or looked-up item. It either raises Qty on a matching row or fills
        /// the current last row and appends a fresh blank row.
        /// </summary>
        public void AddRMADatatoDataGridPV(XElement xele)
        {
            // Every lookup and conversion below runs inside this try. A failure after data.Product
            // has been set, such as MRP text that cannot be converted, leaves the last row partly
            // filled with no new blank row appended. The error text is then shown instead of being
            // thrown to the caller.
            try
            {
                // The last row is the blank entry row, and it is the one filled when no existing
                // row matches. An empty grid makes this index -1 and throws, which the catch below
                // shows in an error message.
                SMInventoryBodyData data = _bodyDataSource[(_bodyDataSource.Count - 1)];

                // With a null last row nothing is changed, and SerialNo keeps its value.
                if (data != null)
                {
                    // Both start as fresh objects, so the Id checks below have something to read
                    // when the element lacks ProductId, UnitId or Unit.
                    CommonMstData product = new CommonMstData();
                    CommonMstData unit = new CommonMstData();
                    // The product is fetched using the ProductId attribute text.
                    if (xele.Attribute("ProductId") != null) product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                    if (xele.Attribute("UnitId") != null) unit = lh.GetCommonMstData(xele.Attribute("UnitId").Value);
                    // When both UnitId and Unit are present, the lookup by unit name wins because
                    // it runs second.
                    if (xele.Attribute("Unit") != null) unit = lh.GetCommonMstDataByMstName(xele.Attribute("Unit").Value);


                    // Only a product with a positive id is added or counted. Otherwise the grid is
                    // left untouched and SerialNo is not cleared, so the entered serial stays in
                    // the header.
                    if (product.Id > 0)
                    {
                        // With no usable unit in the element, the product's base unit is used.
                        // This keeps the row's unit aligned with the unit used for the duplicate
                        // match below.
                        if (unit.Id == 0)
                        {
                            // The product's BaseUnit replaces the unit. For example, ProductId 15
                            // with no Unit or UnitId attribute takes product 15's base unit. A
                            // later scan of the same barcode then matches this row through that
                            // same base unit.
                            MstBaseUnitData _mstBaseUnitData = _mph.GetMstBaseUnitDataByGivenId(product.Id);
                            unit = _mstBaseUnitData.BaseUnit;
                        }

                        // A row counts as the same item only when product, unit and barcode
                        // (LineInfo against the Barcode attribute, case-insensitive) all match.
                        // The Barcode attribute is read here without a null check.
                        List<SMInventoryBodyData> EAN = _bodyDataSource.Where(x => x.Product.Id.Equals(product.Id) && x.Unit.Id.Equals(unit.Id) && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower())).ToList();
                        // When several rows qualify, only the first match found is updated.
                        if (EAN != null && EAN.Count > 0)
                        {
                            // A repeat scan adds exactly one to the first matching row. No new row
                            // is created, and the blank last row stays blank.
                            EAN[0].Qty = EAN[0].Qty + 1;
                            // SerialNo is cleared on both paths so the next scan starts from an
                            // empty field.
                            _headerData.SerialNo = string.Empty;
                        }
                        else
                        {
                            // The row being filled is the blank row already in the grid, so it is
                            // changed in place rather than added again.
                            data.Product = product;
                            // A unit whose id is not positive is not assigned, and the row keeps
                            // its existing unit.
                            if (unit.Id > 0) data.Unit = unit;
                            // Only the presence of PQty matters. The row quantity is always set to
                            // 1, whatever the attribute holds.
                            if (xele.Attribute("PQty") != null) data.Qty = System.Convert.ToDecimal(1);
                            // The barcode stored in LineInfo is what the duplicate test above
                            // compares on the next scan. A second scan with the same barcode,
                            // product and unit therefore raises Qty on this row instead of filling
                            // another.
                            if (xele.Attribute("Barcode") != null) data.LineInfo = xele.Attribute("Barcode").Value;
                            if (xele.Attribute("MRP") != null)
                            {
                                // Convert.ToDecimal uses the current culture and throws on text it
                                // cannot parse. The catch below then shows the message.
                                data.MRP =
                                System.Convert.ToDecimal(xele.Attribute("MRP").Value);
                            }
                            if (xele.Attribute("ExpiryDate") != null)
                            {
                                // ExpiryDate is set only when the element supplies it. Otherwise
                                // the row keeps its constructed value.
                                data.ExpiryDate = System.Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);

                            }
                            // Appending after filling keeps the "last row is blank" rule that
                            // validation and the builders depend on.
                            AddNewRowToTheDataGridWithHeaderMstValues();
                            _headerData.SerialNo = string.Empty;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The message text comes from the exception. The method then returns normally, so
                // a caller cannot tell from the call itself whether the scan was applied.
                BrivaVio.DataLibCustomMessageBox messageBox = new BrivaVio.DataLibCustomMessageBox(BrivaVio.MessageType.Error, ex.Message);
                messageBox.ShowDialog();
            }
        }
        #endregion

        #region               AddNewRowToTheDataGridWithHeaderMstValues
        /// <summary>
        /// Appends one empty row. Every path that ends with the grid in entry mode goes through
        /// here.
        /// </summary>
        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {

            // The row is constructed with this view model and appended at the end. That is the
            // position the row-wise builders and validations treat as the blank entry row.
            SMInventoryBodyData bodyData = new SMInventoryBodyData(this);
            _bodyDataSource.Add(bodyData);
        }
        #endregion

        #region ClearingProductsBodyValues
        /// <summary>
        /// Resets the grid to the single blank row that a new voucher expects.
        /// </summary>
        public void ClearingProductsBodyValues()
        {
            // The footer is not recomputed here, so _summaryData keeps the old totals until
            // UpdateFooterData runs again.
            _bodyDataSource.Clear();
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
        #endregion

        #region ClearingTextFields
        /// <summary>
        /// Blanks the free-text and packaging header fields. Product becomes null, so
        /// DoHeaderTransactionValidationForPackaging and the packaging builders need a product
        /// assigned again before use.
        /// </summary>
        public void ClearingTextFields()
        {
            // Branch, Location, StorageBin, Currency and the other lookups are left as they are,
            // so the next voucher starts with the same header selections.
            _headerData.RefBillNo = string.Empty;
            _headerData.Broker = string.Empty;
            _headerData.Waybill = string.Empty;
            _headerData.Vehicle = string.Empty;
            _headerData.Driver = string.Empty;
            _headerData.Remarks = string.Empty;
            _headerData.VoucherSeries = string.Empty;
            // VoucherNo and Import are numeric fields, so they are reset to 0 rather than emptied.
            _headerData.VoucherNo = 0;
            _headerData.Import = 0;
            _headerData.Product = null;
            _headerData.Qty = decimal.Zero;
            _headerData.WastageQty = decimal.Zero;
            // ShortDescB is set to null, unlike the text fields above, which become empty strings.
            _headerData.ShortDescB = null;
        }
        #endregion

        #region DependencyDataBindingProcess
        /// <summary>
        /// Appends one more empty row to the grid.
        /// </summary>
        public void DependencyDataBindingProcess()
        {
            SMInventoryBodyData data = new SMInventoryBodyData(this);
            CommonMstData Executive = _headerData.Executive;
            // The new row is appended whatever the current last row holds. No check is made that
            // the grid already ends with a blank row.
            _bodyDataSource.Add(data);
        }
        #endregion

        #region DoHeaderTransactionValidation
        /// <summary>
        /// Header is valid only with a date string and positive Branch, Location and StorageBin
        /// ids. Account, ContraAccount, Currency and the other fields read by GetHeaderDataXElement
        /// are not checked here.
        /// </summary>
        public bool DoHeaderTransactionValidation()
        {
            // Each lookup is null-checked before its Id is read, so an unset Branch, Location or
            // StorageBin returns false instead of throwing. For example, a date, Branch 2 and
            // Location 5 with StorageBin Id 0 returns false.
            if (!string.IsNullOrEmpty(_headerData.DateAsString)
                && _headerData.Branch != null && _headerData.Branch.Id > 0
                && _headerData.Location != null && _headerData.Location.Id > 0
                && _headerData.StorageBin != null && _headerData.StorageBin.Id > 0)
            {

                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Same checks as DoHeaderTransactionValidation, plus a header product with a positive id
        /// and Qty &gt; 0. A null _headerData.Product fails the check.
        /// </summary>
        public bool DoHeaderTransactionValidationForPackageing()
        {
            // For example, with all header lookups set, product Id 12 and Qty 0 return false,
            // while the same header with Qty 1.5 returns true.
            if (!string.IsNullOrEmpty(_headerData.DateAsString)
                && _headerData.Branch != null && _headerData.Branch.Id > 0
                && _headerData.Location != null && _headerData.Location.Id > 0
                && _headerData.StorageBin != null && _headerData.StorageBin.Id > 0
                && _headerData.Product != null && _headerData.Product.Id > 0 && _headerData.Qty > decimal.Zero)
            {

                return true;
            }
            else
                return false;
        }
        #endregion

        #region DoBodyTransactionValidation
        /// <summary>
        /// Grid rule for ordinary vouchers. Every row before the last needs a product, Qty &gt; 0
        /// and a non-empty SKUCode. The last row must have neither a product nor a quantity.
        /// </summary>
        public bool DoBodyTransactionValidation()
        {
            // valid starts false and becomes true only when some row passes. Trace with rows A and
            // B filled and a blank third row: i=1 checks A, and i=2 checks B. At i=3 the
            // trailing-row branch finds the row empty and sets valid, so the result is true.
            bool valid = false;

            // With only one row, that row is the blank entry row. Neither branch below sets valid,
            // so the result is false, meaning there are no items to save.
            if (_bodyDataSource.Count > 0)
            {
                int i = 0;
                foreach (SMInventoryBodyData bodyData in _bodyDataSource)
                {
                    i++;
                    // i was already incremented, so this branch covers rows 1 to Count-1, that is,
                    // every row except the blank last one.
                    if (i < _bodyDataSource.Count)
                    {
                        // For example, a row with a product, Qty 0.5 and SKUCode "A1" passes. The
                        // same row with an empty SKUCode ends the check with false.
                        if (bodyData.Product.Id > 0 && bodyData.Qty > decimal.Zero && !string.IsNullOrEmpty(bodyData.SKUCode))
                        {
                            valid = true;
                        }
                        else
                        {
                            // The first incomplete data row fails the whole grid at once. Later
                            // rows are not inspected.
                            return false;
                        }
                    }

                    else if (_bodyDataSource.Count > 1 && i == _bodyDataSource.Count)
                    {
                        // The trailing row must be empty. A product or a quantity typed into it
                        // rejects the voucher rather than being saved silently, because the
                        // builders skip this row. The && binds tighter than ||, so a positive Qty
                        // alone is enough to fail.
                        if (bodyData.Product != null && bodyData.Product.Id > 0 || bodyData.Qty > decimal.Zero)
                        {
                            return false;
                        }
                        else
                        {
                            valid = true;
                        }
                    }
                }
            }
            // Reaching here means either every data row passed and the trailing row was empty, or
            // the grid held a single row and valid was never set.
            return valid;
        }

        /// <summary>
        /// To validate the grid for opening stock entry
        /// </summary>
        public bool DoBodyTransactionValidationForOpeningStock()
        {
            // Opening stock follows the same rule as DoBodyTransactionValidation but does not
            // require a SKUCode on data rows.
            bool valid = false;

            // A single row is the blank entry row, so the result stays false.
            if (_bodyDataSource.Count > 0)
            {
                // i is the 1-based position of the current row. Here it is incremented before the
                // test, whereas the builders test their counter first.
                int i = 0;
                foreach (SMInventoryBodyData bodyData in _bodyDataSource)
                {
                    i++;
                    if (i < _bodyDataSource.Count)
                    {
                        // For example, a row with a product and Qty 3 but no SKUCode passes here,
                        // while DoBodyTransactionValidation rejects the same row.
                        if (bodyData.Product.Id > 0 && bodyData.Qty > decimal.Zero)
                        {
                            valid = true;
                        }
                        else
                        {
                            return false;
                        }
                    }

                    else if (_bodyDataSource.Count > 1 && i == _bodyDataSource.Count)
                    {
                        // As in the ordinary check, the trailing row must stay empty because the
                        // opening-stock builders never emit it.
                        if (bodyData.Product != null && bodyData.Product.Id > 0 || bodyData.Qty > decimal.Zero)
                        {
                            return false;
                        }
                        else
                        {
                            valid = true;
                        }
                    }
                }
            }
            // Empty and single-row grids give false, as in the ordinary check.
            return valid;
        }

        /// <summary>
        /// Packaging grids have no blank trailing row. Every row, including the last, must carry a
        /// product with a positive id. Qty is not checked, but the packaging builders drop rows
        /// with Qty &lt;= 0.
        /// </summary>
        public bool DoBodyTransactionValidationForPackaging()
        {
            // valid becomes true on the first row that has a product, and stays true unless a
            // later row lacks one.
            bool valid = false;

            // An empty grid returns false.
            if (_bodyDataSource.Count > 0)
            {
                foreach (SMInventoryBodyData bodyData in _bodyDataSource)
                {
                    // For example, two rows with product ids 7 and 0 return false at the second
                    // row. Ids 7 and 9 return true even if one of those rows has Qty 0, which the
                    // packaging builders then leave out.
                    if (bodyData.Product.Id > 0)
                    {
                        valid = true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return valid;
        }
        #endregion

        #region BarcodeENcodeRepetationValidation
        /// <summary>
        /// Case-insensitive cross-check of barcodes across the grid. Returns false on the first
        /// conflict found.
        /// </summary>
        public bool BarcodeENcodeRepetationValidation()
        {
            // Each row in turn is taken as data and compared with every row, itself included. The
            // method returns true only after all rows pass all four checks.
            foreach (SMInventoryBodyData data in _bodyDataSource)
            {

                // An EAN must not equal any row's SKU, including the same row's own SKU.
                if (_bodyDataSource.Where(x => !string.IsNullOrEmpty(x.SKUCode) && !string.IsNullOrEmpty(data.EANCode) && x.SKUCode.ToLower().Equals(data.EANCode.ToLower())).ToList().Count > 0)
                {
                    // Reached when some row's SKU equals this row's EAN, ignoring case. For
                    // example, row 1 with SKU "ab12" and row 2 with EAN "AB12" fail here when row
                    // 2 is examined.
                    return false;
                }
                else if (_bodyDataSource.Where(x => !string.IsNullOrEmpty(x.EANCode) && x.EANCode.ToLower().Equals(data.SKUCode.ToLower())).ToList().Count > 0)
                {
                    // Reached when some row's EAN equals this row's SKU, ignoring case. This
                    // mirrors the previous test, and a row whose own EAN equals its own SKU also
                    // fails here.
                    return false;
                }
                else if (_bodyDataSource.Where(x => x.SKUCode.ToLower().Equals(data.SKUCode.ToLower()) && (x.Product.Id != data.Product.Id)).ToList().Count > 0)
                {
                    // Reached when another row has the same SKU, ignoring case, but a different
                    // product id. Two rows with the same SKU and the same product pass this test.
                    return false;
                }
                else if (_bodyDataSource.Where(x => !string.IsNullOrEmpty(x.EANCode) && x.EANCode.ToLower().Equals(data.EANCode.ToLower()) && (x.Product.Id != data.Product.Id || x.SKUCode.ToLower() != data.SKUCode.ToLower())).ToList().Count > 0)
                {
                    // Reached when another row has the same non-empty EAN but a different product
                    // or SKU. For example, rows (product 3, SKU "s1", EAN "e9") and (product 3,
                    // SKU "s2", EAN "E9") fail here.
                    return false;
                }
            }
            // True means no SKU/EAN collision was found across the grid.
            return true;
        }
        #endregion



        #region GetHeaderDataXElement
        /// <summary>
        /// Header record for an ordinary voucher. Attributes with no counterpart on this screen are
        /// sent as 0 or empty so the record always has the full attribute set.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            // The outer Header element wraps a single HeaderData child. HeaderFillingValues reads
            // the children of this wrapper when the voucher is loaded back.
            XElement headerData = new XElement("Header");
            // Date comes from DateAsString and DueDate from today's date as yyyy-MM-dd. LRDate
            // carries AsAtDateAsString, which HeaderFillingValues reads back into AsAtDate.
            // BEDAccountId carries the barcode policy id, and BinId the storage bin; on loading,
            // HeaderFillingValues restores each of these two only when its attribute is present.
            XElement data = new XElement("HeaderData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("Date", _headerData.DateAsString),
                    new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("BranchId", _headerData.Branch.Id),
                    new XAttribute("LocationId", _headerData.Location.Id),
                    new XAttribute("WarehouseId", 0),
                    new XAttribute("AccountId", _headerData.Account.Id),
                    new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                    new XAttribute("VATAccountId", 0),
                    new XAttribute("RoundoffAccountId", 0),
                    new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                    new XAttribute("ExecutiveId", _headerData.Executive.Id),
                    new XAttribute("DepartmentId", 0),
                    new XAttribute("DivisionId", 0),
                    new XAttribute("ProjectId", 0),
                    new XAttribute("ProfitCentreId", 0),
                    new XAttribute("CostCentreId", _headerData.CostCentre.Id),
                    new XAttribute("AreaId", 0),
                    new XAttribute("BeatId", 0),
                    new XAttribute("RouteId", 0),
                    new XAttribute("TaxTypeId", 0),
                    new XAttribute("PriceListId", _headerData.PriceList.Id),
                    new XAttribute("AgentId", 0),
                    new XAttribute("TransporterId", 0),
                    new XAttribute("OrderVNoId", 0),
                    new XAttribute("MRVNoId", 0),
                    new XAttribute("RefBillNo", _headerData.RefBillNo),
                    new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                    new XAttribute("LRNo", string.Empty),
                    new XAttribute("LRDate", _headerData.AsAtDateAsString),
                    new XAttribute("Remarks", _headerData.Remarks),
                    new XAttribute("CSTAccountId", 0),
                    new XAttribute("TaxClassId", 0),
                    new XAttribute("ServiceTaxAccountId", 0),
                    new XAttribute("BEDAccountId", _headerData.BarcodePolicyData.BaseData.Id),
                    new XAttribute("EdCessAccountId", 0),
                    new XAttribute("SHEdCessAccountId", 0),
                    new XAttribute("Broker", _headerData.Broker),
                    new XAttribute("Waybill", _headerData.Waybill),
                    new XAttribute("Vehicle", _headerData.Vehicle),
                    new XAttribute("Driver", _headerData.Driver),
                    new XAttribute("CurrencyId", _headerData.Currency.Id),
                    new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                    new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                    new XAttribute("BinId", _headerData.StorageBin.Id),
                    new XAttribute("BRSStatus", string.Empty),
                    new XAttribute("BRSClearDate", LoginUserSession._defaultDate));
            headerData.Add(data);

            return headerData;
        }
        #endregion


        #region GetPackagingHeaderXelelment
        /// <summary>
        /// Packaging header, sent under the RoomCheckOut element names.
        /// HeaderFillingValuesForPackaging reads the same attributes back, so both sides must
        /// change together.
        /// </summary>
        public XElement GetPackagingHeaderXelelment()
        {
            // The outer element is RoomCheckOut, which FillingValuesForServer routes to
            // HeaderFillingValuesForPackaging when a saved voucher is read.
            XElement headerData = new XElement("RoomCheckOut");
            // Only RoomId, TotalAmount and Balance carry voucher data. Name is empty, Advance,
            // Payment and ServiceAmount are zero, Grace is 0, and the three date fields use
            // LoginUserSession._defaultDate. For example, product 40, Qty 100 and wastage 3 give
            // RoomId 40, TotalAmount 100 and Balance 3.
            XElement data = new XElement("RoomCheckOutData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RoomId", _headerData.Product.Id),
                    new XAttribute("Name", string.Empty),
                    new XAttribute("CheckInDate", LoginUserSession._defaultDate),
                    new XAttribute("TotalAmount",_headerData.Qty),
                    new XAttribute("Advance", decimal.Zero),
                    new XAttribute("Payment", decimal.Zero),
                    new XAttribute("Balance", _headerData.WastageQty),
                    new XAttribute("CheckOutDate", LoginUserSession._defaultDate),
                    new XAttribute("CheckOutTime", LoginUserSession._defaultDate),
                    new XAttribute("ServiceAmount", decimal.Zero),
                     new XAttribute("Grace", 0));
            
            headerData.Add(data);

            return headerData;
        }

        #endregion

        #region GetProductsDataXElementRowWiseForOpeningStock
        /// <summary>
        /// Product rows for opening stock. The trailing blank row is skipped, and RNo is renumbered
        /// from 1 on each row as it is emitted.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForOS()
        {
            // Products wraps one ProductsData child per emitted row. With only the blank row in
            // the grid, it is returned with no children.
            XElement productData = new XElement("Products");

            int i = 0;

            foreach (SMInventoryBodyData data in _bodyDataSource)
            {
                // i counts emitted rows and is tested before it is incremented. With 4 grid rows,
                // rows 1 to 3 are emitted and the blank fourth is skipped. This relies on the
                // blank row being last.
                if (i < _bodyDataSource.Count - 1)
                {
                    i++;
                    // RNo is written back onto the row. The opening-stock ledger and valuation
                    // builders read data.RNo, so this method must run before them, or their row
                    // numbers will be stale.
                    data.RNo = i;
                    // Gross is Qty times BasicCost and MRPAmount is Qty times MRP, while
                    // GrossMinusDisc, AssVal and Net all carry CPValue. For example, Qty 4,
                    // BasicCost 2.50, MRP 5 and CPValue 9 give Gross 10.00, MRPAmount 20 and Net
                    // 9. LocationId is sent as 0, and BinId comes from the header. DueDate is a
                    // DateTime value, which XAttribute writes in XML date-time form, while Date2
                    // and Date3 are yyyy-MM-dd text.
                    XElement data1 = new XElement("ProductsData",
                           new XAttribute("MenuItemId", _menuItemId),
                           new XAttribute("TransId", _transId),
                           new XAttribute("RNo", data.RNo),
                           new XAttribute("PendingId", 0),
                           new XAttribute("ProductId", data.Product.Id),
                           new XAttribute("ContraAccountId", 0),
                           new XAttribute("UnitId", data.Unit.Id),
                           new XAttribute("Qty", data.Qty),
                           new XAttribute("CF", 1),
                           new XAttribute("FreeUnitId", 0),
                           new XAttribute("FreeQty", 0),
                           new XAttribute("FreeCF", 0),
                           new XAttribute("MRP", data.MRP),
                           new XAttribute("MRPAmount", data.Qty * data.MRP),
                           new XAttribute("Rate", data.BasicCost),
                           new XAttribute("Gross", data.Qty * data.BasicCost),
                           new XAttribute("DiscRate", data.DiscRate),
                           new XAttribute("Disc", 0),
                           new XAttribute("AddlDiscRate", data.Disc2Percentage),
                           new XAttribute("AddlDisc", 0),
                           new XAttribute("GrossMinusDisc", data.CPValue),
                           new XAttribute("AssVal", data.CPValue),
                           new XAttribute("ServiceTaxRate", 0),
                           new XAttribute("ServiceTax", 0),
                           new XAttribute("BEDRate", data.CostPrice),
                           new XAttribute("BED", 0),
                           new XAttribute("EdCessRate",  0),
                           new XAttribute("EdCess", data.PackagQty),
                           new XAttribute("SHEdCessRate", 0),
                           new XAttribute("SHEdCess", data.FinalQty),
                           new XAttribute("CSTRate", 0),
                           new XAttribute("CST", 0),
                           new XAttribute("VATRate", 0),
                           new XAttribute("VAT", 0),
                           new XAttribute("Net", data.CPValue),
                           new XAttribute("ExecutiveId", data.Executive.Id),
                           new XAttribute("DepartmentId", 0),
                           new XAttribute("DivisionId", 0),
                           new XAttribute("ProjectId", 0),
                           new XAttribute("ProfitCentreId", 0),
                           new XAttribute("CostCentreId", 0),
                           new XAttribute("BinId", _headerData.StorageBin.Id),
                           new XAttribute("WarehouseId", 0),
                           new XAttribute("AreaId", 0),
                           new XAttribute("BeatId", 0),
                           new XAttribute("RouteId", 0),
                           new XAttribute("LocationId", 0),
                           new XAttribute("AgentId", 0),
                           new XAttribute("TransporterId", 0),
                           new XAttribute("LineInfo", data.LineInfo),
                           new XAttribute("SizeId", 0),
                           new XAttribute("ColorId", 0),
                           new XAttribute("DueDate", DateTime.Now),
                           new XAttribute("Narration1", data.Narration),
                           new XAttribute("Narration2", data.EANCode),
                           new XAttribute("Narration3", data.PLUCode),
                           new XAttribute("Narration4", string.Empty),
                           new XAttribute("Narration5", string.Empty),
                           new XAttribute("Date1", data.ExpiryDateAsyyyyMMdd),
                           new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                           new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                           new XAttribute("CustomsDutyRate", data.SalesPrice),
                           new XAttribute("CustomsDuty", data.WSPrice),
                           new XAttribute("AddlDutyRate", data.Disc1Percentage),
                           new XAttribute("AddlDuty", decimal.Zero),
                           new XAttribute("TypeId", 0),
                           new XAttribute("SubTypeId", 0),
                           new XAttribute("StyleId", 0),
                           new XAttribute("VariantId", 0),
                           new XAttribute("MarginRate", decimal.Zero),
                           new XAttribute("SDiscRate", decimal.Zero),
                           new XAttribute("RackId", 0),
                           new XAttribute("StyleNo", string.Empty),
                           new XAttribute("UPLUG", 0));
                    productData.Add(data1);
                }
            }
            return productData;
        }
        #endregion

        #region GetProductsDataXElementRowWiseForPackaging

        /// <summary>
        /// Product rows for packaging input. There is no trailing-blank skip. Instead, rows without
        /// a product or with Qty &lt;= 0 are dropped, and RNo counts only the rows that are kept.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForPackaging()
        {
            // No trailing row is skipped here. The Product/Qty filter alone decides which rows are
            // emitted.
            XElement productData = new XElement("Products");

            int i = 0;

            foreach (SMInventoryBodyData data in _bodyDataSource)
            {
                // With rows A (valid), B (Qty 0) and C (valid), A gets RNo 1, C gets RNo 2, and B
                // keeps its old RNo. The packaging ledger and valuation apply the same filter and
                // read data.RNo, so this method must run first.
                if (data.Product.Id > 0 && data.Qty > decimal.Zero)
                {
                    i++;
                    data.RNo = i;
                    // The attribute set and mappings match GetProductsDataXElementRowWiseForOS.
                    // BodyFillingValues therefore restores packaging rows the same way, including
                    // PackagQty and FinalQty.
                    XElement data1 = new XElement("ProductsData",
                           new XAttribute("MenuItemId", _menuItemId),
                           new XAttribute("TransId", _transId),
                           new XAttribute("RNo", data.RNo),
                           new XAttribute("PendingId", 0),
                           new XAttribute("ProductId", data.Product.Id),
                           new XAttribute("ContraAccountId", 0),
                           new XAttribute("UnitId", data.Unit.Id),
                           new XAttribute("Qty", data.Qty),
                           new XAttribute("CF", 1),
                           new XAttribute("FreeUnitId", 0),
                           new XAttribute("FreeQty", 0),
                           new XAttribute("FreeCF", 0),
                           new XAttribute("MRP", data.MRP),
                           new XAttribute("MRPAmount", data.Qty * data.MRP),
                           new XAttribute("Rate", data.BasicCost),
                           new XAttribute("Gross", data.Qty * data.BasicCost),
                           new XAttribute("DiscRate", data.DiscRate),
                           new XAttribute("Disc", 0),
                           new XAttribute("AddlDiscRate", data.Disc2Percentage),
                           new XAttribute("AddlDisc", 0),
                           new XAttribute("GrossMinusDisc", data.CPValue),
                           new XAttribute("AssVal", data.CPValue),
                           new XAttribute("ServiceTaxRate", 0),
                           new XAttribute("ServiceTax", 0),
                           new XAttribute("BEDRate", data.CostPrice),
                           new XAttribute("BED", 0),
                           new XAttribute("EdCessRate", 0),
                           new XAttribute("EdCess", data.PackagQty),
                           new XAttribute("SHEdCessRate", 0),
                           new XAttribute("SHEdCess", data.FinalQty),
                           new XAttribute("CSTRate", 0),
                           new XAttribute("CST", 0),
                           new XAttribute("VATRate", 0),
                           new XAttribute("VAT", 0),
                           new XAttribute("Net", data.CPValue),
                           new XAttribute("ExecutiveId", data.Executive.Id),
                           new XAttribute("DepartmentId", 0),
                           new XAttribute("DivisionId", 0),
                           new XAttribute("ProjectId", 0),
                           new XAttribute("ProfitCentreId", 0),
                           new XAttribute("CostCentreId", 0),
                           new XAttribute("BinId", _headerData.StorageBin.Id),
                           new XAttribute("WarehouseId", 0),
                           new XAttribute("AreaId", 0),
                           new XAttribute("BeatId", 0),
                           new XAttribute("RouteId", 0),
                           new XAttribute("LocationId", 0),
                           new XAttribute("AgentId", 0),
                           new XAttribute("TransporterId", 0),
                           new XAttribute("LineInfo", data.LineInfo),
                           new XAttribute("SizeId", 0),
                           new XAttribute("ColorId", 0),
                           new XAttribute("DueDate", DateTime.Now),
                           new XAttribute("Narration1", data.Narration),
                           new XAttribute("Narration2", data.EANCode),
                           new XAttribute("Narration3", data.PLUCode),
                           new XAttribute("Narration4", string.Empty),
                           new XAttribute("Narration5", string.Empty),
                           new XAttribute("Date1", data.ExpiryDateAsyyyyMMdd),
                           new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                           new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                           new XAttribute("CustomsDutyRate", data.SalesPrice),
                           new XAttribute("CustomsDuty", data.WSPrice),
                           new XAttribute("AddlDutyRate", data.Disc1Percentage),
                           new XAttribute("AddlDuty", decimal.Zero),
                           new XAttribute("TypeId", 0),
                           new XAttribute("SubTypeId", 0),
                           new XAttribute("StyleId", 0),
                           new XAttribute("VariantId", 0),
                           new XAttribute("MarginRate", decimal.Zero),
                           new XAttribute("SDiscRate", decimal.Zero),
                           new XAttribute("RackId", 0),
                           new XAttribute("StyleNo", string.Empty),
                           new XAttribute("UPLUG", 0));
                    productData.Add(data1);
                }
            }
            // An empty Products element is returned when no row has both a product and a positive
            // Qty.
            return productData;
        }
        #endregion

        #region GetProductsDataXElementRowWise
        /// <summary>
        /// Product rows for the ordinary voucher. The trailing blank row is skipped, and RNo is the
        /// emitted-row counter.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            XElement productData = new XElement("Products");

            int i = 0;


            foreach (SMInventoryBodyData data in _bodyDataSource)
            {
                // The counter is tested before it is incremented, so out of Count rows exactly the
                // first Count-1 are emitted. With 3 rows, rows 1 and 2 are emitted and the third
                // is skipped.
                if (i < _bodyDataSource.Count - 1)
                {
                    i++;
                    // The row number is written back to the row and also used directly as the RNo
                    // attribute.
                    data.RNo = i;
                    // This record differs from the opening-stock one in several slots. DiscRate
                    // carries Disc1Percentage, Net carries the row's Net rather than CPValue,
                    // LocationId carries the header location and ExecutiveId is 0. BEDRate,
                    // EdCess, SHEdCess, Narration3 and AddlDutyRate are zero or empty. A voucher
                    // saved this way loads back through BodyFillingValues with CostPrice,
                    // PackagQty, FinalQty and Disc1Percentage at zero and with an empty PLUCode.
                    XElement data1 = new XElement("ProductsData",
                           new XAttribute("MenuItemId", _menuItemId),
                           new XAttribute("TransId", _transId),
                           new XAttribute("RNo", i),
                           new XAttribute("PendingId", 0),
                           new XAttribute("ProductId", data.Product.Id),
                           new XAttribute("ContraAccountId", 0),
                           new XAttribute("UnitId", data.Unit.Id),
                           new XAttribute("Qty", data.Qty),
                           new XAttribute("CF", 1),
                           new XAttribute("FreeUnitId", 0),
                           new XAttribute("FreeQty", 0),
                           new XAttribute("FreeCF", 0),
                           new XAttribute("MRP", data.MRP),
                           new XAttribute("MRPAmount", data.Qty * data.MRP),
                           new XAttribute("Rate", data.BasicCost),
                           new XAttribute("Gross", data.Qty * data.BasicCost),
                           new XAttribute("DiscRate", data.Disc1Percentage),
                           new XAttribute("Disc", 0),
                           new XAttribute("AddlDiscRate", data.Disc2Percentage),
                           new XAttribute("AddlDisc", 0),
                           new XAttribute("GrossMinusDisc", data.CPValue),
                           new XAttribute("AssVal", data.CPValue),
                           new XAttribute("ServiceTaxRate", 0),
                           new XAttribute("ServiceTax", 0),
                           new XAttribute("BEDRate", 0),
                           new XAttribute("BED", 0),
                           new XAttribute("EdCessRate", 0),
                           new XAttribute("EdCess", 0),
                           new XAttribute("SHEdCessRate", 0),
                           new XAttribute("SHEdCess", 0),
                           new XAttribute("CSTRate", 0),
                           new XAttribute("CST", 0),
                           new XAttribute("VATRate", 0),
                           new XAttribute("VAT", 0),
                           new XAttribute("Net", data.Net),
                           new XAttribute("ExecutiveId", 0),
                           new XAttribute("DepartmentId", 0),
                           new XAttribute("DivisionId", 0),
                           new XAttribute("ProjectId", 0),
                           new XAttribute("ProfitCentreId", 0),
                           new XAttribute("CostCentreId", 0),
                           new XAttribute("BinId", _headerData.StorageBin.Id),
                           new XAttribute("WarehouseId", 0),
                           new XAttribute("AreaId", 0),
                           new XAttribute("BeatId", 0),
                           new XAttribute("RouteId", 0),
                           new XAttribute("LocationId", _headerData.Location.Id),
                           new XAttribute("AgentId", 0),
                           new XAttribute("TransporterId", 0),
                           new XAttribute("LineInfo", data.LineInfo),
                           new XAttribute("SizeId", 0),
                           new XAttribute("ColorId", 0),
                           new XAttribute("DueDate", DateTime.Now),
                           new XAttribute("Narration1", data.Narration),
                           new XAttribute("Narration2", data.EANCode),
                           new XAttribute("Narration3", string.Empty),
                           new XAttribute("Narration4", string.Empty),
                           new XAttribute("Narration5", string.Empty),
                           new XAttribute("Date1", data.ExpiryDateAsyyyyMMdd),
                           new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                           new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                           new XAttribute("CustomsDutyRate", data.SalesPrice),
                           new XAttribute("CustomsDuty", data.WSPrice),
                           new XAttribute("AddlDutyRate", decimal.Zero),
                           new XAttribute("AddlDuty", decimal.Zero),
                           new XAttribute("TypeId", 0),
                           new XAttribute("SubTypeId", 0),
                           new XAttribute("StyleId", 0),
                           new XAttribute("VariantId", 0),
                           new XAttribute("MarginRate", decimal.Zero),
                           new XAttribute("SDiscRate", decimal.Zero),
                           new XAttribute("RackId", 0),
                           new XAttribute("StyleNo", string.Empty),
                           new XAttribute("UPLUG", 0));
                    productData.Add(data1);
                }
            }



            return productData;
        }
        #endregion


        #region GetStockValuationDataXElementRowWiseForInputForPackaging
        /// <summary>
        /// Stock valuation inward entries for packaging input. It uses the same filter as
        /// GetProductsDataXElementRowWiseForPackaging and takes RNo from the row, so that method
        /// must have numbered the rows first.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForInputForPackaging()
        {
            XElement StockValuation = new XElement("StockValuation");
            int i = 0;
            foreach (SMInventoryBodyData data in _bodyDataSource)
            {
                // This uses the same Product/Qty filter as the packaging product builder, which
                // keeps the set and order of entries the same. Each entry's data.RNo then matches
                // one emitted product record.
                if (data.Product.Id > 0 && data.Qty > decimal.Zero)
                {
                    i++;
                    VoucherDataHelper _vdh = new VoucherDataHelper();
                    // The amount appears twice: once as entered, and once converted by the header
                    // rate. For example, CPValue 100 at ExchangeRate 3.75 gives 375. The three
                    // outward values are zero.
                    XElement Query = _vdh.GetStockValuationDataXElement(_menuItemId,
                                                                _transId,
                                                                data.RNo,
                                                                _headerData.AsAtDateAsString,
                                                               _headerData.StorageBin.Id,
                                                                data.Product.Id,
                                                                     data.Qty,
                                                                     data.CPValue,
                                                                 data.CPValue * _headerData.ExchangeRate,
                                                                decimal.Zero,
                                                                decimal.Zero,
                                                                decimal.Zero,
                                                                    _headerData.Currency.Id,
                                                                 _headerData.ExchangeRate,0);

                    StockValuation.Add(Query);
                }
            }
            return StockValuation;


        }
        #endregion


        #region GetStockLedgerDataXElementRowWiseForOutPutForPackaging
        /// <summary>
        /// Single stock-ledger output line for the packaged header product. It is numbered 1 and
        /// empty when the header product or quantity is missing.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForOutPutForPackaging()
        {
            XElement BankPaymentStockLedger = new XElement("StockLedger");
            // For example, header product 40 with Qty 10 gives one line numbered 1, with 10 in the
            // outgoing quantity slot. With Qty 0, the StockLedger element is returned with no
            // children.
            if (_headerData.Product.Id > 0 && _headerData.Qty > decimal.Zero)
            {
                VoucherDataHelper _vdh = new VoucherDataHelper();
                // Quantity goes in the third decimal slot, which the output-side builders also use
                // for outgoing stock. The input builders use the first slot. No value is passed.
                XElement Query = _vdh.GetStockLedgerDataXElement(_menuItemId,
                                                            _transId,
                                                            1,
                                                            _headerData.AsAtDateAsString,
                                                            _headerData.Branch.Id,
                                                            _headerData.Location.Id,
                                                            _headerData.Product.Id,
                                                         decimal.Zero,
                                                        decimal.Zero,
                                                        _headerData.Qty,
                                                         decimal.Zero,
                                                         0,
                                                            0,
                                                            _headerData.StorageBin.Id,
                                                         0,
                                                            string.Empty,0);
                BankPaymentStockLedger.Add(Query);
            }
            return BankPaymentStockLedger;

        }
        #endregion



        #region GetStockLedgerDataXElementRowWiseForInputForOS
        /// <summary>
        /// Opening-stock ledger rows with quantity only. Unlike the parameterless overload, it
        /// passes zero instead of CPValue. editMode is not read.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInputForOS(bool editMode)
        {
            XElement BankPaymentStockLedger = new XElement("StockLedger");
            // i only counts rows already passed. It is not written into the record, which uses
            // data.RNo instead.
            int i = 0;
            foreach (SMInventoryBodyData data in _bodyDataSource)
            {
                // Skips the trailing blank row. RNo comes from the row, so the product builder
                // must have numbered it.
                if (i < _bodyDataSource.Count - 1)
                {
                    i++;
                    VoucherDataHelper _vdh = new VoucherDataHelper();
                    // Branch, Location and StorageBin come from the header, and the date is
                    // AsAtDateAsString. For example, Qty 5 and CPValue 150 put 5 and 0 in the
                    // first two decimal slots, where the parameterless overload puts 5 and 150.
                    XElement Query = _vdh.GetStockLedgerDataXElement(_menuItemId,
                                                                _transId,
                                                                data.RNo,
                                                                _headerData.AsAtDateAsString,
                                                                _headerData.Branch.Id,
                                                                _headerData.Location.Id,
                                                                data.Product.Id,
                                                                        data.Qty,
                                                                        decimal.Zero,
                                                                       decimal.Zero,
                                                                        decimal.Zero,
                                                                       0,
                                                                        0,
                                                                      _headerData.StorageBin.Id,
                                                                        0,
                                                                        string.Empty,0);
                    BankPaymentStockLedger.Add(Query);
                }
            }
            return BankPaymentStockLedger;

        }

        /// <summary>
        /// Opening-stock ledger rows with quantity and CPValue in the inward slots. The trailing
        /// blank row is skipped.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInputForOS()
        {
            XElement BankPaymentStockLedger = new XElement("StockLedger");
            int i = 0;
            foreach (SMInventoryBodyData data in _bodyDataSource)
            {
                if (i < _bodyDataSource.Count - 1)
                {
                    i++;
                    VoucherDataHelper _vdh = new VoucherDataHelper();
                    // CPValue fills the second inward slot next to Qty, and the outgoing slots are
                    // zero. This matches the packaging-input and both import ledger builders.
                    XElement Query = _vdh.GetStockLedgerDataXElement(_menuItemId,
                                                                _transId,
                                                                data.RNo,
                                                                _headerData.AsAtDateAsString,
                                                                _headerData.Branch.Id,
                                                                _headerData.Location.Id,
                                                                data.Product.Id,
                                                                        data.Qty,
                                                                        data.CPValue,
                                                                       decimal.Zero,
                                                                        decimal.Zero,
                                                                       0,
                                                                        0,
                                                                      _headerData.StorageBin.Id,
                                                                        0,
                                                                        string.Empty,0);
                    BankPaymentStockLedger.Add(Query);
                }
            }
            return BankPaymentStockLedger;

        }
        #endregion


        #region GetStockValuationDataXElementRowWiseForInputForOS
        /// <summary>
        /// Opening-stock valuation rows. The trailing blank row is skipped, RNo comes from the row,
        /// and the base amount is CPValue times ExchangeRate.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForInputForOS()
        {
            XElement StockValuation = new XElement("StockValuation");
            int i = 0;
            foreach (SMInventoryBodyData data in _bodyDataSource)
            {
                if (i < _bodyDataSource.Count - 1)
                {
                    i++;
                    VoucherDataHelper _vdh = new VoucherDataHelper();
                    // For example, Qty 5, CPValue 250 and ExchangeRate 1 give 250 in both amount
                    // slots. With ExchangeRate 0 the converted amount becomes 0 while CPValue
                    // stays 250. The header Currency and ExchangeRate are also passed as separate
                    // arguments.
                    XElement Query = _vdh.GetStockValuationDataXElement(_menuItemId,
                                                                _transId,
                                                                data.RNo,
                                                                _headerData.AsAtDateAsString,
                                                               _headerData.StorageBin.Id,
                                                                data.Product.Id,
                                                                     data.Qty,
                                                                     data.CPValue,
                                                                 data.CPValue * _headerData.ExchangeRate,
                                                                decimal.Zero,
                                                                decimal.Zero,
                                                                decimal.Zero,
                                                                    _headerData.Currency.Id,
                                                                 _headerData.ExchangeRate,0);

                    StockValuation.Add(Query);
                }
            }
            return StockValuation;


        }
        #endregion



        #region GetStockLedgerDataXElementRowWiseForInputForPackaging
        /// <summary>
        /// Packaging input ledger rows. It uses the same Product/Qty filter as the packaging
        /// product builder, so the RNo values line up with the product rows.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInputForPackaging()
        {
            XElement BankPaymentStockLedger = new XElement("StockLedger");
            int i = 0;
            foreach (SMInventoryBodyData data in _bodyDataSource)
            {
                // Rows skipped here are the same ones the packaging product builder skipped, so
                // the ledger entries and product records cover the same rows.
                if (data.Product.Id > 0 && data.Qty > decimal.Zero)
                {
                    i++;
                    VoucherDataHelper _vdh = new VoucherDataHelper();
                    // Quantity and CPValue go in the inward slots, and the date is
                    // AsAtDateAsString. That is the same date the packaging output line for the
                    // header product uses.
                    XElement Query = _vdh.GetStockLedgerDataXElement(_menuItemId,
                                                                _transId,
                                                                data.RNo,
                                                                _headerData.AsAtDateAsString,
                                                                _headerData.Branch.Id,
                                                                _headerData.Location.Id,
                                                                data.Product.Id,
                                                                        data.Qty,
                                                                        data.CPValue,
                                                                       decimal.Zero,
                                                                        decimal.Zero,
                                                                       0,
                                                                        0,
                                                                      _headerData.StorageBin.Id,
                                                                        0,
                                                                        string.Empty,0);
                    BankPaymentStockLedger.Add(Query);
                }
            }
            return BankPaymentStockLedger;

        }
        #endregion


        #region GetStockLedgerDataXElementRowWiseForOutput
        /// <summary>
        /// Output stock-ledger rows. Quantity and value sit in the outgoing slots, and the row
        /// number is the local counter, not data.RNo.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForOutput()
        {
            XElement StockLedger = new XElement("StockLedger");
            int i = 0;

            foreach (SMInventoryBodyData data in _bodyDataSource)
            {
                if (i < _bodyDataSource.Count - 1)
                {
                    i++;
                    VoucherDataHelper _vdh = new VoucherDataHelper();
                    // Unlike the other ledger builders, this one dates the lines with DateAsString
                    // instead of AsAtDateAsString. It numbers them with i, so it does not depend
                    // on a product builder having set data.RNo. For example, Qty 2 and CPValue 60
                    // go into the third and fourth decimal slots, the outgoing ones.
                    XElement Query = _vdh.GetStockLedgerDataXElement(_menuItemId,
                                                                _transId,
                                                                i,
                                                                _headerData.DateAsString,
                                                                _headerData.Branch.Id,
                                                                _headerData.Location.Id,
                                                                data.Product.Id,
                                                                decimal.Zero,
                                                                decimal.Zero,
                                                                data.Qty,
                                                                data.CPValue,
                                                                0,
                                                                0,
                                                                _headerData.StorageBin.Id,
                                                                0,
                                                                string.Empty,0);
                    StockLedger.Add(Query);
                }
            }
            return StockLedger;

        }
        #endregion

        #region GetStockValuationDataXElementRowWiseForOutput
        /// <summary>
        /// Output valuation rows. The inward slots are zero, and quantity, value and converted
        /// value (CPValue x ExchangeRate) fill the outward slots.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForOutput()
        {
            XElement StockValuation = new XElement("StockValuation");
            int i = 0;
            foreach (SMInventoryBodyData data in _bodyDataSource)
            {
                if (i < _bodyDataSource.Count - 1)
                {
                    i++;
                    VoucherDataHelper _vdh = new VoucherDataHelper();
                    // Row numbers come from i, as in the output ledger, so the two sets of numbers
                    // line up. The date here, however, is AsAtDateAsString rather than the
                    // DateAsString the output ledger uses. For example, CPValue 60 at ExchangeRate
                    // 2 gives 120 in the converted outgoing slot.
                    XElement Query = _vdh.GetStockValuationDataXElement(_menuItemId,
                                                                _transId,
                                                                i,
                                                                _headerData.AsAtDateAsString,
                                                                _headerData.StorageBin.Id,
                                                                data.Product.Id,
                                                                     decimal.Zero,
                                                                 decimal.Zero,
                                                                 decimal.Zero,
                                                                 data.Qty,
                                                                 data.CPValue,
                                                                 data.CPValue * _headerData.ExchangeRate,
                                                                    _headerData.Currency.Id,
                                                                 _headerData.ExchangeRate,0);

                    StockValuation.Add(Query);
                }
            }
            return StockValuation;

        }
        #endregion

        #region GetLedgerDataXElementRowWise
        /// <summary>
        /// One ledger line for the whole voucher, numbered 1, between ContraAccount and Account.
        /// The amount is the footer Net, so UpdateFooterData must have run. Account and
        /// ContraAccount must be set.
        /// </summary>
        public XElement GetLedgerDataXElementRowWise()
        {
            XElement pdcPaymentLedger = new XElement("Ledger");


            VoucherDataHelper _vdh = new VoucherDataHelper();
            // Net is passed twice, once in the first amount slot and again in the second-to-last
            // slot, with zeros after each and Remarks between them. For example, rows with Net 120
            // and 80 and a blank row with Net 0 give a footer Net of 200, so one line of 200 is
            // posted.
            _vdh.AddLedgerDataXElement(pdcPaymentLedger, _menuItemId, _transId,
                                        1,
                                        _headerData.AsAtDateAsString,
                                        _headerData.Branch.Id,
                                        _headerData.ContraAccount.Id,
                                        _headerData.Account.Id,
                                        _summaryData.Net,
                                        decimal.Zero,
                                        _headerData.Remarks,
                                        0,
                                        _summaryData.Net,decimal.Zero);

            return pdcPaymentLedger;

        }
        #endregion
        #region GetDocumentAttachmentsDataXElement
        /// <summary>
        /// Writes at most one attachment record. Nothing is emitted when all three paths are empty.
        /// </summary>
        public XElement GetDocumentAttachmentsDataXElement()
        {
            // The wrapper is returned in both cases. Only its child depends on the paths.
            XElement salesOrderDocumentAttachment = new XElement("VoucherDocuments");
            // The condition reads as: path 1 or path 2 is set, or path 3 is set. Any single
            // non-empty path is enough.
            if (!(string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath1)
                && string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath2))
                || !string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath3))
            {
                // Stored paths are made relative to the application folder by cutting off its
                // length. For example, base "C:\App\" (7 characters) and "C:\App\Docs\a.pdf" give
                // "Docs\a.pdf". A path shorter than the base throws.
                string rootPath = System.AppDomain.CurrentDomain.BaseDirectory;
                // Each path is trimmed on its own, and a path left empty stays an empty string in
                // the record. DocumentPath1 and DocumentPath3 can therefore be set while
                // DocumentPath2 is empty.
                string DocumentPath1 = string.Empty;
                if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath1))
                {
                    DocumentPath1 = _documentAttachmentsData.DocumentPath1.Remove(0, rootPath.Length);

                }
                string DocumentPath2 = string.Empty;
                if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath2))
                {
                    DocumentPath2 = _documentAttachmentsData.DocumentPath2.Remove(0, rootPath.Length);
                }
                string DocumentPath3 = string.Empty;
                if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath3))
                {
                    DocumentPath3 = _documentAttachmentsData.DocumentPath3.Remove(0, rootPath.Length);
                }
                // The photo strings are written as the attachment data holds them, without the
                // trimming applied to the paths.
                XElement data1 = new XElement("VoucherDocumentsData",
                       new XAttribute("MenuItemId", _menuItemId),
                       new XAttribute("TransId", _transId),
                       new XAttribute("DocumentPath1", DocumentPath1),
                       new XAttribute("DocumentPhoto1", _documentAttachmentsData.DocumentPhoto1Str),
                       new XAttribute("DocumentPath2", DocumentPath2),
                       new XAttribute("DocumentPhoto2", _documentAttachmentsData.DocumentPhoto2Str),
                       new XAttribute("DocumentPath3", DocumentPath3),
                       new XAttribute("DocumentPhoto3", _documentAttachmentsData.DocumentPhoto3Str));
                salesOrderDocumentAttachment.Add(data1);
            }
            return salesOrderDocumentAttachment;
        }
        #endregion


        #region GetProductsBarcodeDataXElementRowWiseForInput
        /// <summary>
        /// Barcode rows for input vouchers. The trailing blank row is skipped, the counter is used
        /// for both row numbers, and Qty + FreeQty goes in the inward quantity slot.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForInput()
        {
            // i is the running row number. With rows A and B and a blank row, it takes the values
            // 1 and 2, the same numbers GetProductsDataXElementRowWise gives those rows, because
            // both skip the last row the same way.
            int i = 0;
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement stockBarCodeElement = new XElement("AccountingBarcodes");
            foreach (SMInventoryBodyData data in _bodyDataSource)
            {
                if (i < _bodyDataSource.Count - 1)
                {
                    i++;
                    // Qty plus FreeQty fills the inward quantity slot; for example, Qty 10 and
                    // FreeQty 2 give 12. The expiry date is passed as ExpiryDateAsString here,
                    // whereas the product records use ExpiryDateAsyyyyMMdd. Currency and exchange
                    // rate come from the header, and prices, discounts and codes from the row.
                    XElement barCodeElement = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, i, i,
                                                                                   _headerData.Branch.Id,
                                                                                        _headerData.Location.Id,
                                                          _headerData.StorageBin.Id,
                                                                                      data.EANCode,
                                                                                        data.Product.Id,
                                                                                        0,
                                                                                     0,
                                                                                    0,
                                                                                    0,
                                                                                      0,
                                                                                     decimal.Zero,
                                                                                    data.Qty + data.FreeQty,
                                                                                    decimal.Zero,
                                                                                    decimal.Zero,
                                                                                    string.Empty,
                                                                                    data.PLUCode, decimal.Zero, data.Disc1Percentage, data.Disc2Percentage,
                                                                                    data.SalesPrice,
                                                                                    _headerData.Currency.Id, _headerData.ExchangeRate,
                                                                                    data.ExpiryDateAsString, data.MRP, 0, 0, 0, 0, 
                                                                                    decimal.Zero, data.DiscRate, 0,string.Empty,0, decimal.Zero, decimal.Zero);
                    stockBarCodeElement.Add(barCodeElement);

                }
            }
            return stockBarCodeElement;
        }
        #endregion

        /// <summary>
        /// Same output as GetProductsBarcodeDataXElementRowWiseForInput.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForInputEditMode()
        {
            int i = 0;
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement stockBarCodeElement = new XElement("AccountingBarcodes");
            foreach (SMInventoryBodyData data in _bodyDataSource)
            {
                if (i < _bodyDataSource.Count - 1)
                {
                    i++;
                    // The argument list is identical to the one in
                    // GetProductsBarcodeDataXElementRowWiseForInput. A change made to one is not
                    // picked up by the other.
                    XElement barCodeElement = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, i, i,
                                                                                   _headerData.Branch.Id,
                                                                                        _headerData.Location.Id,
                                                          _headerData.StorageBin.Id,
                                                                                      data.EANCode,
                                                                                        data.Product.Id,
                                                                                        0,
                                                                                     0,
                                                                                    0,
                                                                                    0,
                                                                                      0,
                                                                                     decimal.Zero,
                                                                                    data.Qty + data.FreeQty,
                                                                                    decimal.Zero,
                                                                                    decimal.Zero,
                                                                                    string.Empty,
                                                                                    data.PLUCode, decimal.Zero, data.Disc1Percentage, data.Disc2Percentage,
                                                                                    data.SalesPrice,
                                                                                    _headerData.Currency.Id, _headerData.ExchangeRate,
                                                                                    data.ExpiryDateAsString, data.MRP, 0, 0, 0, 0,
                                                                                    decimal.Zero, data.DiscRate, 0,string.Empty,0, decimal.Zero, decimal.Zero);
                    stockBarCodeElement.Add(barCodeElement);

                }
            }
            return stockBarCodeElement;
        }
        #region GetProductsBarcodeDataXElement
        /// <summary>
        /// Barcode rows for output. Qty + FreeQty moves one slot later, into the outward position.
        /// The trailing blank row is skipped.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForOutput()
        {
            int i = 0;
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement stockBarCodeElement = new XElement("AccountingBarcodes");
            foreach (SMInventoryBodyData data in _bodyDataSource)
            {
                if (i < _bodyDataSource.Count - 1)
                {
                    i++;
                    // Compared with the input version, the zero and Qty + FreeQty swap places. For
                    // example, Qty 4 and FreeQty 1 put 5 in the slot after the one the input
                    // builder uses, with zero in the input slot.
                    XElement barCodeElement = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, i, i,
                                                                                   _headerData.Branch.Id,
                                                                                        _headerData.Location.Id,
                                                           _headerData.StorageBin.Id,
                                                                                 data.EANCode,
                                                                                        data.Product.Id,
                                                                                        0,
                                                                                    0,
                                                                                    0,
                                                                                    0,
                                                                                       0, decimal.Zero,
                                                                                     decimal.Zero,
                                                                                    data.Qty + data.FreeQty,
                                                                                    decimal.Zero,
                                                                                    string.Empty,
                                                                                    data.PLUCode, decimal.Zero, data.Disc1Percentage, data.Disc2Percentage,
                                                                                    data.SalesPrice,
                                                                                    _headerData.Currency.Id, _headerData.ExchangeRate,
                                                                                    data.ExpiryDateAsString, data.MRP, 0, 0, 0, 0,
                                                                                    decimal.Zero, data.DiscRate, 0,string.Empty,0, decimal.Zero, decimal.Zero);
                    stockBarCodeElement.Add(barCodeElement);

                }
            }
            return stockBarCodeElement;
        }
        #endregion


        #region GetProductsBarcodeDataXElementRowWiseForOutputEditMode
        /// <summary>
        /// Same output as GetProductsBarcodeDataXElementRowWiseForOutput.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForOutputEditMode()
        {
            int i = 0;
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement stockBarCodeElement = new XElement("AccountingBarcodes");
            foreach (SMInventoryBodyData data in _bodyDataSource)
            {
                if (i < _bodyDataSource.Count - 1)
                {
                    i++;
                    // The arguments are the same as in
                    // GetProductsBarcodeDataXElementRowWiseForOutput. A change made to one is not
                    // picked up by the other.
                    XElement barCodeElement = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, i, i,
                                                                                   _headerData.Branch.Id,
                                                                                        _headerData.Location.Id,
                                                           _headerData.StorageBin.Id,
                                                                                 data.EANCode,
                                                                                        data.Product.Id,
                                                                                        0,
                                                                                    0,
                                                                                    0,
                                                                                    0,
                                                                                       0,
                                                                                     decimal.Zero,
                                                                                    decimal.Zero,
                                                                                    data.Qty + data.FreeQty,
                                                                                    decimal.Zero,
                                                                                    string.Empty,
                                                                                    data.PLUCode, decimal.Zero, data.Disc1Percentage, data.Disc2Percentage,
                                                                                    data.SalesPrice,
                                                                                    _headerData.Currency.Id, _headerData.ExchangeRate,
                                                                                    data.ExpiryDateAsString, data.MRP, 0, 0, 0, 0,
                                                                                    decimal.Zero, data.DiscRate, 0,string.Empty,0, decimal.Zero, decimal.Zero);
                    stockBarCodeElement.Add(barCodeElement);

                }
            }
            return stockBarCodeElement;
        }
        #endregion

        #region GetProductsBarcodeDataXElementRowWiseForOutPutHeader
        /// <summary>
        /// Builds output barcode rows for the packaged header product from the EAN/PLU/price
        /// records stored for that product. The header Qty goes on every record.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForOutputForPackagHeader()
        {
            int i = 0;
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement stockBarCodeElement = new XElement("AccountingBarcodes");


            // Nothing is queried when the header product id is not positive, and an empty
            // AccountingBarcodes element is returned.
            if (_headerData.Product.Id > 0)
            {
                // The request names the header product's id as a master record of type Stockiest.
                XElement mstID = new XElement("Mst",
                                          new XElement("MstData",
                                          new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Stockiest)),
                                          new XAttribute("MstId", _headerData.Product.Id)));
                // The database returns XML text. An empty result means no barcode rows, and the
                // method returns an empty element.
                string PLUEAN = new DataConnHelper().GetResultFromDataBase(SPName.spGetStockiestPriceList.ToString(), mstID,
                                                    TransType.Insert.ToString());
                if (!string.IsNullOrEmpty(PLUEAN))
                {
                    // XElement.Parse throws on text that is not well-formed XML. Nothing here
                    // catches it, so the exception reaches the caller.
                    XElement data = XElement.Parse(PLUEAN);

                    if (data != null)
                    {
                        // Only the direct children of the returned root are read. Deeper elements
                        // are ignored.
                        foreach (XElement mEle in data.Elements())
                        {
                            // Only records that carry all six attributes are used. Records with
                            // any one of them missing are skipped without notice.
                            if (mEle.Attribute("EAN") != null && mEle.Attribute("PLU") != null && mEle.Attribute("SellingPrice") != null
                                && mEle.Attribute("ExpiryDate") != null && mEle.Attribute("MRP") != null
                                && mEle.Attribute("Disc") != null)
                            {

                                // i is never incremented, so every record gets row numbers 0. The
                                // expiry date is the fixed string "1800-01-01". Convert.ToDecimal
                                // throws on a non-numeric price, MRP or discount.
                                XElement barCodeElement = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, i, i,
                                                                                   _headerData.Branch.Id,
                                                                                   _headerData.Location.Id,
                                                                                   _headerData.StorageBin.Id,
                                                                                   mEle.Attribute("EAN").Value,
                                                                                   _headerData.Product.Id,
                                                                                   0, 0, 0, 0, 0, decimal.Zero ,decimal.Zero,
                                                                                   _headerData.Qty, decimal.Zero,
                                                                                   string.Empty,
                                                                                   mEle.Attribute("PLU").Value, decimal.Zero, decimal.Zero, decimal.Zero,
                                                                                   Convert.ToDecimal(mEle.Attribute("SellingPrice").Value),
                                                                                   _headerData.Currency.Id, _headerData.ExchangeRate,
                                                                                   "1800-01-01",
                                                                                   Convert.ToDecimal(mEle.Attribute("MRP").Value), 0, 0, 0, 0,
                                                                                   decimal.Zero, Convert.ToDecimal(mEle.Attribute("Disc").Value), 0, string.Empty, 0, decimal.Zero, decimal.Zero);
                                // For example, three complete child records give three entries
                                // here.
                                stockBarCodeElement.Add(barCodeElement);
                            }
                        }
                    }

                }


            }
            return stockBarCodeElement;
        }
        #endregion

        #region GetProductsBarcodeDataXElementRowWiseForOuput
        /// <summary>
        /// Always returns an empty AccountingBarcodes element. filterlist is not read.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForOutputImport(List<SMInventoryBodyData> filterlist)
        {
            XElement stockBarCodeElement = new XElement("AccountingBarcodes");

            return stockBarCodeElement;
        }
        #endregion


        #region GetPackagingProductsBarcodeDataXElementRowWiseForInputEditMode
        /// <summary>
        /// Packaging barcode rows. Every grid row is emitted, because packaging grids have no blank
        /// trailing row, and rows are numbered from 1 with no Product/Qty filter.
        /// </summary>
        public XElement GetPackagingProductsBarcodeDataXElementRowWiseForInputEditMode()
        {
            int i = 0;
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement stockBarCodeElement = new XElement("AccountingBarcodes");
            foreach (SMInventoryBodyData data in _bodyDataSource)
            {
                // i is incremented for each grid row, with no filter. With rows A (Qty 2), B (Qty
                // 0) and C (Qty 1), these records are numbered 1, 2 and 3, while the packaging
                // product builder numbers A and C as 1 and 2.
                i++;
                // Qty + FreeQty goes in the inward slot, as in the ordinary input barcode builder.
                XElement barCodeElement = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, i, i,
                                                                               _headerData.Branch.Id,
                                                                                    _headerData.Location.Id,
                                                      _headerData.StorageBin.Id,
                                                                                  data.EANCode,
                                                                                    data.Product.Id,
                                                                                    0,
                                                                                 0,
                                                                                0,
                                                                                0,
                                                                                  0,
                                                                                 decimal.Zero,
                                                                                data.Qty + data.FreeQty,
                                                                                decimal.Zero,
                                                                                decimal.Zero,
                                                                                string.Empty,
                                                                                data.PLUCode, decimal.Zero, data.Disc1Percentage, data.Disc2Percentage,
                                                                                data.SalesPrice,
                                                                                _headerData.Currency.Id, _headerData.ExchangeRate,
                                                                                data.ExpiryDateAsString, data.MRP, 0, 0, 0, 0, decimal.Zero, data.DiscRate, 0, string.Empty, 0, decimal.Zero, decimal.Zero);
                stockBarCodeElement.Add(barCodeElement);
            }
            return stockBarCodeElement;
        }
        #endregion

        #region GetProductsBarcodeDataXElementRowWiseForInput
        /// <summary>
        /// Same output as GetPackagingProductsBarcodeDataXElementRowWiseForInputEditMode.
        /// </summary>
        public XElement GetPackagingProductsBarcodeDataXElementRowWiseForInput()
        {
            int i = 0;
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement stockBarCodeElement = new XElement("AccountingBarcodes");
            foreach (SMInventoryBodyData data in _bodyDataSource)
            {
                i++;
                // The arguments are identical to those in
                // GetPackagingProductsBarcodeDataXElementRowWiseForInputEditMode.
                XElement barCodeElement = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, i, i,
                                                                               _headerData.Branch.Id,
                                                                                    _headerData.Location.Id,
                                                      _headerData.StorageBin.Id,
                                                                                  data.EANCode,
                                                                                    data.Product.Id,
                                                                                    0,
                                                                                 0,
                                                                                0,
                                                                                0,
                                                                                  0,
                                                                                 decimal.Zero,
                                                                                data.Qty + data.FreeQty,
                                                                                decimal.Zero,
                                                                                decimal.Zero,
                                                                                string.Empty,
                                                                                data.PLUCode, decimal.Zero, data.Disc1Percentage, data.Disc2Percentage,
                                                                                data.SalesPrice,
                                                                                _headerData.Currency.Id, _headerData.ExchangeRate,
                                                                                data.ExpiryDateAsString, data.MRP, 0, 0, 0, 0, decimal.Zero, data.DiscRate, 0, string.Empty, 0, decimal.Zero, decimal.Zero);
                stockBarCodeElement.Add(barCodeElement);
            }
            return stockBarCodeElement;
        }
        #endregion

        #region GetHeaderDataXElementForImportOS
        /// <summary>
        /// Header for one imported opening-stock voucher. Date, account, voucher type, executive,
        /// cost centre and text fields come from the given row. Branch, location, currency and bin
        /// come from the screen header. PriceListId and BEDAccountId are 0.
        /// </summary>
        public XElement GetHeaderDataXElementForImportOS(SMInventoryBodyData data)
        {
            // The wrapper and its single HeaderData child have the same shape as
            // GetHeaderDataXElement, so HeaderFillingValues can read this header back.
            XElement headerData = new XElement("Header");
            // The given row supplies the date, account, voucher type, executive, cost centre,
            // reference bill, remarks and transport fields, while ContraAccountId still comes from
            // the screen header. For example, a row dated one day and a screen header set to
            // another give a header with the row's Date and an LRDate from the screen's AsAtDate.
            XElement data1 = new XElement("HeaderData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("Date", data.DateAsString),
                    new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("BranchId", _headerData.Branch.Id),
                    new XAttribute("LocationId", _headerData.Location.Id),
                    new XAttribute("WarehouseId", 0),
                    new XAttribute("AccountId", data.Account.Id),
                    new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                    new XAttribute("VATAccountId", 0),
                    new XAttribute("RoundoffAccountId", 0),
                    new XAttribute("VoucherTypeId", data.VoucherType.Id),
                    new XAttribute("ExecutiveId", data.Executive.Id),
                    new XAttribute("DepartmentId", 0),
                    new XAttribute("DivisionId", 0),
                    new XAttribute("ProjectId", 0),
                    new XAttribute("ProfitCentreId", 0),
                    new XAttribute("CostCentreId", data.CostCentre.Id),
                    new XAttribute("AreaId", 0),
                    new XAttribute("BeatId", 0),
                    new XAttribute("RouteId", 0),
                    new XAttribute("TaxTypeId", 0),
                    new XAttribute("PriceListId", 0),
                    new XAttribute("AgentId", 0),
                    new XAttribute("TransporterId", 0),
                    new XAttribute("OrderVNoId", 0),
                    new XAttribute("MRVNoId", 0),
                    new XAttribute("RefBillNo", data.RefBillNo),
                    new XAttribute("RefBillDate", data.RefBillDateAsString),
                    new XAttribute("LRNo", string.Empty),
                    new XAttribute("LRDate", _headerData.AsAtDateAsString),
                    new XAttribute("Remarks", data.Remarks),
                    new XAttribute("CSTAccountId", 0),
                    new XAttribute("TaxClassId", 0),
                    new XAttribute("ServiceTaxAccountId", 0),
                    new XAttribute("BEDAccountId", 0),
                    new XAttribute("EdCessAccountId", 0),
                    new XAttribute("SHEdCessAccountId", 0),
                    new XAttribute("Broker", data.Broker),
                    new XAttribute("Waybill", data.Waybill),
                    new XAttribute("Vehicle", data.Vehicle),
                    new XAttribute("Driver", data.Driver),
                     new XAttribute("CurrencyId", _headerData.Currency.Id),
                    new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                    new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                    new XAttribute("BinId", _headerData.StorageBin.Id),
                    new XAttribute("BRSStatus", string.Empty),
                    new XAttribute("BRSClearDate", LoginUserSession._defaultDate));
            headerData.Add(data1);

            return headerData;
        }
        #endregion

        #region GetProductsDataXElementRowWiseForImportOS
        /// <summary>
        /// Import rows. Every item in filterList is emitted, with no blank-row skip, and RNo is
        /// renumbered from 1 and written back for the ledger and valuation builders.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForImportOS(List<SMInventoryBodyData> filterList)
        {
            // An empty filterList gives a Products element with no children.
            XElement productData = new XElement("Products");

            int i = 0;

            // filterList is used as given, and any item in it is emitted like any other.
            foreach (SMInventoryBodyData data in filterList)
            {
                i++;
                data.RNo = i;
                // Compared with the import-save builder, AddlDiscRate, EdCess, SHEdCess and
                // AddlDutyRate are sent as 0. Packaging and final quantities and both row discount
                // percentages are therefore not stored. Net, GrossMinusDisc and AssVal carry
                // CPValue, and Gross is Qty x BasicCost, for example 3 x 4 = 12.
                XElement data1 = new XElement("ProductsData",
                       new XAttribute("MenuItemId", _menuItemId),
                       new XAttribute("TransId", _transId),
                       new XAttribute("RNo", data.RNo),
                       new XAttribute("PendingId", 0),
                       new XAttribute("ProductId", data.Product.Id),
                       new XAttribute("ContraAccountId", 0),
                       new XAttribute("UnitId", data.Unit.Id),
                       new XAttribute("Qty", data.Qty),
                       new XAttribute("CF", 1),
                       new XAttribute("FreeUnitId", 0),
                       new XAttribute("FreeQty", 0),
                       new XAttribute("FreeCF", 0),
                       new XAttribute("MRP", data.MRP),
                       new XAttribute("MRPAmount", data.Qty * data.MRP),
                       new XAttribute("Rate", data.BasicCost),
                       new XAttribute("Gross", data.Qty * data.BasicCost),
                       new XAttribute("DiscRate", data.DiscRate),
                       new XAttribute("Disc", 0),
                       new XAttribute("AddlDiscRate", 0),
                       new XAttribute("AddlDisc", 0),
                       new XAttribute("GrossMinusDisc", data.CPValue),
                       new XAttribute("AssVal", data.CPValue),
                       new XAttribute("ServiceTaxRate", 0),
                       new XAttribute("ServiceTax", 0),
                       new XAttribute("BEDRate", data.CostPrice),
                       new XAttribute("BED", 0),
                       new XAttribute("EdCessRate", 0),
                       new XAttribute("EdCess", 0),
                       new XAttribute("SHEdCessRate", 0),
                       new XAttribute("SHEdCess", 0),
                       new XAttribute("CSTRate", 0),
                       new XAttribute("CST", 0),
                       new XAttribute("VATRate", 0),
                       new XAttribute("VAT", 0),
                       new XAttribute("Net", data.CPValue),
                       new XAttribute("ExecutiveId", data.Executive.Id),
                       new XAttribute("DepartmentId", 0),
                       new XAttribute("DivisionId", 0),
                       new XAttribute("ProjectId", 0),
                       new XAttribute("ProfitCentreId", 0),
                       new XAttribute("CostCentreId", 0),
                       new XAttribute("BinId", _headerData.StorageBin.Id),
                       new XAttribute("WarehouseId", 0),
                       new XAttribute("AreaId", 0),
                       new XAttribute("BeatId", 0),
                       new XAttribute("RouteId", 0),
                       new XAttribute("LocationId", 0),
                       new XAttribute("AgentId", 0),
                       new XAttribute("TransporterId", 0),
                       new XAttribute("LineInfo", data.LineInfo),
                       new XAttribute("SizeId", 0),
                       new XAttribute("ColorId", 0),
                       new XAttribute("DueDate", DateTime.Now),
                       new XAttribute("Narration1", data.Narration),
                       new XAttribute("Narration2", data.EANCode),
                       new XAttribute("Narration3", data.PLUCode),
                       new XAttribute("Narration4", string.Empty),
                       new XAttribute("Narration5", string.Empty),
                       new XAttribute("Date1", data.ExpiryDateAsyyyyMMdd),
                       new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                       new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                       new XAttribute("CustomsDutyRate", data.SalesPrice),
                       new XAttribute("CustomsDuty", data.WSPrice),
                       new XAttribute("AddlDutyRate", decimal.Zero),
                       new XAttribute("AddlDuty", decimal.Zero),
                       new XAttribute("TypeId", 0),
                       new XAttribute("SubTypeId", 0),
                       new XAttribute("StyleId", 0),
                       new XAttribute("VariantId", 0),
                       new XAttribute("MarginRate", decimal.Zero),
                       new XAttribute("SDiscRate", decimal.Zero),
                       new XAttribute("RackId", 0),
                       new XAttribute("StyleNo", string.Empty),
                       new XAttribute("UPLUG", 0));
                productData.Add(data1);
            }
            return productData;
        }
        #endregion

        #region GetStockLedgerDataXElementRowWiseForInputForImportOS
        /// <summary>
        /// Import ledger rows. Reads data.RNo, so GetProductsDataXElementRowWiseForImportOS must
        /// run first on the same list.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInputForImportOS(List<SMInventoryBodyData> filterList)
        {
            XElement BankPaymentStockLedger = new XElement("StockLedger");
            int i = 0;
            foreach (SMInventoryBodyData data in filterList)
            {
                i++;
                VoucherDataHelper _vdh = new VoucherDataHelper();
                XElement Query = _vdh.GetStockLedgerDataXElement(_menuItemId,
                                                            _transId,
                                                            data.RNo,
                                                            _headerData.AsAtDateAsString,
                                                            _headerData.Branch.Id,
                                                            _headerData.Location.Id,
                                                            data.Product.Id,
                                                                    data.Qty,
                                                                    data.CPValue,
                                                                   decimal.Zero,
                                                                    decimal.Zero,
                                                                   0,
                                                                    0,
                                                                  _headerData.StorageBin.Id,
                                                                    0,
                                                                    string.Empty,0);
                BankPaymentStockLedger.Add(Query);
            }
            return BankPaymentStockLedger;

        }
        #endregion

        #region GetStockValuationDataXElementRowWiseForInputForImportOS
        /// <summary>
        /// Import valuation rows. RNo comes from the rows, and the converted amount is CPValue
        /// times the header ExchangeRate.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForInputForImportOS(List<SMInventoryBodyData> filterList)
        {
            XElement StockValuation = new XElement("StockValuation");
            int i = 0;
            foreach (SMInventoryBodyData data in filterList)
            {
                i++;
                VoucherDataHelper _vdh = new VoucherDataHelper();
                // The converted amount uses the screen header's ExchangeRate, not a per-row rate.
                // For example, CPValue 80 at 1.25 gives 100.
                XElement Query = _vdh.GetStockValuationDataXElement(_menuItemId,
                                                            _transId,
                                                            data.RNo,
                                                            _headerData.AsAtDateAsString,
                                                           _headerData.StorageBin.Id,
                                                            data.Product.Id,
                                                                 data.Qty,
                                                                 data.CPValue,
                                                             data.CPValue * _headerData.ExchangeRate,
                                                            decimal.Zero,
                                                            decimal.Zero,
                                                            decimal.Zero,
                                                                _headerData.Currency.Id,
                                                             _headerData.ExchangeRate,0);

                StockValuation.Add(Query);
            }
            return StockValuation;


        }
        #endregion

        #region GetProductsBarcodeDataXElementRowWiseForInputForImportOS
        /// <summary>
        /// Import barcode rows. Both discount percentages are sent as zero here, unlike the other
        /// input barcode builders.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForInputForImportOS(List<SMInventoryBodyData> filterList)
        {
            int i = 0;
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement stockBarCodeElement = new XElement("AccountingBarcodes");
            foreach (SMInventoryBodyData data in filterList)
            {
                i++;
                // Numbering comes from the local counter starting at 1. This matches the RNo
                // values the import product builder sets on the same list in the same order.
                XElement barCodeElement = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, i, i,
                                                                               _headerData.Branch.Id,
                                                                                    _headerData.Location.Id,
                                                      _headerData.StorageBin.Id,
                                                                                  data.EANCode,
                                                                                    data.Product.Id,
                                                                                    0,
                                                                                 0,
                                                                                0,
                                                                                0,
                                                                                  0,
                                                                                 decimal.Zero,
                                                                                data.Qty + data.FreeQty,
                                                                                decimal.Zero,
                                                                                decimal.Zero,
                                                                                string.Empty,
                                                                                data.PLUCode, decimal.Zero, decimal.Zero, decimal.Zero,
                                                                                data.SalesPrice,
                                                                                _headerData.Currency.Id, _headerData.ExchangeRate,
                                                                                data.ExpiryDateAsString, data.MRP, 0, 0, 0, 0, decimal.Zero, data.DiscRate, 0, string.Empty, 0, decimal.Zero, decimal.Zero);
                stockBarCodeElement.Add(barCodeElement);

            }
            return stockBarCodeElement;
        }
        #endregion

        #region FillValuesOfTheTransactionForTheEditedVoucherNo
        /// <summary>
        /// Entry point for loading a saved voucher. requiredClear decides whether the header is
        /// reloaded and the grid replaced. editMode decides whether TransId and the date are kept.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            // All three arguments are passed on unchanged. The loading logic is in
            // FillingValuesForServer.
            FillingValuesForServer(editedDataXEle, requiredClear, editMode);
        }
        #endregion

        #region FillingValuesForServer
        /// <summary>
        /// Expects a root element whose children each contain Header, Products and/or RoomCheckOut
        /// elements. Other names are ignored.
        /// </summary>
        public void FillingValuesForServer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            // Example input: a root whose child holds Header, Products and RoomCheckOut elements.
            // Children are handled in document order, so with requiredClear a Products block
            // placed before Header is loaded before the header is replaced.
            foreach (XElement topXEle in editedDataXEle.Elements())
            {
                foreach (XElement xele in topXEle.Elements())
                {
                    // XName.ToString includes any namespace in braces. A namespaced Header or
                    // Products element therefore does not match these plain names and is ignored.
                    if (xele.Name.ToString() == "Header")
                    {
                        // Without requiredClear the current header is left alone, and only the
                        // products are merged in.
                        if (requiredClear)
                        {
                            HeaderFillingValues(xele, editMode);
                        }
                    }
                    else if (xele.Name.ToString() == "Products")
                    {
                        // requiredClear is passed to each Products block in turn. With
                        // requiredClear true and two blocks, the second block clears the rows
                        // loaded by the first. With false, each block appends to the grid.
                        BodyFillingValues(xele, requiredClear);
                        // The footer is recomputed right after each Products block, so the totals
                        // match the loaded rows.
                        UpdateFooterData();
                    }
                    else if (xele.Name.ToString() == "RoomCheckOut")
                    {
                        // The packaging header is read whether or not requiredClear is set, unlike
                        // the ordinary Header.
                        HeaderFillingValuesForPackaging(xele);
                    }
                }
            }
        }
        #endregion

        #region HeaderFillingValues
        /// <summary>
        /// Copies saved HeaderData elements into _headerData. If the wrapper holds several
        /// children, each overwrites the previous one, and the last one wins.
        /// </summary>
        private void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                // In edit mode the saved TransId and date are kept, so the builders write back
                // under the same id. Otherwise TransId 0 and today's date go into the next save.
                if (editMode)
                {
                    // A missing TransId or Date attribute, or text that cannot be converted,
                    // throws here. There is no catch on this path, so the exception reaches the
                    // caller of FillValuesOfTheTransactionForTheEditedVoucherNo.
                    _transId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(headerDataXEle.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }

                // The branch, account and contra account are fetched by id and then matched
                // against their lists. The location, currency and the others are fetched by id
                // only.
                CommonMstData branch = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("BranchId").Value);
                // The fetched branch is matched against BranchList, so that list must be assigned
                // before a header is loaded.
                _headerData.Branch = lh.ValidateWithGivenIdAndList(branch, BranchList);
                // LocationId, CurrencyId and ExchangeRateTypeId are required, because their
                // attributes are read without null checks.
                _headerData.Location = lh.GetCommonMstData(headerDataXEle.Attribute("LocationId").Value);
                _headerData.Currency = lh.GetCommonMstData(headerDataXEle.Attribute("CurrencyId").Value);
                _headerData.ExchangeRateType = lh.GetCommonMstData(headerDataXEle.Attribute("ExchangeRateTypeId").Value);
                // Convert.ToDecimal and Convert.ToDateTime use the current culture and throw on
                // text they cannot parse.
                _headerData.ExchangeRate = Convert.ToDecimal(headerDataXEle.Attribute("ExchangeRate").Value);
                // BinId is optional. Without it the current StorageBin stays, and the builders
                // then write that bin as BinId.
                if (headerDataXEle.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstData((headerDataXEle.Attribute("BinId").Value));
                }
                if (headerDataXEle.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = headerDataXEle.Attribute("TransactedUser").Value;
                }
                CommonMstData account = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("AccountId").Value);
                // The account is matched against AccountList. The contra account below is matched
                // against ContraAccountList the same way.
                _headerData.Account = lh.ValidateWithGivenIdAndList(account, AccountList);
                CommonMstData contraAccount = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ContraAccountId").Value);
                _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(contraAccount, ContraAccountList);
                // PriceListId, VoucherTypeId and ExecutiveId are required attributes, read without
                // null checks.
                _headerData.PriceList = lh.GetCommonMstData(headerDataXEle.Attribute("PriceListId").Value);
                _headerData.VoucherType = lh.GetCommonMstData(headerDataXEle.Attribute("VoucherTypeId").Value);
                _headerData.Executive = lh.GetCommonMstData(headerDataXEle.Attribute("ExecutiveId").Value);
                // CostCentreId is optional. When it is absent, the current CostCentre stays.
                if (headerDataXEle.Attribute("CostCentreId") != null) _headerData.CostCentre = lh.GetCommonMstData(headerDataXEle.Attribute("CostCentreId").Value);
                if (headerDataXEle.Attribute("BEDAccountId") != null)
                {
                    // BEDAccountId holds the barcode policy id written by GetHeaderDataXElement.
                    // If no policy matches, the current BarcodePolicyData is left unchanged.
                    List<BarcodePolicyMstData> _result1 = BarCodePolicyList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("BEDAccountId").Value))).ToList();
                    // If several policies share the id, only the first match is used.
                    if (_result1 != null && _result1.Count > 0)
                    {
                        _headerData.BarcodePolicyData = _result1[0];
                    }

                }


                // RefBillNo, RefBillDate and Remarks are read without null checks, so a header
                // missing any of them throws.
                _headerData.RefBillNo = headerDataXEle.Attribute("RefBillNo").Value;
                // RefBillDate goes through Convert.ToDateTime, so the text saved from
                // RefBillDateAsString must parse in the current culture.
                _headerData.RefBillDate = Convert.ToDateTime(headerDataXEle.Attribute("RefBillDate").Value);
                // Broker, Waybill, Vehicle, Driver and LRDate are optional. A missing one leaves
                // the current value; for the four text fields, after ClearingTextFields, that
                // value is an empty string.
                if (headerDataXEle.Attribute("Broker") != null)
                {
                    _headerData.Broker = headerDataXEle.Attribute("Broker").Value;
                }
                if (headerDataXEle.Attribute("Waybill") != null)
                {
                    _headerData.Waybill = headerDataXEle.Attribute("Waybill").Value;
                }
                if (headerDataXEle.Attribute("Vehicle") != null)
                {
                    _headerData.Vehicle = headerDataXEle.Attribute("Vehicle").Value;
                }
                if (headerDataXEle.Attribute("Driver") != null)
                {
                    _headerData.Driver = headerDataXEle.Attribute("Driver").Value;
                }
                if (headerDataXEle.Attribute("LRDate") != null)
                {
                    // LRDate, written from AsAtDateAsString, is restored into AsAtDate, the date
                    // most stock ledger and valuation builders use.
                    _headerData.AsAtDate = Convert.ToDateTime(headerDataXEle.Attribute("LRDate").Value);
                }
                _headerData.Remarks = headerDataXEle.Attribute("Remarks").Value;
            }
        }
        #endregion

        #region HeaderFillingValues
        /// <summary>
        /// Reads back the packaging header written by GetPackagingHeaderXelelment: RoomId is the
        /// product, TotalAmount the quantity and Balance the wastage.
        /// </summary>
        private void HeaderFillingValuesForPackaging(XElement headerXEle)
        {
            // Each RoomCheckOutData child is applied in turn. All three attributes are optional,
            // and an absent one leaves the current header value.
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                if (headerDataXEle.Attribute("RoomId") != null)
                {
                    CommonMstData item = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("RoomId").Value);
                    // The product is fetched by id and matched against ProductList, which is an
                    // empty list unless assigned after construction.
                    _headerData.Product = lh.ValidateWithGivenIdAndList(item, ProductList);
                }
                // Convert.ToDecimal parses TotalAmount with the current culture. For example,
                // "12.5" gives Qty 12.5 where the decimal separator is a period.
                if (headerDataXEle.Attribute("TotalAmount") != null)
                    _headerData.Qty = Convert.ToDecimal(headerDataXEle.Attribute("TotalAmount").Value);
                // Balance restores WastageQty, the value GetPackagingHeaderXelelment wrote there.
                if (headerDataXEle.Attribute("Balance") != null)
                    _headerData.WastageQty = Convert.ToDecimal(headerDataXEle.Attribute("Balance").Value);

            }
        }
        #endregion

        #region BodyFillingValues
        /// <summary>
        /// Replaces the grid, or appends to it, from saved product rows, and then restores the
        /// trailing blank row.
        /// </summary>
        private void BodyFillingValues(XElement productsXEle, bool clearingRequired)
        {
            if (clearingRequired)
            {
                // Clearing removes the blank row too. The rows loaded below, plus one new blank
                // row, then make up the whole grid.
                _bodyDataSource.Clear();
            }
            else
            {
                // When appending, the current blank last row is removed first, so the loaded rows
                // follow the existing data and exactly one blank row ends the grid. An empty grid
                // throws here.
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            List<int> sizeId = new List<int>();
            foreach (XElement xele in productsXEle.Elements())
            {
                // Only ProductsData children are read. Other child names inside Products are
                // skipped.
                if (xele.Name.ToString() == "ProductsData")
                {
                    // Each saved record becomes a new row. An attribute missing from the record
                    // leaves the row's constructed value.
                    SMInventoryBodyData _APIBodyData = new SMInventoryBodyData(this);


                    // The saved RNo stays on the row until a product builder renumbers the rows on
                    // the next save.
                    if (xele.Attribute("RNo") != null) _APIBodyData.RNo = Convert.ToInt32(xele.Attribute("RNo").Value);

                    // The product is fetched by id and is not matched against a list, unlike the
                    // header's branch and accounts.
                    if (xele.Attribute("ProductId") != null) _APIBodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);


                    if (xele.Attribute("UnitId") != null) _APIBodyData.Unit = lh.GetCommonMstData(xele.Attribute("UnitId").Value);
                    // The saved LineInfo is loaded into SKUCode.
                    if (xele.Attribute("LineInfo") != null) _APIBodyData.SKUCode = xele.Attribute("LineInfo").Value;

                    if (xele.Attribute("Narration2") != null) _APIBodyData.EANCode = xele.Attribute("Narration2").Value;

                    if (xele.Attribute("Narration3") != null) _APIBodyData.PLUCode = xele.Attribute("Narration3").Value;

                    // Date1 was written from ExpiryDateAsyyyyMMdd and is parsed back with
                    // Convert.ToDateTime.
                    if (xele.Attribute("Date1") != null) _APIBodyData.ExpiryDate = Convert.ToDateTime(xele.Attribute("Date1").Value);
                    // These attribute mappings mirror the product builders: EdCess becomes
                    // PackagQty, SHEdCess FinalQty, BEDRate CostPrice, CustomsDutyRate SalesPrice,
                    // CustomsDuty WSPrice and AddlDutyRate Disc1Percentage.
                    if (xele.Attribute("EdCess") != null)
                        _APIBodyData.PackagQty = System.Convert.ToDecimal(xele.Attribute("EdCess").Value);
                    if (xele.Attribute("SHEdCess") != null)
                        _APIBodyData.FinalQty = System.Convert.ToDecimal(xele.Attribute("SHEdCess").Value);
                    // Qty, discount, rate, cost and price values are parsed with Convert.ToDecimal
                    // in the current culture. Text that cannot be parsed throws and stops the load
                    // part way, with earlier rows already in the grid and no blank row restored.
                    if (xele.Attribute("Qty") != null) _APIBodyData.Qty = Convert.ToDecimal(xele.Attribute("Qty").Value);
                    // DiscRate is read into DiscRate, while the ordinary product builder writes
                    // Disc1Percentage into that attribute. An ordinary voucher therefore loads its
                    // first discount into DiscRate.
                    if (xele.Attribute("DiscRate") != null) _APIBodyData.DiscRate = Convert.ToDecimal(xele.Attribute("DiscRate").Value);
                    if (xele.Attribute("Rate") != null) _APIBodyData.BasicCost = Convert.ToDecimal(xele.Attribute("Rate").Value);
                    if (xele.Attribute("BEDRate") != null) _APIBodyData.CostPrice = Convert.ToDecimal(xele.Attribute("BEDRate").Value);
                    if (xele.Attribute("MRP") != null) _APIBodyData.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);

                    if (xele.Attribute("CustomsDutyRate") != null) _APIBodyData.SalesPrice = Convert.ToDecimal(xele.Attribute("CustomsDutyRate").Value);
                    if (xele.Attribute("CustomsDuty") != null) _APIBodyData.WSPrice = Convert.ToDecimal(xele.Attribute("CustomsDuty").Value);
                    // Narration1 restores Narration.
                    if (xele.Attribute("Narration1") != null) _APIBodyData.Narration = xele.Attribute("Narration1").Value;
                    // AddlDiscRate restores Disc2Percentage, which the ordinary, opening-stock,
                    // packaging and import-save product builders write.
                    if (xele.Attribute("AddlDiscRate") != null) _APIBodyData.Disc2Percentage = Convert.ToDecimal(xele.Attribute("AddlDiscRate").Value);
                    if (xele.Attribute("AddlDutyRate") != null) _APIBodyData.Disc1Percentage = Convert.ToDecimal(xele.Attribute("AddlDutyRate").Value);


                    // Rows are appended in saved order, after any rows kept when clearing was not
                    // required.
                    _bodyDataSource.Add(_APIBodyData);
                }
            }


            // Restores the blank entry row. Without it, validation and the row-wise builders would
            // treat the last loaded row as the blank one and drop it.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
        #endregion


        #region GetHeaderDataXElementForImportSave
        /// <summary>
        /// Header for an imported voucher saved directly. It is like
        /// GetHeaderDataXElementForImportOS, but it sends the header price list and the barcode
        /// policy id. BarcodePolicyData must be set.
        /// </summary>
        public XElement GetHeaderDataXElementForImportSave(SMInventoryBodyData data)
        {
            XElement headerData = new XElement("Header");
            // Compared with GetHeaderDataXElementForImportOS, PriceListId comes from the screen
            // header and BEDAccountId from BarcodePolicyData.BaseData.Id. The other attributes are
            // taken the same way: the per-row fields from data, and the location, currency, rate
            // and bin from the screen header.
            XElement data1 = new XElement("HeaderData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("Date", data.DateAsString),
                    new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("BranchId", _headerData.Branch.Id),
                    new XAttribute("LocationId", _headerData.Location.Id),
                    new XAttribute("WarehouseId", 0),
                    new XAttribute("AccountId", data.Account.Id),
                    new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                    new XAttribute("VATAccountId", 0),
                    new XAttribute("RoundoffAccountId", 0),
                    new XAttribute("VoucherTypeId", data.VoucherType.Id),
                    new XAttribute("ExecutiveId", data.Executive.Id),
                    new XAttribute("DepartmentId", 0),
                    new XAttribute("DivisionId", 0),
                    new XAttribute("ProjectId", 0),
                    new XAttribute("ProfitCentreId", 0),
                    new XAttribute("CostCentreId", data.CostCentre.Id),
                    new XAttribute("AreaId", 0),
                    new XAttribute("BeatId", 0),
                    new XAttribute("RouteId", 0),
                    new XAttribute("TaxTypeId", 0),
                    new XAttribute("PriceListId", _headerData.PriceList.Id),
                    new XAttribute("AgentId", 0),
                    new XAttribute("TransporterId", 0),
                    new XAttribute("OrderVNoId", 0),
                    new XAttribute("MRVNoId", 0),
                    new XAttribute("RefBillNo", data.RefBillNo),
                    new XAttribute("RefBillDate", data.RefBillDateAsString),
                    new XAttribute("LRNo", string.Empty),
                    new XAttribute("LRDate", _headerData.AsAtDateAsString),
                    new XAttribute("Remarks", data.Remarks),
                    new XAttribute("CSTAccountId", 0),
                    new XAttribute("TaxClassId", 0),
                    new XAttribute("ServiceTaxAccountId", 0),
                    new XAttribute("BEDAccountId", _headerData.BarcodePolicyData.BaseData.Id),
                    new XAttribute("EdCessAccountId", 0),
                    new XAttribute("SHEdCessAccountId", 0),
                    new XAttribute("Broker", data.Broker),
                    new XAttribute("Waybill", data.Waybill),
                    new XAttribute("Vehicle", data.Vehicle),
                    new XAttribute("Driver", data.Driver),
                     new XAttribute("CurrencyId", _headerData.Currency.Id),
                    new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                    new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                    new XAttribute("BinId", _headerData.StorageBin.Id),
                    new XAttribute("BRSStatus", string.Empty),
                    new XAttribute("BRSClearDate", LoginUserSession._defaultDate));
            headerData.Add(data1);

            return headerData;
        }
        #endregion

        #region GetProductsDataXElementRowWiseForImportSave
        /// <summary>
        /// Import product rows with packaging and final quantities. Every row in filterList is
        /// emitted, and RNo is renumbered from 1 for the ledger and valuation builders that follow.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForImportSave(List<SMInventoryBodyData> filterList)
        {
            XElement productData = new XElement("Products");

            int i = 0;

            // For example, a list of four items gets RNo 1 to 4 in list order, which overwrites
            // any RNo they held from a saved voucher.
            foreach (SMInventoryBodyData data in filterList)
            {
                i++;
                data.RNo = i;
                // The attribute set matches GetProductsDataXElementRowWiseForOS. PackagQty and
                // FinalQty go in EdCess and SHEdCess, Disc2Percentage in AddlDiscRate and
                // Disc1Percentage in AddlDutyRate, so BodyFillingValues restores them all.
                XElement data1 = new XElement("ProductsData",
                       new XAttribute("MenuItemId", _menuItemId),
                       new XAttribute("TransId", _transId),
                       new XAttribute("RNo", data.RNo),
                       new XAttribute("PendingId", 0),
                       new XAttribute("ProductId", data.Product.Id),
                       new XAttribute("ContraAccountId", 0),
                       new XAttribute("UnitId", data.Unit.Id),
                       new XAttribute("Qty", data.Qty),
                       new XAttribute("CF", 1),
                       new XAttribute("FreeUnitId", 0),
                       new XAttribute("FreeQty", 0),
                       new XAttribute("FreeCF", 0),
                       new XAttribute("MRP", data.MRP),
                       new XAttribute("MRPAmount", data.Qty * data.MRP),
                       new XAttribute("Rate", data.BasicCost),
                       new XAttribute("Gross", data.Qty * data.BasicCost),
                       new XAttribute("DiscRate", data.DiscRate),
                       new XAttribute("Disc", 0),
                       new XAttribute("AddlDiscRate", data.Disc2Percentage),
                       new XAttribute("AddlDisc", 0),
                       new XAttribute("GrossMinusDisc", data.CPValue),
                       new XAttribute("AssVal", data.CPValue),
                       new XAttribute("ServiceTaxRate", 0),
                       new XAttribute("ServiceTax", 0),
                       new XAttribute("BEDRate", data.CostPrice),
                       new XAttribute("BED", 0),
                       new XAttribute("EdCessRate", 0),
                       new XAttribute("EdCess", data.PackagQty),
                       new XAttribute("SHEdCessRate", 0),
                       new XAttribute("SHEdCess", data.FinalQty),
                       new XAttribute("CSTRate", 0),
                       new XAttribute("CST", 0),
                       new XAttribute("VATRate", 0),
                       new XAttribute("VAT", 0),
                       new XAttribute("Net", data.CPValue),
                       new XAttribute("ExecutiveId", data.Executive.Id),
                       new XAttribute("DepartmentId", 0),
                       new XAttribute("DivisionId", 0),
                       new XAttribute("ProjectId", 0),
                       new XAttribute("ProfitCentreId", 0),
                       new XAttribute("CostCentreId", 0),
                       new XAttribute("BinId", _headerData.StorageBin.Id),
                       new XAttribute("WarehouseId", 0),
                       new XAttribute("AreaId", 0),
                       new XAttribute("BeatId", 0),
                       new XAttribute("RouteId", 0),
                       new XAttribute("LocationId", 0),
                       new XAttribute("AgentId", 0),
                       new XAttribute("TransporterId", 0),
                       new XAttribute("LineInfo", data.LineInfo),
                       new XAttribute("SizeId", 0),
                       new XAttribute("ColorId", 0),
                       new XAttribute("DueDate", DateTime.Now),
                       new XAttribute("Narration1", data.Narration),
                       new XAttribute("Narration2", data.EANCode),
                       new XAttribute("Narration3", data.PLUCode),
                       new XAttribute("Narration4", string.Empty),
                       new XAttribute("Narration5", string.Empty),
                       new XAttribute("Date1", data.ExpiryDateAsyyyyMMdd),
                       new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                       new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                       new XAttribute("CustomsDutyRate", data.SalesPrice),
                       new XAttribute("CustomsDuty", data.WSPrice),
                       new XAttribute("AddlDutyRate", data.Disc1Percentage),
                       new XAttribute("AddlDuty", decimal.Zero),
                       new XAttribute("TypeId", 0),
                       new XAttribute("SubTypeId", 0),
                       new XAttribute("StyleId", 0),
                       new XAttribute("VariantId", 0),
                       new XAttribute("MarginRate", decimal.Zero),
                       new XAttribute("SDiscRate", decimal.Zero),
                       new XAttribute("RackId", 0),
                       new XAttribute("StyleNo", string.Empty),
                       new XAttribute("UPLUG", 0));
                productData.Add(data1);
            }
            return productData;
        }
        #endregion

        #region GetStockLedgerDataXElementRowWiseForInputForImportSave
        /// <summary>
        /// Ledger rows for the import-save path. Requires RNo from
        /// GetProductsDataXElementRowWiseForImportSave on the same list.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInputForImportSave(List<SMInventoryBodyData> filterList)
        {
            XElement BankPaymentStockLedger = new XElement("StockLedger");
            int i = 0;
            foreach (SMInventoryBodyData data in filterList)
            {
                i++;
                VoucherDataHelper _vdh = new VoucherDataHelper();
                // Qty and CPValue fill the inward slots, dated AsAtDateAsString, as in the import
                // opening-stock ledger.
                XElement Query = _vdh.GetStockLedgerDataXElement(_menuItemId,
                                                            _transId,
                                                            data.RNo,
                                                            _headerData.AsAtDateAsString,
                                                            _headerData.Branch.Id,
                                                            _headerData.Location.Id,
                                                            data.Product.Id,
                                                                    data.Qty,
                                                                    data.CPValue,
                                                                   decimal.Zero,
                                                                    decimal.Zero,
                                                                   0,
                                                                    0,
                                                                  _headerData.StorageBin.Id,
                                                                    0,
                                                                    string.Empty,0);
                BankPaymentStockLedger.Add(Query);
            }
            return BankPaymentStockLedger;

        }
        #endregion

        #region GetStockValuationDataXElementRowWiseForInputForImportSave
        /// <summary>
        /// Valuation rows for the import-save path. The converted amount is CPValue x ExchangeRate,
        /// for example 200 x 0.5 = 100.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForInputForImportSave(List<SMInventoryBodyData> filterList)
        {
            XElement StockValuation = new XElement("StockValuation");
            int i = 0;
            foreach (SMInventoryBodyData data in filterList)
            {
                i++;
                VoucherDataHelper _vdh = new VoucherDataHelper();
                // Currency and ExchangeRate come from the screen header, so all items of one list
                // share a single rate.
                XElement Query = _vdh.GetStockValuationDataXElement(_menuItemId,
                                                            _transId,
                                                            data.RNo,
                                                            _headerData.AsAtDateAsString,
                                                           _headerData.StorageBin.Id,
                                                            data.Product.Id,
                                                                 data.Qty,
                                                                 data.CPValue,
                                                             data.CPValue * _headerData.ExchangeRate,
                                                            decimal.Zero,
                                                            decimal.Zero,
                                                            decimal.Zero,
                                                                _headerData.Currency.Id,
                                                             _headerData.ExchangeRate,0);

                StockValuation.Add(Query);
            }
            return StockValuation;


        }
        #endregion

        #region GetProductsBarcodeDataXElement
        /// <summary>
        /// Barcode rows for the import-save path. These are numbered from 1 over the whole list,
        /// with Qty + FreeQty in the inward slot and both discount percentages kept.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForInputForImport(List<SMInventoryBodyData> filterList)
        {
            int i = 0;
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement stockBarCodeElement = new XElement("AccountingBarcodes");
            foreach (SMInventoryBodyData data in filterList)
            {
                i++;
                // Unlike GetProductsBarcodeDataXElementRowWiseForInputForImportOS, this passes
                // Disc1Percentage and Disc2Percentage through. The counter restarts at 1 on each
                // call, so it matches the RNo values GetProductsDataXElementRowWiseForImportSave
                // sets on the same list.
                XElement barCodeElement = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, i, i,
                                                                               _headerData.Branch.Id,
                                                                                    _headerData.Location.Id,
                                                      _headerData.StorageBin.Id,
                                                                                  data.EANCode,
                                                                                    data.Product.Id,
                                                                                    0,
                                                                                 0,
                                                                                0,
                                                                                0,
                                                                                  0,
                                                                                 decimal.Zero,
                                                                                data.Qty + data.FreeQty,
                                                                                decimal.Zero,
                                                                                decimal.Zero,
                                                                                string.Empty,
                                                                                data.PLUCode, decimal.Zero, data.Disc1Percentage, data.Disc2Percentage,
                                                                                data.SalesPrice,
                                                                                _headerData.Currency.Id, _headerData.ExchangeRate,
                                                                                data.ExpiryDateAsString, data.MRP, 0, 0, 0, 0, decimal.Zero, data.DiscRate, 0, string.Empty, 0, decimal.Zero, decimal.Zero);
                stockBarCodeElement.Add(barCodeElement);

            }
            return stockBarCodeElement;
        }
        #endregion
    }
}
